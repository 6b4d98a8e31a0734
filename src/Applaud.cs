using UnityEngine;
/// <summary>
/// Plays applause each time it is enabled. It is finished 0.5s after the time returned by the sound
/// call has passed.
/// </summary>
public class Applaud : MonoBehaviour {

    //-----確認完成-----
    [HideInInspector]
    public bool CheckFinished = false;
    //-----掌聲-----
    public AudioClip ApplaudAudioClip;

    // Use this for initialization
    void Start () {

    }
    void OnEnable()
    {
        // Starts 0.5s after being shown. If the sound call returns 3s, CheckFinished is true about
        // 4s after enable.
        Invoke("PlayMyAnim", 0.5f);
    }
    void OnDisable()
    {
        // Hiding makes the item unfinished again and cancels every pending step, so a later
        // OnEnable runs the whole sequence over.
        CheckFinished = false;
        CancelInvoke();
    }

    //-----播放動畫-----
    public void PlayMyAnim()
    {
        //-----取得動畫-----
        UnityEngine.Animator MyAnimator = this.GetComponent<UnityEngine.Animator>();
        //-----播放動畫-----
        MyAnimator.SetBool("PlayAnima", true);
        //-----播放掌聲-----
        float AnimationClipTime = Utility.PlayOneShotAtGameObjectPosition(this.gameObject, ApplaudAudioClip, 1.0f, 0.0f);

        //-----檢查播放結束-----
        Invoke("CheckAnimaFinished", AnimationClipTime);

    }


    #region-----檢查動畫播放結束-----
    /// <summary>
    /// The wait before this runs is the value returned by Utility.PlayOneShotAtGameObjectPosition.
    /// </summary>
    void CheckAnimaFinished()
    {
        //-----取得動畫-----
        UnityEngine.Animator MyAnimator = this.GetComponent<UnityEngine.Animator>();
        //-----取得動畫狀態-----
        MyAnimator.SetBool("PlayAnima", false);

        //等待檢查時間
        Invoke("SetCheckFinished", 0.5f);
    }
    void SetCheckFinished()
    {
        CheckFinished = true;
    }
    #endregion

}
