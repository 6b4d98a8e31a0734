/*
 * Shows the shared next-step button when every TaikoManager under this object has set
 * CheckFinished, and hides it while any is still playing.
 */
using UnityEngine;

public class StepTypeTaiko : MonoBehaviour {

    private TaikoManager[] TaikoManagers;
    private bool CheckFinished;

    // Use this for initialization
    void Start () {
        TaikoManagers = GetComponentsInChildren<TaikoManager>();
    }
	
	// Update is called once per frame
	void Update () {
        CheckShowNextButton();
    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for (int i = 0; i < TaikoManagers.Length; i++)
        {
            bool Success = TaikoManagers[i].CheckFinished;
            if (Success == true)
            {
                SuccessCount++;
            }
        }

        // An empty TaikoManagers array passes this test, since 0 >= 0, so the button appears on
        // the first frame.
        if (SuccessCount >= TaikoManagers.Length)
        {
            // Shown once per completion: the local latch stays true until an unfinished frame
            // resets it.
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
