/*
 * Marks a drop target finished and tags it DragDroped while any 3D collider stays inside,
 * restoring the Drag tag and clearing the flag on exit.
 */
using UnityEngine;

public class DragOver : MonoBehaviour {

    public bool CheckFinished = false;

    void OnTriggerStay(Collider _other)
    {
        if (!CheckFinished) {
            CheckFinished = true;
        }
        this.tag = "DragDroped";
    }
    void OnTriggerExit(Collider _other)
    {
        if (this.tag == "DragDroped")
        {
            this.tag = "Drag";
        }
        if (CheckFinished)
        {
            CheckFinished = false;
        }
    }

}
