/*
 * Holds a static reference to the object tagged NextStepButton, found and hidden in Awake. It
 * scores a step by asking that step's ToggleManager for points, giving 0 when the step has none.
 */
using UnityEngine;

public class Lesson01Data : MonoBehaviour {

    public static GameObject NextStepButton, StepRunner;

    private void Awake()
    {
        NextStepButton = GameObject.FindGameObjectWithTag("NextStepButton");
        NextStepButton.SetActive(false);
    }

    public static int GetStepPoint(Transform StepCheckBox)
    {
        int points = 0;

        ToggleManager toggleManager = StepCheckBox.GetComponent<ToggleManager>();
        if (toggleManager)
        {
            points = toggleManager.GetStepPoint();
        }

        return points;
    }
    

}
