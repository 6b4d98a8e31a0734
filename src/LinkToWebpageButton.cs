/*
 * On click, shows the shared next-step button and opens the configured URL; with an empty URL it
 * only logs a message.
 */
using UnityEngine;
using UnityEngine.UI;

public class LinkToWebpageButton : MonoBehaviour
{
    [Header("超連結網址")]
    public string HyperLinkURL;

    // Start is called before the first frame update
    void Start()
    {
        Button btn = GetComponent<Button>();
        btn.onClick.AddListener(TaskOnClick);
    }

    void TaskOnClick()
    {
        if (HyperLinkURL != string.Empty)
        {
            // This static is set by Lesson01Data's Awake and is null until that runs.
            Lesson01Data.NextStepButton.SetActive(true);
            Application.OpenURL(HyperLinkURL);
        }
        else
        {
            Debug.Log("!!! Need HyperLinkURL !!!");
        }
    }
}
