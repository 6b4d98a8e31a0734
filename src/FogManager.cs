/*
 * Reports, each frame, whether all Fog pieces gathered under this object at Start have been
 * clicked, and mirrors that into the parent's StepTypeHybrid at this object's sibling index.
 */
using UnityEngine;

public class FogManager : MonoBehaviour
{
    private Fog[] Fogs;
    [HideInInspector]
    public bool CheckFinished;

    StepTypeHybrid StepTypeHybrid;

    private int MyCount;

    // Use this for initialization
    void Start()
    {
        Fogs = GetComponentsInChildren<Fog>();

        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        //Get My Count
        var TotalChildCount = transform.parent.childCount;
        // Each sibling is compared with this transform; the match gives MyCount.
        for (int i = 0; i < TotalChildCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                MyCount = i;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        CheckIsFinished();
        SetStepTypeHybrid();

    }

    void CheckIsFinished()
    {
        int count = 0;

        for (int i = 0; i < Fogs.Length; i++)
        {
            bool fogFinished = Fogs[i].CheckFinished;

            if (fogFinished == true)
                count++;
        }

        // A Fog counts as soon as it is clicked, while it is still fading, because Fog sets
        // CheckFinished in OnMouseDown.
        if (count >= Fogs.Length)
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
