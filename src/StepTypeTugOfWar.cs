/*
 * Watches every TugOfWarManager below this object and shows the shared next-step button once all
 * report CheckFinished, hiding it when any drops back to unfinished.
 */
using UnityEngine;
public class StepTypeTugOfWar : MonoBehaviour {

    TugOfWarManager[] TugOfWarManagers;
    private bool CheckFinished;

    // Use this for initialization
    void Start () {
        TugOfWarManagers= GetComponentsInChildren<TugOfWarManager>();
    }
	
	// Update is called once per frame
	void Update () {
        CheckShowNextButton();
    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for(int i = 0;i < TugOfWarManagers.Length;i++)
        {
            bool Success = TugOfWarManagers[i].CheckFinished;
            if (Success == true)
            {
                SuccessCount++;
            }
        }

        // Example: 2 managers, both finished, give 2 >= 2 and the button shows; one finished gives
        // 1 and hides it.
        if(SuccessCount >= TugOfWarManagers.Length)
        {
            // Checking activeInHierarchy keeps SetActive from being called every frame once the
            // button is already shown.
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
