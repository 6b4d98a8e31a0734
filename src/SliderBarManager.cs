/*
 * Each frame marks itself finished once every child SliderBar is nonzero, and writes that flag
 * into the parent StepTypeHybrid's ChildModuleFinished at this object's sibling index, which Start
 * finds by scanning the parent's children.
 */
using UnityEngine;

public class SliderBarManager : MonoBehaviour {

	private SliderBar[] SliderBars;

	[HideInInspector]
	public	bool CheckFinished = false;

	private StepTypeHybrid StepTypeHybrid;
	private int MyCount = 0;

	// Use this for initialization
	void Start () 
	{
		SliderBars = GetComponentsInChildren<SliderBar>();
		StepTypeHybrid  = transform.parent.GetComponent<StepTypeHybrid>();

		// MyCount is this object's sibling index, e.g. the third child writes slot 2, matching
		// StepTypeHybrid, which sizes its array by its own child count.
		for(int m = 0 ; m < transform.parent.childCount ; m ++){
			
			if(transform.parent.GetChild(m) == transform){
				MyCount = m;
			}

		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckIsFinished();
		SetStepTypeHybrid();

	}

	private void CheckIsFinished(){

		int TrueCount = 0;

		for(int j = 0 ; j < SliderBars.Length ; j ++){

			bool Check_i = SliderBars[j].CheckFinished;

			if(Check_i){
				TrueCount ++;
			}

		}

		// With no SliderBars the count test passes at once and the module reports finished.
		if(TrueCount >= SliderBars.Length){
			CheckFinished = true;

		}else{
			CheckFinished = false;
		}

	}

	private void SetStepTypeHybrid(){

		if(StepTypeHybrid){
			StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
		}

	}
}
