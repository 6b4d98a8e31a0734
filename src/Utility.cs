/*
 * Static helpers that each build a new GameObject: one plays a sound once and destroys itself, the
 * other places a text hint on a canvas.
 */
using UnityEngine;
using UnityEngine.UI;
public class Utility : MonoBehaviour
{
    public static float PlayOneShotAtGameObjectPosition(GameObject _GameObject,AudioClip _AudioClip ,float _volume = 1,float _spatialBlend = 0)
    {
        GameObject audioGobj = new GameObject();
        audioGobj.name = "audioSourceGobj";
        AudioSource audioSource = audioGobj.AddComponent<AudioSource>();
        audioSource.volume = _volume;
        audioSource.spatialBlend = _spatialBlend;
        // The temporary object takes the target's position, or the origin when no target is given.
        if (_GameObject)
        {
            audioGobj.transform.position = _GameObject.transform.position;
        }
        else
        {
            audioGobj.transform.position = Vector3.zero;
        }
        float playTime = _AudioClip.length;
        // The source already has _volume, so the clip plays at scale one.
        audioSource.PlayOneShot(_AudioClip);
        // The object is destroyed half a second after the clip's length, and that length is also
        // returned. With the default spatial blend of 0 the sound plays as 2D.
        Destroy(audioGobj, playTime + 0.5f);
        return playTime;
    }

    public static GameObject CreateHint(string _hint, GameObject _canvas, int _fontSize)
    {
        GameObject hintObj = new GameObject();
        hintObj.transform.parent = _canvas.transform;
        Text hintText = hintObj.AddComponent<Text>();
        hintText.font = Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
        hintText.fontSize = _fontSize;
        // Square box sized from font size and text length: size 20 with a 2-character hint gives
        // 20 * 2 * 1.2 = 48 on each side.
        hintObj.GetComponent<RectTransform>().sizeDelta = new Vector2(_fontSize * _hint.Length * 1.2f, _fontSize * _hint.Length * 1.2f);
        hintObj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        hintText.text = _hint;
        return hintObj;
    }

}
