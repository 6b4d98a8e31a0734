/*
 * Each frame shows the shared NextStepButton when every child EraseManager reports CheckFinished,
 * and hides it otherwise.
 */
using UnityEngine;

public class StepTypeErase : MonoBehaviour {

	private EraseManager[] EraseManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		EraseManagers = GetComponentsInChildren<EraseManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < EraseManagers.Length ; i ++){

			bool Check_i = EraseManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// The latch shows the button once per completion; it resets only when this code hides an
		// active button.
		if(TrueCount >= EraseManagers.Length){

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
