/*
 * Each frame, sets CheckFinished when every Erase collected under this object at Start reports
 * finished, then stores that flag in the parent's StepTypeHybrid.ChildModuleFinished at the index
 * equal to this object's sibling position.
 */
using UnityEngine;

public class EraseManager : MonoBehaviour {

    private Erase[] Erases;
    [HideInInspector]
    public bool CheckFinished;

    StepTypeHybrid StepTypeHybrid;
    private int MyCount;

    // Use this for initialization
    void Start()
    {
        Erases = GetComponentsInChildren<Erase>();

        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        //Get My Count
        var TotalChildCount = transform.parent.childCount;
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

        for (int i = 0; i < Erases.Length; i++)
        {
            bool ErasesFinished = Erases[i].CheckFinished;

            if (ErasesFinished == true)
                count++;
        }

        // An empty Erases array gives 0 >= 0, so a manager with no Erase children reports finished
        // from the first frame.
        if (count >= Erases.Length)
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
            // ChildModuleFinished must have an entry at MyCount; for example, the third child
            // writes index 2.
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }

}
