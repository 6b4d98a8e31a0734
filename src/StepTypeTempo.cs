/*
 * Each frame counts the TempoManager children whose CheckFinished is set and toggles the shared
 * next-step button: shown when all are done, hidden otherwise.
 */
using UnityEngine;

public class StepTypeTempo : MonoBehaviour {

    private TempoManager[] TempoManagers;
    private bool CheckFinished;

    // Use this for initialization
    void Start ()
    {
        // Only active TempoManagers present at Start are checked, since GetComponentsInChildren
        // skips inactive objects by default.
        TempoManagers = GetComponentsInChildren<TempoManager>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        CheckShowNextButton();
    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for (int i = 0; i < TempoManagers.Length; i++)
        {
            bool Success = TempoManagers[i].CheckFinished;
            if(Success == true)
            {
                SuccessCount++;
            }
        }

        if (SuccessCount >= TempoManagers.Length)
        {
            if (Lesson01Data.NextStepButton.activeInHierarchy == false && CheckFinished == false)
            {
                Lesson01Data.NextStepButton.SetActive(true);
                CheckFinished = true;
            }
        }
        else
        {
            // Hiding here also resets CheckFinished, so a later full completion shows the button
            // again.
            if (Lesson01Data.NextStepButton.activeInHierarchy == true)
            {
                Lesson01Data.NextStepButton.SetActive(false);
                CheckFinished = false;
            }
        }

    }

}
