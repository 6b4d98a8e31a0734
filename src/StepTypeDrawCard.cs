/*
 * Each frame shows the shared NextStepButton when every child DrawCardManager reports
 * CheckFinished, and hides it otherwise.
 */
using UnityEngine;

public class StepTypeDrawCard : MonoBehaviour {

	private DrawCardManager[] DrawCardManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		DrawCardManagers = GetComponentsInChildren<DrawCardManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < DrawCardManagers.Length ; i ++){

			bool Check_i = DrawCardManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// Example: with three managers of which two are finished, TrueCount is 2 < 3, so an active
		// button is hidden and the latch reset.
		if(TrueCount >= DrawCardManagers.Length){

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
