/*
 * A draggable UI piece. OnDrag moves it to the mouse; after release, resting in a trigger snaps
 * its anchored position to NewPosition. NewPosition starts as the piece's start position and
 * becomes the position of each trigger tagged Drag that the piece enters.
 */
using UnityEngine;

public class Puzzle : MonoBehaviour
{
    private Vector2 DefaltPosition;
    private Vector2 NewPosition;

    private bool Dragging;

    // Use this for initialization
    void Start ()
    {
        DefaltPosition = GetComponent<RectTransform>().anchoredPosition;
        NewPosition = DefaltPosition;
    }
	
    public void OnDrag()
    {
        // A depth of 100 places the piece 100 units in front of the main camera.
        transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100));

        Dragging = true;

    }

    public void OnDragEnd()
    {
        Dragging = false;
    }

    private void OnTriggerStay(Collider other)
    {
        if (!Dragging)
        {

            if (GetComponent<RectTransform>().anchoredPosition != NewPosition)
            {
                GetComponent<RectTransform>().anchoredPosition = NewPosition;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Drag")
        {
            NewPosition = other.GetComponent<RectTransform>().anchoredPosition;
        }
    }
}
