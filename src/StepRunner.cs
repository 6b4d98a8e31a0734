/*
 * Drives the lesson's step sequence: LevelStepNow picks which child of Cavens01 and Cavens02 is
 * active. NextStep copies the answers from whichever input groups are currently active into
 * UserGameData.UserSaveData, saves through the UserGameData component, advances the index and
 * refreshes the display. Start registers this object in Lesson01Data and resets to step 0. While
 * UserGameData.DataJustLoad is set, SetStepAfterLoad rebuilds the step index from which saved
 * fields are non-empty.
 */
using UnityEngine;
using System.Collections;

public class StepRunner : MonoBehaviour {

	public Transform Cavens01;

	public Transform Cavens02;

	public Transform Cavens03;
	private int LevelStepNow = 0;


	public GameObject SmokingPlaceGobj;
	public GameObject SmokingWithGobj;
	public GameObject SmokingPointGobj;
	public GameObject QuitSmokingHelperGobj;
	public GameObject SmokingTrapeGobj;
	public GameObject MustPunch;
	public GameObject TeacherPunch;
	public GameObject[] StationPoint;
	public GameObject[] StationStartStep;
 


	void Start () {

		// Stored in the static Lesson01Data.StepRunner so other code can reach this object.
		Lesson01Data.StepRunner = this.gameObject;

		//遊戲重置
		ResetGame();

	}

	void Update () {

		// SetStepAfterLoad adds to the current LevelStepNow, so it lands on the saved step only
		// when it starts from 0 and runs once per load.
		if(UserGameData.DataJustLoad){
			SetStepAfterLoad();
		}

	}

	public void NextStep(){

		// Answers are recorded and saved before LevelStepNow changes, because SendUserGameData
		// reads only the groups still active in the current step.
		SendUserGameData();
	
		GetComponent<UserGameData>().GameSave();

		// There is no upper bound; past the last step no child index matches, so _SetStepUI hides
		// every child of both canvases.
		LevelStepNow ++;

		SetStepUI();
	}


	//紀錄使用者步驟
	public void SendUserGameData(){

		//吸菸地點
		if(SmokingPlaceGobj.activeInHierarchy){

			// arrayCount packs checked boxes to the front: with boxes 0 and 2 checked, their
			// messages go to SmokingPlace[0] and [1]. Slots past the count keep whatever they held
			// before.
			int arrayCount = 0;

			Transform Togglers = SmokingPlaceGobj.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					// CheckBoxSet is indexed by child index, so the ToggleManager's entries must
					// follow the same order as the toggle children.
					string CheckBoxmMessage = Togglers.GetComponent<ToggleManager>().CheckBoxSet[i].CheckBoxmMessage;

					UserGameData.UserSaveData.SmokingPlace[arrayCount] = CheckBoxmMessage;

					arrayCount++;
				}
			}

		}

		//吸菸者類型
		if(SmokingWithGobj.activeInHierarchy){

			// Same packing into SmokingWith; SetStepAfterLoad later tests its first two slots.
			int arrayCount = 0;

			Transform Togglers = SmokingWithGobj.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					string CheckBoxmMessage = Togglers.GetComponent<ToggleManager>().CheckBoxSet[i].CheckBoxmMessage;

					UserGameData.UserSaveData.SmokingWith[arrayCount] = CheckBoxmMessage;

					arrayCount++;
				}
			}

		}

		//吸菸者回饋
		if(SmokingPointGobj.activeInHierarchy){

			// NowPoint and NowFeedback are filled by StepSubTypeFeedback.GetPoint, which
			// StepTypeCheckBox calls when the checkbox step completes.
			int NowPoint = SmokingPointGobj.GetComponent<StepSubTypeFeedback>().NowPoint;
			string NowFeedback = SmokingPointGobj.GetComponent<StepSubTypeFeedback>().NowFeedback;

			// Stored as one rich-text string: score, unit, a newline, then the feedback inside
			// size-12 markup.
			UserGameData.UserSaveData.SmokingPoint = NowPoint.ToString() + 
				" 分\n<size=12>"+
				NowFeedback + "</size>"
				;
		}


		//戒菸方式
		if(QuitSmokingHelperGobj.activeInHierarchy){

			int arrayCount = 0;
			Transform Togglers = QuitSmokingHelperGobj.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					string CheckBoxmMessage = Togglers.GetComponent<ToggleManager>().CheckBoxSet[i].CheckBoxmMessage;

					UserGameData.UserSaveData.QuitSmoking[arrayCount] = CheckBoxmMessage;

					arrayCount++;
				}
			}
		}

		//戒菸票券
		if(SmokingTrapeGobj.activeInHierarchy){

			int arrayCount = 0;
			Transform Togglers = SmokingTrapeGobj.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					string CheckBoxmMessage = Togglers.GetComponent<ToggleManager>().CheckBoxSet[i].CheckBoxmMessage;

					UserGameData.UserSaveData.SmokingTrape[arrayCount] = CheckBoxmMessage;

					arrayCount++;
				}
			}
		}


		// Stations use their own index rather than a packed count: an active StationPoint[i]
		// writes its score from Lesson01Data.GetStepPoint into AllStationPoint[i] and a check mark
		// into QuitSmokPunch01[i].
		for(int i = 0 ; i < StationPoint.Length ; i ++){
			if(StationPoint[i].activeInHierarchy){
				Transform StationContent = StationPoint[i].transform;
				int StepPointCount = Lesson01Data.GetStepPoint(StationContent);
				UserGameData.UserSaveData.AllStationPoint[i] = StepPointCount.ToString();
				UserGameData.UserSaveData.QuitSmokPunch01[i]  = "✔" ;
			}
		}


		//老師怎麼說
		if(TeacherPunch.activeInHierarchy){

			// Unlike the packed groups, every toggle writes its own slot, a check mark or empty,
			// so slot i always matches toggle i.
			int arrayCount = 0;
			Transform Togglers = TeacherPunch.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					UserGameData.UserSaveData.QuitSmokPunch02[arrayCount] = "✔";

					arrayCount++;

				}else{
					UserGameData.UserSaveData.QuitSmokPunch02[arrayCount] = string.Empty;

					arrayCount++;
				}
			}
		}

		// Same one-slot-per-toggle scheme, written into QuitSmokPunch03.
		if(MustPunch.activeInHierarchy){

			int arrayCount = 0;
			Transform Togglers = MustPunch.transform;

			for(int i = 0 ; i < Togglers.childCount ; i ++){

				bool isOn = Togglers.GetChild(i).GetComponent<UnityEngine.UI.Toggle>().isOn;

				if(isOn){
					UserGameData.UserSaveData.QuitSmokPunch03[arrayCount] = "✔";

					arrayCount++;

				}else{
					UserGameData.UserSaveData.QuitSmokPunch03[arrayCount] = string.Empty;

					arrayCount++;
				}
			}
		}

	}


	//步驟編號變動時，刷新顯示所有步驟
	private void SetStepUI(){
		StartCoroutine(_SetStepUI());
	}


	/// <summary>
	/// Runs as a coroutine that handles one pair of children per frame, so a scene with N steps
	/// takes N frames to settle.
	/// </summary>
	private IEnumerator _SetStepUI(){


		//場景1 活動說明牌 & 場景2 活動說明語音 ，兩邊的孩子數量必須相同
		int childs01 = Cavens01.childCount;
		int childs02 = Cavens02.childCount;

		// Only a warning: the loop still uses Cavens01's count, and if Cavens02 has fewer children
		// GetChild throws.
		if(childs01 != childs02){
			Debug.LogWarning("!!!Cavens01 & Cavens02 childCount not match!!!");
		}

		//場景1和場景2都是，除了這個步驟編號外，關閉所有步驟
		for (int i = 0; i < childs01; i ++) {

			GameObject mychild01 = Cavens01.GetChild(i).gameObject;
			GameObject mychild02 = Cavens02.GetChild(i).gameObject;

			if(i != LevelStepNow){

				if(mychild01.activeInHierarchy){
					mychild01.SetActive(false);
				}

				if(mychild02.activeInHierarchy){
					mychild02.SetActive(false);
				}

			}else{
				
				if(!mychild01.activeInHierarchy){
					mychild01.SetActive(true);
				}

				if(!mychild02.activeInHierarchy){
					mychild02.SetActive(true);
				}

			}

			yield return null;

		}

	}

	//重置遊戲
	private void ResetGame(){

		// Step 0 is shown and every other step hidden.
		LevelStepNow = 0;

		SetStepUI();

	}

	//依據不同時間點讀檔後,直接跳到指定進度
	public void SetStepAfterLoad(){

		// The step is rebuilt by counting saved answers; e.g. both SmokingWith slots and
		// SmokingPoint filled with no SmokingTrape gives 1 + 1 + 2 = 4.
		if(UserGameData.UserSaveData.SmokingWith[0] != string.Empty){
			LevelStepNow ++;
		}

		if(UserGameData.UserSaveData.SmokingWith[1] != string.Empty){
			LevelStepNow ++;
		}

		if(UserGameData.UserSaveData.SmokingPoint != string.Empty){
			LevelStepNow = LevelStepNow + 2;
		}

		if(UserGameData.UserSaveData.SmokingTrape[0] != string.Empty){
			LevelStepNow ++;
		}


		if(UserGameData.UserSaveData.SmokingTrape[1] != string.Empty){
			LevelStepNow ++;
		}

		// A saved station overrides the count above: for each station i with a score, LevelStepNow
		// becomes the Cavens02 index of StationStartStep[i+1], the start of the following station.
		// The last station has no successor and changes nothing; with several saved stations the
		// highest one wins, and a StationStartStep not found among Cavens02's children leaves the
		// value unchanged.
		for(int i = 0 ; i < UserGameData.UserSaveData.AllStationPoint.Length ; i ++){
			if(UserGameData.UserSaveData.AllStationPoint[i] != string.Empty){
				
				for (int j = Cavens02.childCount, k = 0; k < j; k ++) {
					if(i+1 < UserGameData.UserSaveData.AllStationPoint.Length){
						if(Cavens02.GetChild(k).gameObject == StationStartStep[i+1]){
							LevelStepNow = k;
							Debug.Log("LevelStepNow="+LevelStepNow);
						}
					}
				}
			}
		}


		SetStepUI();


	}

}
