using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the user-data form canvas while this step is active; completion is not checked here.
/// </summary>
public class StepTypeUserData : MonoBehaviour {

    public GameObject Canvas04;
    private bool CheckFinished = false;

    private void OnEnable()
    {
        if (Lesson01Data.StepRunner == true)
        {
            Lesson01Data.StepRunner.GetComponent<CanvasUIControler>().ShowUI(Canvas04);
        }
    }

    private void OnDisable()
    {
        // The same StepRunner check as OnEnable, for a scene unloading or no step runner set.
        if (Lesson01Data.StepRunner == true)
        {
            Lesson01Data.StepRunner.GetComponent<CanvasUIControler>().HideUI(Canvas04);
        }
    }
}
