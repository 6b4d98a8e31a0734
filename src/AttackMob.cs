/*
 * A target that is marked finished the first time any 2D trigger enters it. Start sizes an added
 * BoxCollider2D to the RectTransform so the target can be hit. The hit disables that collider so
 * later contacts are ignored, then plays Mob_Hit and HitSound. AttackMobManager reads the flag
 * every frame.
 */
using UnityEngine;

public class AttackMob : MonoBehaviour
{

	// Use this for initialization
	void Start () {
        //讓2D的box跟攝影機上顯示的RectTransform一樣大
        BoxCollider2D colliderBox = this.gameObject.AddComponent<BoxCollider2D>();
        colliderBox.size = this.GetComponent<RectTransform>().sizeDelta;

        //-----取得動畫-----
        MyAnimator = this.GetComponent<UnityEngine.Animator>();
    }
	

    void OnTriggerEnter2D  (Collider2D other)
    {
        //-----被擊中-----
        CheckFinished = true;
        this.GetComponent<BoxCollider2D>().enabled = false;

        //-----觸發擊中-----
        PlayHitAnimation();

        Debug.Log(this.gameObject.name + " Underattack");
    }

    //-----播放擊中動畫-----
    void PlayHitAnimation()
    {
        MyAnimator.Play("Mob_Hit");
        Utility.PlayOneShotAtGameObjectPosition(this.gameObject, HitSound, 1.0f, 0.0f);
    }


    //======================================變數集合==============================================

    [HideInInspector]
    public bool CheckFinished = false;
    public AudioClip HitSound;
    private Animator MyAnimator;
}
