/*
 * Each frame, checks whether every DragOver found under this object at Start has CheckFinished
 * set, and copies the result into the parent's StepTypeHybrid.ChildModuleFinished at this object's
 * sibling index. The children and the index are cached once in Start, so later changes to the
 * hierarchy are not seen.
 */
using UnityEngine;

public class DragOverManager : MonoBehaviour
{
    private DragOver[] DragOvers;
    [HideInInspector]
    public bool CheckFinished;

    StepTypeHybrid StepTypeHybrid;
    private int MyCount;

    // Use this for initialization
    void Start ()
    {
        DragOvers = GetComponentsInChildren<DragOver>();

        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        //Get My Count
        var TotalChildCount = transform.parent.childCount;
        // The loop finds this object's sibling index under its parent, which is this module's slot
        // in ChildModuleFinished.
        for (int i = 0; i < TotalChildCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                MyCount = i;
            }
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        CheckIsFinished();
        SetStepTypeHybrid();

    }

    void CheckIsFinished()
    {
        int count = 0;

        for (int i = 0; i < DragOvers.Length; i++)
        {
            bool DragOverFinished = DragOvers[i].CheckFinished;

            if (DragOverFinished == true)
                count++;
        }

        // With no DragOver children, 0 >= 0 holds, so the module counts as finished.
        if (count >= DragOvers.Length)
        {
            CheckFinished = true;
        }
        else
            CheckFinished = false;

    }

    void SetStepTypeHybrid()
    {
        if (StepTypeHybrid)
        {
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }
}
