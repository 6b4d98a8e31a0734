/*
 * Makes a UI element a one-shot click target: Start sizes its BoxCollider2D to the RectTransform's
 * sizeDelta, and the first mouse-down disables the collider, sets CheckFinished for
 * ShootTargetManager to count, plays AtkSound, spawns HitFX as a child and, with NeedHide,
 * deactivates the object three seconds later.
 */
using UnityEngine;

public class ShootTarget : MonoBehaviour {

	[Header("擊中特效物件")]
	public GameObject HitFX ;
	[Header("被擊中後是否需要隱藏")]
	public bool NeedHide ;
	[Header("攻擊音效")]
	public AudioClip AtkSound;

	[HideInInspector]
	public bool CheckFinished = false;

	void Start () {
		BoxCollider2D boxcollider = GetComponent<BoxCollider2D>();
		boxcollider.size = GetComponent<RectTransform>().sizeDelta;

	}

	void OnMouseDown(){

		// Turning the collider off first means a target registers a single hit; later clicks
		// cannot replay the sound, the effect or the hide.
		GetComponent<Collider2D>().enabled = false;
		CheckFinished = true;

		//播攻擊音效
		Utility.PlayOneShotAtGameObjectPosition(this.gameObject, AtkSound, 1f, 0f);

		//擊中特效
		if(HitFX){
			Instantiate(HitFX , transform);
		}

		if(NeedHide){
			// HideSelf is looked up by its string name, so renaming the method stops the delayed
			// hide without a compile error.
			Invoke("HideSelf" , 3f);
		}

		Debug.Log("Hit");		

	}

	void HideSelf(){
		this.gameObject.SetActive(false);
	}
}
