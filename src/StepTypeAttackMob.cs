/*
 * Each frame shows the shared NextStepButton when every child AttackMobManager reports
 * CheckFinished, and hides it otherwise.
 */
using UnityEngine;

public class StepTypeAttackMob : MonoBehaviour {

	private AttackMobManager[] AttackMobManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		AttackMobManagers = GetComponentsInChildren<AttackMobManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < AttackMobManagers.Length ; i ++){

			bool Check_i = AttackMobManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		if(TrueCount >= AttackMobManagers.Length){

			if(!Lesson01Data.NextStepButton.activeInHierarchy && !CheckFinished){
				Lesson01Data.NextStepButton.SetActive(true);
				CheckFinished = true;
			}

		}else{

			// Any unfinished manager hides the button, even if something else had shown it, and
			// only then clears the latch so a later completion can show it again.
			if(Lesson01Data.NextStepButton.activeInHierarchy){
				Lesson01Data.NextStepButton.SetActive(false);
				CheckFinished = false;

			}
		}

	}



}
