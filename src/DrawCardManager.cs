/*
 * Tracks whether every DrawCard found under this object at Start has been clicked and writes the
 * result into the parent's StepTypeHybrid at this object's sibling index. The flag is recomputed
 * from scratch every frame, not latched.
 */
using UnityEngine;

public class DrawCardManager : MonoBehaviour
{
    private DrawCard[] DrawCards;
    [HideInInspector]
    public bool CheckFinished;

    StepTypeHybrid StepTypeHybrid;
    private int MyCount;

    // Use this for initialization
    void Start()
    {
        DrawCards = GetComponentsInChildren<DrawCard>();

        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        //Get My Count
        var TotalChildCount = transform.parent.childCount;
        // Finds this object's position among its siblings, which is its slot in
        // ChildModuleFinished; for example, the second child gets 1.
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

        for (int i = 0; i < DrawCards.Length; i++)
        {
            bool DrawCardFinished = DrawCards[i].CheckFinished;

            if (DrawCardFinished == true)
                count++;
        }

        if (count >= DrawCards.Length)
        {
            CheckFinished = true;
        }
        else
            CheckFinished = false;

    }

    void SetStepTypeHybrid()
    {
        // Without a StepTypeHybrid on the parent, the result stays in this object's CheckFinished.
        if (StepTypeHybrid)
        {
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }
}
