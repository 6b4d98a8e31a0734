/*
 * Shows or hides whole canvases by moving them rather than deactivating them. HideUI shifts a
 * canvas's RectTransform to x 1500 and ShowUI moves it back to x 0, both at z 100. Start applies
 * the initial layout, with Canvas04 and Canvas07 moved aside and the rest shown.
 */
using UnityEngine;

public class CanvasUIControler : MonoBehaviour
{
    //-----介面Ｘ>-----
    public GameObject Canvas01;
    public GameObject Canvas02;
    public GameObject Canvas03;
    public GameObject Canvas04;
    public GameObject Canvas05;
    public GameObject Canvas06;
    public GameObject Canvas07;

    //-----Main	-----
    void Start()
    {
        ResetUIPlase();
    }

    //-----重置介面位置-----
    void ResetUIPlase()
    {
        ShowUI(Canvas01);
        ShowUI(Canvas02);
        ShowUI(Canvas03);
        HideUI(Canvas04);
        ShowUI(Canvas05);
        ShowUI(Canvas06);
        HideUI(Canvas07);
    }
    public void HideUI(GameObject Canvas)
    {
        Canvas.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(1500.0f, 00.0f, 100.0f);
    }
    public void ShowUI(GameObject Canvas)
    {
        Canvas.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0.0f, 00.0f, 100.0f);
    }

}
