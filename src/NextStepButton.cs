/*
 * Each time this object is enabled, plays ButtonEnable, if one is set.
 */
using UnityEngine;

public class NextStepButton : MonoBehaviour
{
    public AudioClip ButtonEnable;

    void OnEnable()
    {
        if (ButtonEnable)
        {
            Utility.PlayOneShotAtGameObjectPosition(gameObject, ButtonEnable, 0.5f, 0f);
        }

    }


}
