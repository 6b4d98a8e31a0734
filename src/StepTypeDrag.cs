/*
 * Decides when a drag step is done, in one of two modes chosen by whether a DragTrashcan exists
 * below it. With one, completion means its TrashCount has reached the number of DrageGobj
 * components; without one, every DragOver must report CheckFinished. Either way it shows or hides
 * the shared NextStepButton with the same latch as the other step types.
 */
using UnityEngine;

public class StepTypeDrag : MonoBehaviour {

	private DragOver[] DragOvers;

	private	DrageGobj[] DrageGobjs;

	private DragTrashcan MyDragTrashcan;

	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {
		DragOvers = GetComponentsInChildren<DragOver>();

		DrageGobjs = GetComponentsInChildren<DrageGobj>();

		// GetComponentInChildren gives the first trashcan found or null, and null selects the
		// DragOver mode below.
		MyDragTrashcan = GetComponentInChildren<DragTrashcan>();
	}
	
	// Update is called once per frame
	void Update () {

		CheckShowNextButton();

	}

	private void CheckShowNextButton(){

		int TrueCount = 0;
		for(int i = 0 ; i < DragOvers.Length ; i ++){

			bool Check_i = DragOvers[i].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		if(MyDragTrashcan){

			// Example: three DrageGobj components need a TrashCount of at least 3; DragOver states
			// are ignored in this mode.
			if(MyDragTrashcan.TrashCount >= DrageGobjs.Length){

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
		}else{
			// Without a trashcan, zero DragOvers count as complete.
			if(TrueCount >= DragOvers.Length){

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
}
