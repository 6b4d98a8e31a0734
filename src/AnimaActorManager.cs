using UnityEngine;

/// <summary>
/// Reports whether every AnimaActor below this object is finished. The result goes to the parent
/// StepTypeHybrid, in the slot given by this object's position among its siblings.
/// </summary>
public class AnimaActorManager : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        //-----將家裡的所有具有"AnimaActor"腳本之物件指定到陣列中-----
        AnimaActors = GetComponentsInChildren<AnimaActor>();

        //-----找到HybridStepType(在自己上一層)腳本-----
        HybridStepType = transform.parent.GetComponent<StepTypeHybrid>();
        //-----算自己的排序(如果是第4個流程-則為3)-----
        int TotalNum = transform.parent.childCount;
        // MyCount is the sibling index. For the fourth child it is 3, so child order must match
        // the order of ChildModuleFinished.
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
	void Update () {
        //-----檢查 是否所有物件都完成-----
        CheckIsFinished();
        //-----回報給HybridStepType-----
        SetHybridStepType();
    }

    
    /// <summary>
    /// With no AnimaActor children the length is 0, so 0 &gt;= 0 and the group counts as finished.
    /// </summary>
    void CheckIsFinished()
    {
        //-----檢查 是否所有物件都完成-----
        int CountIndex = 0;

        //-----檢查 有多少物件回傳檢查結束-----
        for (int i = 0; i < AnimaActors.Length; i++)
        {
            bool Check = AnimaActors[i].CheckFinished;
            //-----檢查 玩家點過之物件與完成的數量一致-----
            if (Check) {
                //-----該數值呼應唯一ID-----
                CountIndex++;
            }
        }

        //-----確認CountIndex的數量與需要的數量一致-----
        if (CountIndex >= AnimaActors.Length) {
            CheckFinished = true;
        }
        else {
            CheckFinished = false;
        }
    }

    //-----------------------------------------回報答對題數------------------------------------
    void SetHybridStepType()
    {
         //回報到ChildModuleFinished
         if (HybridStepType)
         {
             // This is written every frame, so the slot follows the live state.
             // ChildModuleFinished must have an entry at MyCount.
             HybridStepType.ChildModuleFinished[MyCount] = CheckFinished;
         }
    }
    //===============================================================================================
    private AnimaActor[] AnimaActors;
    [HideInInspector]
    public bool CheckFinished = false;
    private StepTypeHybrid HybridStepType;
    private int MyCount = 0;
}
