/*
 * Polls each SliderBarManager under this object every frame and shows the shared next-step button
 * only while all of them report CheckFinished.
 */
using UnityEngine;

public class StepTypeSliderBar : MonoBehaviour {

    private SliderBarManager[] SliderBarManagers;
    private bool CheckFinished;

    // Use this for initialization
    void Start () {
        // Gathered in Start, which runs before the first Update, so the array is set before
        // CheckShowNextButton reads it.
        SliderBarManagers = GetComponentsInChildren<SliderBarManager>();

    }
	
	// Update is called once per frame
	void Update () {
        CheckShowNextButton();

    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for (int i = 0; i < SliderBarManagers.Length; i++)
        {

            bool Success = SliderBarManagers[i].CheckFinished;
            if (Success == true)
            {
                SuccessCount++;
            }
        }

        if (SuccessCount >= SliderBarManagers.Length)
        {
            if (Lesson01Data.NextStepButton.activeInHierarchy == false && CheckFinished == false)
            {
                Lesson01Data.NextStepButton.SetActive(true);
                CheckFinished = true;
            }
        }
        else
        {
            // Any unfinished slider hides the button and clears the latch, so finishing again
            // shows it anew.
            if (Lesson01Data.NextStepButton.activeInHierarchy == true)
            {
                Lesson01Data.NextStepButton.SetActive(false);
                CheckFinished = false;
            }
        }

    }

}
