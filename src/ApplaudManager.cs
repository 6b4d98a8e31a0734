/*
 * Tracks whether every Applaud below this object has finished and publishes that to the
 * StepTypeHybrid on its parent. Start gathers the Applaud components and this object's sibling
 * index. Each Update recounts their flags and writes the result into that index of
 * ChildModuleFinished. A child that is disabled clears its own flag, so the slot drops back to
 * false on the next frame.
 */
using UnityEngine;

public class ApplaudManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        //-----將家裡的所有具有"Applaud"腳本之物件指定到陣列中-----
        Applauds = GetComponentsInChildren<Applaud>();

        //-----找到HybridStepType(在自己上一層)腳本-----
        HybridStepType = transform.parent.GetComponent<StepTypeHybrid>();
        //-----算自己的排序(如果是第4個流程-則為3)-----
        int TotalNum = transform.parent.childCount;
        // Scans every child of the parent for this transform; the matching index becomes MyCount,
        // e.g. the fourth child gives 3.
        for (int i = 0; i < TotalNum; i++)
        {
            //-----如果父類中的這個孩子是自己-----
            if (transform.parent.GetChild(i) == transform)
            {
                //-----編號相符-----
                MyCount = i;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        //-----檢查 是否所有物件都完成-----
        CheckIsFinished();
        //-----回報給HybridStepType-----
        SetHybridStepType();
    }


    void CheckIsFinished()
    {
        //-----檢查 是否所有物件都完成-----
        int CountIndex = 0;

        //-----檢查 有多少物件回傳檢查結束-----
        for (int i = 0; i < Applauds.Length; i++)
        {
            bool Check = Applauds[i].CheckFinished;
            //-----檢查 玩家點過之物件與完成的數量一致-----
            if (Check)
            {
                //-----該數值呼應唯一ID-----
                CountIndex++;
            }
        }

        //-----確認CountIndex的數量與需要的數量一致-----
        if (CountIndex >= Applauds.Length)
        {
            // With no Applaud found, 0 >= 0 holds and the step counts as finished at once.
            CheckFinished = true;
        }
        else
        {
            CheckFinished = false;
        }
    }

    //-----------------------------------------回報答對題數------------------------------------
    void SetHybridStepType()
    {
        //回報到ChildModuleFinished
        if (HybridStepType)
        {
            HybridStepType.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }
    //===============================================================================================
    private Applaud[] Applauds;
    [HideInInspector]
    public bool CheckFinished = false;
    private StepTypeHybrid HybridStepType;
    private int MyCount = 0;
}
