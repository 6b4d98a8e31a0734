/*
 * Gates the shared next-step button on every ShootTargetManager under this object reporting
 * CheckFinished, polled every frame from Update.
 */
using UnityEngine;

public class StepTypeShootTarget : MonoBehaviour {

    private ShootTargetManager[] ShootTargetManagers;
    private bool CheckFinished;

    // Use this for initialization
    void Start () {
        ShootTargetManagers = GetComponentsInChildren<ShootTargetManager>();
    }
	
	// Update is called once per frame
	void Update () {
        CheckShowNextButton();
    }

    private void CheckShowNextButton()
    {
        int SuccessCount = 0;

        for (int i = 0; i < ShootTargetManagers.Length; i++)
        {
            bool Success = ShootTargetManagers[i].CheckFinished;
            if (Success == true)
            {
                SuccessCount++;
            }
        }

        // Example: 3 managers with 2 finished give 2 < 3, so the else branch hides the button; all
        // 3 finished show it.
        if (SuccessCount >= ShootTargetManagers.Length)
        {
            // The CheckFinished latch stops the button being shown again after other code hides it
            // while all targets stay finished.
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
