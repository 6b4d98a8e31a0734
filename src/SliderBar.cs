/*
 * Keeps a slider value floored to an int and marks the bar finished whenever it is nonzero,
 * showing the number in the first child Text or clearing that text at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderBar : MonoBehaviour {

	private int SliderBarValue = 0;

	[HideInInspector]
	public bool CheckFinished = false;

	private Text DisplayText ;

	// Use this for initialization
	void Start () 
	{
		DisplayText = GetComponentInChildren<Text>();

	}

	public void SetSliderBarValue(float _value){

		// FloorToInt rounds down: 0.9 gives 0 (not finished), while -0.5 gives -1 (finished).
		SliderBarValue = Mathf.FloorToInt(_value);

		if(SliderBarValue != 0){

			CheckFinished = true;

			if(DisplayText){
				DisplayText.text = SliderBarValue.ToString();
			}

		}else{
			
			CheckFinished = false;

			if(DisplayText){
				DisplayText.text = string.Empty;
			}
		}

		Debug.Log("SliderBarValue" + SliderBarValue);
	}

}
