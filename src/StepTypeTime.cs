using UnityEngine;

/// <summary>
/// Keeps the next-step button hidden until the step has been active for more than MaxCount seconds.
/// </summary>
public class StepTypeTime : MonoBehaviour {

    private float Count;
    private bool CheckFinished;
    private float MaxCount = 1.5f;

    // Use this for initialization
    void Start () {
        Count = 0;

    }

    private void OnEnable()
    {
        // Restarting the count on each enable makes every visit wait the full 1.5 seconds and
        // show the button again.
        Count = 0;
        CheckFinished = false;
    }

    // Update is called once per frame
    void Update () {
        Count += Time.deltaTime;

        if (Count > MaxCount)
        {
            if (Lesson01Data.NextStepButton.activeInHierarchy == false && CheckFinished == false)
            {
                Lesson01Data.NextStepButton.SetActive(true);
                CheckFinished = true;
            }
        }
        else
        {
            // During the wait this hides any button left active by an earlier step.
            if (Lesson01Data.NextStepButton.activeInHierarchy == true)
            {
                Lesson01Data.NextStepButton.SetActive(false);
                CheckFinished = false;
            }
        }

    }
}
