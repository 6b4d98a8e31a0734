/*
 * Each frame shows the shared NextStepButton when every child ApplaudManager reports
 * CheckFinished, and hides it otherwise.
 */
using UnityEngine;

public class StepTypeApplaud : MonoBehaviour {

	private ApplaudManager[] ApplaudManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		ApplaudManagers = GetComponentsInChildren<ApplaudManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < ApplaudManagers.Length ; i ++){

			bool Check_i = ApplaudManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// An empty ApplaudManagers array counts as complete. The local latch keeps the button from
		// being re-shown every frame and resets only when this code hides it.
		if(TrueCount >= ApplaudManagers.Length){

			if(!Lesson01Data.NextStepButton.activeInHierarchy && !CheckFinished){
				Lesson01Data.NextStepButton.SetActive(true);
				CheckFinished = true;
			}

		}else{

			if(Lesson01Data.NextStepButton.activeInHierarchy){
				Lesson01Data.NextStepButton.SetActive(false);
				CheckFinished = false;

			}
		}

	}



}
