/*
 * Reveals child ShootTargets one at a time and reports when all of them have been hit. Start hides
 * every child, then ShowMyChild runs once a second and activates the child whose index equals
 * TrueCount, the number of targets already hit, which CheckIsFinished recounts each frame. For
 * example, after two hits TrueCount is 2, so child 2 appears at the next tick.
 */
using UnityEngine;

public class ShootTargetManager : MonoBehaviour {

	private ShootTarget[] ShootTargets ;


	[HideInInspector]
	public bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		ShootTargets = GetComponentsInChildren<ShootTarget>();

		HideMyChild();
		InvokeRepeating("ShowMyChild" , 1f , 1f);
	}
	
	// Update is called once per frame
	void Update () {
		
		CheckIsFinished();

	}

	private int TrueCount = 0;

	void CheckIsFinished(){

		TrueCount = 0;

		for(int j = 0 ; j < ShootTargets.Length ; j ++){

			bool Check_i = ShootTargets[j].CheckFinished;

			if(Check_i){
				
				TrueCount ++;

			}

		}

		// With no ShootTargets, 0 >= 0 makes the manager finished on the first frame.
		if(TrueCount >= ShootTargets.Length){
			CheckFinished = true;

		}else{
			CheckFinished = false;
		}


	}

	void HideMyChild(){
		
		int childCount = transform.childCount;

		for (int i = 0; i < childCount; i ++) {

			transform.GetChild(i).gameObject.SetActive(false);

		}

	}

	void ShowMyChild(){

		int childCount = transform.childCount;

		for (int i = 0; i < childCount; i ++) {

			// Child i and ShootTargets[i] are treated as the same object, so each direct child
			// needs one ShootTarget, in sibling order.
			if(i == TrueCount && !ShootTargets[i].CheckFinished){
				transform.GetChild(i).gameObject.SetActive(true);
			}

		}

	}


}
