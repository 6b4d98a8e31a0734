/*
 * Hosts several child modules in one step. Start records each direct child and creates a matching
 * ChildModuleFinished array, which children such as SliderBarManager fill at their sibling index.
 * Each frame Update counts finished modules and shows NextStepButton when all are finished. Unless
 * ShowAllModule is set, it also reveals modules up to the one after the highest finished index.
 */
using UnityEngine;

public class StepTypeHybrid : MonoBehaviour {

	private int 	MyChildCount = 0;

	[Header("模組全部/依序顯示")]
	[Tooltip("全部顯示(true),依序顯示(false)")]
	public bool ShowAllModule = false;
	[HideInInspector]
	public GameObject[] ChildModule;

	[HideInInspector]
	public bool[]	ChildModuleFinished;

	private int 	NowChild = 0;
	Component NowChildManagerType;
	private	bool CheckFinished = false;

	// Use this for initialization
	void Start () {

		int childCount = transform.childCount;

		ChildModuleFinished = new bool[childCount];
		ChildModule = new GameObject[childCount];

		for(int i = 0 ; i < childCount ; i ++){
			ChildModule[i] = transform.GetChild(i).gameObject;
		}

		// Sequential mode starts with only module 0, NowChild's initial value, active.
		if(!ShowAllModule){
			//除了這個步驟編號外，關閉所有步驟
			for (int i = 0; i < ChildModule.Length; i ++) {

				if(i == NowChild){
					ChildModule[i].SetActive(true);
				}else{
					ChildModule[i].SetActive(false);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		bool isAllFinished = false;
		int trueBoolCount = 0;

		//是否所有子模組都完成
		for(int i = 0 ; i < ChildModuleFinished.Length ; i ++){

			//收集所有回報完成的子模組
			if(ChildModuleFinished[i]){
				trueBoolCount ++;

				//先把下一個步驟納入紀錄
				NowChild = i+1;

			}

			// This is reached only at the last index when every flag is true, e.g. [true, true,
			// true] hits count 3 at i = 2. With no child modules the loop never runs and the
			// button is never shown.
			if(trueBoolCount >= ChildModuleFinished.Length){
				isAllFinished = ChildModuleFinished[i];
			}
		}

		//全部子模組都完成
		if(isAllFinished){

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

		if(!ShowAllModule){

			//顯示與隱藏步驟模組
			for (int i = 0; i < ChildModule.Length; i ++) {

				// Modules 0 through NowChild are active and later ones inactive, so finishing
				// module i reveals i + 1; SetActive is applied every frame, which overrides
				// changes made elsewhere.
				if(NowChild >= i){
					ChildModule[i].SetActive(true);
				}else{
					ChildModule[i].SetActive(false);
				}
			}

		}
	}

}
