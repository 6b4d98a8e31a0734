/*
 * Each frame, checks whether every InputText under this object currently holds text, and flags the
 * module finished only when all of them do. The flag is written to the parent's StepTypeHybrid at
 * this object's sibling index.
 */
using UnityEngine;

public class InputTextManager : MonoBehaviour {

    private InputText[] InputTexts;
    [HideInInspector]
    public bool CheckFinished;

    StepTypeHybrid StepTypeHybrid;

    private int MyCount;

    // Use this for initialization
    void Start()
    {
        InputTexts = GetComponentsInChildren<InputText>();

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

        for (int i = 0; i < InputTexts.Length; i++)
        {
            bool InputTextFinished = InputTexts[i].CheckFinished;

            if (InputTextFinished == true)
                count++;
        }

        // InputText clears its flag on an empty entry, so emptying one field turns this back to
        // false on the next frame.
        if (count >= InputTexts.Length)
        {
            CheckFinished = true;
        }
        else
            CheckFinished = false;

    }

    void SetStepTypeHybrid()
    {
        // The parent's StepTypeHybrid is optional; when it is absent, only this object's
        // CheckFinished changes.
        if (StepTypeHybrid)
        {
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }


}
