/*
 * Renders the given camera into a screen-sized texture and reads its pixels back. It writes them
 * as a PNG named after the current user's name and number in the UserData folder under the data
 * path. It then has the FinishButton on the same object show the exit button.
 */
using UnityEngine;
using System.IO;

/// <summary>
/// 以指定的攝影機拍下畫面，存成使用者的 PNG，之後顯示離開按鈕
/// </summary>
public class ScreenShot : MonoBehaviour
{
    public void ToTakeShotByCamera(GameObject _camera)
    {
        //-----攝影機渲染到畫面大小的貼圖-----
        Camera shotCamera = _camera.GetComponent<Camera>();
        RenderTexture renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
        shotCamera.targetTexture = renderTexture;
        shotCamera.Render();

        //-----讀取像素-----
        RenderTexture.active = renderTexture;
        Texture2D shot = new Texture2D(Screen.width, Screen.height);
        shot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        shot.Apply();
        // Both the camera's target and the active texture are cleared once the pixels are read.
        shotCamera.targetTexture = null;
        RenderTexture.active = null;

        //-----存到使用者資料夾(與存檔、表格同處)-----
        string ShotPath = Application.dataPath + "/UserData/";
        if (!Directory.Exists(ShotPath))
        {
            Directory.CreateDirectory(ShotPath);
        }
        File.WriteAllBytes(ShotPath + UserGameData.UserSaveData.UserName + UserGameData.UserSaveData.UserNumber + ".png", shot.EncodeToPNG());
        Debug.Log("ScreenShot" + ShotPath);

        //-----顯示離開按鈕-----
        GetComponent<FinishButton>().ShowExitButton();
    }
}
