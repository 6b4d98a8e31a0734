/*
 * Shows the shared next-step button once every PuzzleOver under this object reports HaveObj, and
 * hides it again whenever any of them does not, checking each frame.
 */
using UnityEngine;

public class StepTypePuzzle : MonoBehaviour {

    private PuzzleOver[] PuzzleOvers;
    private bool CheckFinished;

	// Use this for initialization
	void Start () {
        // Collected once in Start, so PuzzleOvers added later are not counted.
        PuzzleOvers = GetComponentsInChildren<PuzzleOver>();
	}
	
	// Update is called once per frame
	void Update () {
        CheckShowNextButton();
    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for (int i = 0; i < PuzzleOvers.Length; i++)
        {
            bool Success = PuzzleOvers[i].HaveObj;
            if(Success == true)
            {
                SuccessCount++;
            }
        }

        // With no PuzzleOver children, 0 >= 0 shows the button at once; CheckFinished latches so
        // it is shown once per completion, until an incomplete frame resets it.
        if (SuccessCount >= PuzzleOvers.Length)
        {
            if (Lesson01Data.NextStepButton.activeInHierarchy == false && CheckFinished == false)
            {
                Lesson01Data.NextStepButton.SetActive(true);
                CheckFinished = true;
            }
        }
        else
        {
            if (Lesson01Data.NextStepButton.activeInHierarchy == true)
            {
                Lesson01Data.NextStepButton.SetActive(false);
                CheckFinished = false;
            }
        }

    }

}
