/*
 * Counts each collider that stays in this trigger and deactivates that collider's object.
 */
using UnityEngine;

public class DragTrashcan : MonoBehaviour
{
    public int TrashCount = 0;

    void OnTriggerStay(Collider _other)
    {
        TrashCount++;
        _other.gameObject.SetActive(false);
    }
}
