/*
 * When enabled, shows Canvas07 through the step runner's CanvasUIControler and calls SetIsOn on
 * every PunchToggleSetter under it; when disabled, hides the canvas, clears the teacher password
 * and hides the teacher controls.
 */
using UnityEngine;

public class StepTypePunch : MonoBehaviour
{
    public GameObject Canvas07;
    private bool CheckFinished = false;

    private void OnEnable()
    {
        // Unity's bool conversion skips this setup when no step runner exists.
        if (Lesson01Data.StepRunner == true)
        {
            Lesson01Data.StepRunner.GetComponent<CanvasUIControler>().ShowUI(Canvas07);
            PunchToggleSetter[] punchToggleSetters = Canvas07.GetComponentsInChildren<PunchToggleSetter>();
            
            foreach (var item in punchToggleSetters)
            {
                item.SetIsOn();
            }
        }
    }
    

    private void OnDisable()
    {
        Lesson01Data.StepRunner.GetComponent<CanvasUIControler>().HideUI(Canvas07);
        Canvas07.GetComponentInChildren<TeacherPassworld>().ClearPassworld();
        Canvas07.GetComponentInChildren<TeacherPassworld>().ShowTeacherPunch(false);
    }
}
