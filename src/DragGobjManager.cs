/*
 * Keeps DragGobjSet the same length as this object's child count and copies each entry's
 * DisplayText into the first Text found under the matching child. ExecuteInEditMode makes Update
 * run in the editor too, so the array and labels follow the hierarchy while editing.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class DragGobjManager : MonoBehaviour
{

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        //----創造項目----
        CreateDragGobjSet();
        //-----賦予選項文字-----
        SetDisplayText();
    }

    //----創造項目----
    void CreateDragGobjSet()
    {
        //-----確認孩子數量是否超過-----
        Parent = transform;
        if (Parent.childCount != ChildCount)
        {
            //-----記錄新子物件數量-----
            ChildCount = Parent.childCount;

            //-----記錄舊DragGobjSet參數-----
            checkBoxSet[] OldArray = DragGobjSet;

            //-----創建新DragGobjSet-----
            DragGobjSet = new checkBoxSet[ChildCount];
            //-----回填所有舊數值-----
            for (int i = 0; i < DragGobjSet.Length; i++)
            {
                // Entries are kept by index: growing from 3 to 5 children keeps entries 0 to 2 and
                // leaves 3 and 4 default, while shrinking drops the tail.
                if (i < OldArray.Length)
                {
                    DragGobjSet[i] = OldArray[i];
                }
            }
        }
    }

    //-----賦予選項文字-----
    void SetDisplayText() {
        Parent = transform;
        for (int i = 0; i < Parent.childCount; i++)
        {
            //-----賦予問題-----
            Parent.GetChild(i).GetComponentInChildren<Text>().text =  DragGobjSet[i].DisplayText;
        }


    }

    //-----可拖曳物件群組-----
    [System.Serializable]
    public struct checkBoxSet
    {
        [Header("物件文字")]
        public string DisplayText;
    }
    [Header("可拖曳物件群組")]
    public checkBoxSet[] DragGobjSet;
    private Transform Parent;
    //-----子物件數量-----
    private int ChildCount = 0;
}
