/*
 * Each toggle change tells the parent's ToggleManager that a choice can now be made; every enable
 * turns the Toggle back off.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckBok : MonoBehaviour
{
    //-----CheckBox值改變-----
    public void OnValueChange(bool _toggle)
    {
        Transform Parent = this.transform.parent;
        //-----確認可執行-----
        Parent.GetComponent<ToggleManager>().SetCanChoose();
        Debug.Log("toggle=" + _toggle);
    }

    private void OnEnable()
    {
        //-----重置toggle幫定-----
        GetComponent<Toggle>().isOn = false;

    }
	
}
