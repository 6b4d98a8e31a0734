/*
 * Completes a checkbox step: once every child ToggleManager reports CheckFinished it shows the
 * shared NextStepButton and, when this object also carries StepSubTypeFeedback, scores the step
 * through GetPoint.
 */
using UnityEngine;

public class StepTypeCheckBox : MonoBehaviour {

	private int FinishedCount = 0;
	private ToggleManager[] ToggleManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		ToggleManagers = GetComponentsInChildren<ToggleManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		FinishedCount = 0;
		for(int i = 0 ; i < ToggleManagers.Length ; i ++){

			bool Check_i = ToggleManagers[i].CheckFinished;

			if(Check_i){
				FinishedCount ++;
			}

		}

		// Equality works like the >= used by other step types, since FinishedCount cannot exceed
		// the array length; zero managers also pass.
		if(ToggleManagers.Length == FinishedCount){
			
			if(!Lesson01Data.NextStepButton.activeInHierarchy && !CheckFinished){
				Lesson01Data.NextStepButton.SetActive(true);
				CheckFinished = true;
				// Called inside the latch, so scoring happens once per completion, before
				// StepRunner's SendUserGameData reads NowPoint and NowFeedback.
				SubStepControler();
			}

		}else{

			if(Lesson01Data.NextStepButton.activeInHierarchy){
				Lesson01Data.NextStepButton.SetActive(false);
				CheckFinished = false;

			}
		}

	}

	private void SubStepControler(){

		if(GetComponent<StepSubTypeFeedback>()){
			GetComponent<StepSubTypeFeedback>().GetPoint();
		}
	}



}
