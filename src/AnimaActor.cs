/*
 * A clicked UI element plays the LittleAnimation state and later raises CheckFinished. Start gives
 * the object a BoxCollider2D the size of its RectTransform so OnMouseDown can fire. The click then
 * chains PlayMyAnim, CheckAnimaFinished and SetCheckFinished through timed Invoke calls.
 */
using UnityEngine;

public class AnimaActor : MonoBehaviour
{

    //-----確認完成-----
    [HideInInspector]
    public bool CheckFinished = false;

    // Use this for initialization
    void Start()
    {
        //讓2D的box跟攝影機上顯示的RectTransform一樣大
        BoxCollider2D colliderBox = this.gameObject.AddComponent<BoxCollider2D>();
        colliderBox.size = this.GetComponent<RectTransform>().sizeDelta;
    }

    private void OnMouseDown()
    {
        Invoke("PlayMyAnim", 0.5f);
    }

    void PlayMyAnim()
    {
        //-----取得動畫-----
        UnityEngine.Animator MyAnimator = this.GetComponent<UnityEngine.Animator>();
        //-----播放動畫-----
        MyAnimator.Play("LittleAnimation");

        //等待檢查時間
        Invoke("CheckAnimaFinished", 0.5f);
    }


    #region-----檢查動畫播放結束-----
    /// <summary>
    /// Half a second after Play, layer 0 is checked. If it is not in LittleAnimation, nothing more
    /// is scheduled and CheckFinished stays false. Example: a 2 s clip sets the flag about 3.5 s
    /// after the click.
    /// </summary>
    void CheckAnimaFinished()
    {
        //-----取得動畫-----
        UnityEngine.Animator MyAnimator = this.GetComponent<UnityEngine.Animator>();
        //-----取得動畫狀態-----
        AnimatorStateInfo NowState = MyAnimator.GetCurrentAnimatorStateInfo(0);
        //-----檢查是不是播放的該狀態-----
        if (NowState.IsName("LittleAnimation"))
        {
            //-----取得動畫時間-----
            float AnimatorTime = NowState.length;
            //-----等待動畫時間-----
            Invoke("SetCheckFinished", AnimatorTime+0.5f);
        }
    }
    void SetCheckFinished()
    {
        CheckFinished = true;
        UnityEngine.Animator MyAnimator = this.GetComponent<UnityEngine.Animator>();

        //-----停止動畫-----
        MyAnimator.StopPlayback();
    }
    #endregion

}
