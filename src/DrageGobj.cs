/*
 * Moves a dragged element with the mouse at depth 100 and, on release, snaps it to the anchored
 * position of the last Drag-tagged collider it entered. A target already tagged DragDroped by
 * DragOver is not taken. Before any such entry, release returns the element to its starting
 * position.
 */
using UnityEngine;

public class DrageGobj : MonoBehaviour
{
    void Start()
    {
        //-----預設座標-----
        DefaltPosition = GetComponent<RectTransform>().anchoredPosition;
        NewPosition = DefaltPosition;
    }

    public void OnDrag()
    {
        this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100.0f));
    }

    public void OnDragEnd()
    {
        //-----物件回歸新座標-----
        GetComponent<RectTransform>().anchoredPosition = NewPosition;
    }

    #region-----OnTrigger-----
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Drag")
        {
            //-----反應New座標-----
            NewPosition = other.GetComponent<RectTransform>().anchoredPosition;
        }
    }
    #endregion

    //======================================================================
    //----預設座標----
    private Vector2 DefaltPosition;
    //----最新座標----
    private Vector2 NewPosition;
}
