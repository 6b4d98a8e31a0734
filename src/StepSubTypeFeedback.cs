/*
 * Scores a step and picks its feedback text. GetPoint sums Lesson01Data.GetStepPoint over the
 * direct children into NowPoint, FeedbackByPoint then finds the FeedbackData band whose range
 * contains it, and DisplayFeedback shows the score and that band's text. StepRunner reads NowPoint
 * and NowFeedback when it saves.
 */
using UnityEngine;

public class StepSubTypeFeedback : MonoBehaviour {

	[System.Serializable]
	public struct feedbackData {
		//臨床知識程度評估回饋
		[Header("回饋訊息")]
		public string FeedbackString;
		//需滿足的分數區間
		[Header("分數區間最小值")]
		public int MinPoint;

		[Header("分數區間最大值")]
		public int MaxPoint;
	}


	[HideInInspector]
	public int NowPoint;

	private int FeedbackDataCount;

	[HideInInspector]
	public string NowFeedback;

	public UnityEngine.UI.Text PointDisplayer;
	public UnityEngine.UI.Text FeedbackDisplayer;

	public feedbackData[] FeedbackData;

	public void GetPoint(){

		int PointCount = 0;

		for(int i = 0  ; i < transform.childCount ; i++){
			PointCount += Lesson01Data.GetStepPoint(transform.GetChild(i));
		}

		NowPoint = PointCount;

		FeedbackByPoint();

	}


	public void FeedbackByPoint(){

		for(int i = 0 ; i < FeedbackData.Length ; i ++){
			// Bounds are inclusive and the last matching band wins; e.g. bands 0–5 and 5–10 with a
			// score of 5 pick the second. If none matches, FeedbackDataCount keeps its previous
			// value, 0 at first.
			if(FeedbackData[i].MinPoint <= NowPoint && NowPoint <= FeedbackData[i].MaxPoint){
				FeedbackDataCount = i;
			}

		}

		DisplayFeedback();
	}

	private void DisplayFeedback(){

		if(PointDisplayer){
			PointDisplayer.text = NowPoint.ToString();
		}

		// NowFeedback is set only when FeedbackDisplayer is assigned.
		if(FeedbackDisplayer){
			FeedbackDisplayer.text = FeedbackData[FeedbackDataCount].FeedbackString;
			NowFeedback = FeedbackData[FeedbackDataCount].FeedbackString;
		}

	}

}
