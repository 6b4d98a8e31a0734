/*
 * Each frame shows the shared NextStepButton when every child FogManager reports CheckFinished,
 * and hides it otherwise.
 */
using UnityEngine;

public class StepTypeFog : MonoBehaviour {

	private FogManager[] FogManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		FogManagers = GetComponentsInChildren<FogManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < FogManagers.Length ; i ++){

			bool Check_i = FogManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// No FogManagers means complete at once; otherwise the latch limits showing to once per
		// completion.
		if(TrueCount >= FogManagers.Length){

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
