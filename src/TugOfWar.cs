/*
 * Marks one tug-of-war slot finished when InputEnd receives non-empty text, plays the slot's sound
 * at that moment, and keeps the text for the manager to show.
 */
using UnityEngine.UI;
using UnityEngine;

public class TugOfWar : MonoBehaviour
{
    [HideInInspector]
    public bool CheckFinished;

    [HideInInspector]
    public string InputedString;

    public AudioClip sound;

    public void InputEnd(string _string)
    {

        if (_string != string.Empty && _string != null)
        {
            CheckFinished = true;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, sound);
        }
        else 
        {
            CheckFinished = false;
        }
        // Stored even when empty, replacing any earlier entry.
        InputedString = _string;
    }

}
