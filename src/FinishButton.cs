/*
 * Hides this button's image and label when clicked and asks the ScreenShot component on the same
 * object to capture through ScreenShotCamera, or through the main camera when none is assigned.
 * The exit button is hidden at Start until ShowExitButton runs; clicking it saves the user's row
 * to Excel, then quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishButton : MonoBehaviour
{
    public GameObject ScreenShotCamera;

    public GameObject ExitButton;

    
    // Use this for initialization
    void Start()
    {

        ExitButton.SetActive(false);


    }

    // Update is called once per frame
    void Update()
    {


    }

    public void OnFinishButtonClick()
    {
        GetComponent<Image>().enabled = false;
        GetComponentInChildren<Text>().enabled = false;

        // An unset ScreenShotCamera falls back to Camera.main.
        if (ScreenShotCamera)
        {
            ScreenShotCamera.SetActive(true);

            GetComponent<ScreenShot>().ToTakeShotByCamera(ScreenShotCamera);
        }
        else
        {
            ScreenShotCamera = Camera.main.gameObject;

            GetComponent<ScreenShot>().ToTakeShotByCamera(ScreenShotCamera);

        }
    

    }

    public void ShowExitButton()
    {
        ExitButton.SetActive(true);
    }

    public void OnExitButtonClick()
    {
        ExportToExcel.instance.SaveToExcel();
        Application.Quit();
    }
}
