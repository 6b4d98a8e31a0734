/*
 * Sets CheckFinished from the last text passed to InputEnd: true for any non-empty text, false for
 * empty or null.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputText : MonoBehaviour
{
    public bool CheckFinished = false;

    public void InputEnd(string _string)
    {
        if(_string != string.Empty && _string != null)
        {
            CheckFinished = true;
        }
        else
        {
            CheckFinished = false;
        }

    }

}
