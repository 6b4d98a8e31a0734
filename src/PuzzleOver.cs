/*
 * A drop slot that checks whether the object in its trigger is its matching piece, by sibling
 * index: the other object's index under its parent must equal this slot's index under its own
 * parent. A match sets HaveObj and retags the slot DragDroped; a mismatch or an exit clears
 * HaveObj and turns DragDroped back into Drag.
 */
using UnityEngine;

public class PuzzleOver : MonoBehaviour
{
    public bool HaveObj = false;

    private int MyCount;

    // Use this for initialization
    void Start ()
    {
        GetMyCount();
	}

    private void GetMyCount()
    {
        Transform MyParent = transform.parent;

        int count = MyParent.childCount;

        for (int i = 0; i < count; i++)
        {
            if (MyParent.GetChild(i) == transform)
            {
                MyCount = i;
            }
        }
    }

    private int GetOtherCount(Transform _other)
    {
        int OtherCount;

        Transform OtherParent = _other.parent;

        int count = OtherParent.childCount;

        OtherCount = -1;

        for (int i = 0; i < count; i++)
        {
            if (OtherParent.GetChild(i) == _other)
            {
                OtherCount = i;
            }
        }

        return OtherCount;
    }

    void OnTriggerStay(Collider _other)
    {
        if (GetOtherCount(_other.transform) == MyCount)
        {
            if(!HaveObj)
            {
                HaveObj = true;
            }

            // While tagged DragDroped, this slot is ignored by Puzzle's OnTriggerEnter, which
            // takes positions only from objects tagged Drag.
            tag = "DragDroped";
        }
        else
        {
            if (tag == "DragDroped")
            {
                tag = "Drag";
            }

            if (HaveObj)
            {
                HaveObj = false;
            }
        }

    }

    void OnTriggerExit(Collider _other)
    {
        if (tag == "DragDroped")
        {
            tag = "Drag";
        }
        if (HaveObj)
        {
            HaveObj = false;
        }
    }
}
