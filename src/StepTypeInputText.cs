using UnityEngine;

public class StepTypeInputText : MonoBehaviour {

	private InputText[] InputTexts;

	public bool NeedAnotherButton;

	public GameObject AnotherButton ;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		InputTexts = GetComponentsInChildren<InputText>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;

		for(int i = 0 ; i < InputTexts.Length ; i ++){

			bool Check_i = InputTexts[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		if(TrueCount >= InputTexts.Length){

			// With NeedAnotherButton, AnotherButton is shown instead of the shared next button.
			if(NeedAnotherButton){

				if (!AnotherButton.activeInHierarchy) {

					AnotherButton.SetActive (true);
					Debug.Log ("AnotherButton");

				}
			
			}else{
				if(!Lesson01Data.NextStepButton.activeInHierarchy && !CheckFinished){
					Lesson01Data.NextStepButton.SetActive(true);
					CheckFinished = true;
				}
			}

		}else{

			// Clearing any input hides the shared next button, even in AnotherButton mode.
			if(Lesson01Data.NextStepButton.activeInHierarchy){
				Lesson01Data.NextStepButton.SetActive(false);
				CheckFinished = false;

			}

			// And AnotherButton, so the step can't be left with an input cleared.
			if(NeedAnotherButton && AnotherButton.activeInHierarchy){
				AnotherButton.SetActive(false);
			}
		}

	}



}
