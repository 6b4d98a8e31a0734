/*
 * Each frame shows the shared Lesson01Data.NextStepButton once every child AnimaActorManager
 * reports CheckFinished, and hides it when any does not.
 */
using UnityEngine;

public class StepTypeAnimaActor : MonoBehaviour {

	private AnimaActorManager[] 	AnimaActorManagers;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		AnimaActorManagers = GetComponentsInChildren<AnimaActorManager>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < AnimaActorManagers.Length ; i ++){

			bool Check_i = AnimaActorManagers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// The CheckFinished latch turns the button on at most once per completion; the latch is
		// cleared only when this code hides an active button. With no children the button shows on
		// the first frame.
		if(TrueCount >= AnimaActorManagers.Length){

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
