/*
 * Drives a group of UI toggles whose sibling order matches the CheckBoxSet array by index. The
 * component also runs in edit mode, and each Update resizes CheckBoxSet to the child count, then
 * pushes each entry's label and input-field visibility onto its child. GetStepPoint adds up the
 * points of the toggles that are on. SetCanChoose counts valid picks, keeps unpicked toggles
 * disabled once enough picks are made, and sets CheckFinished.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ToggleManager : MonoBehaviour
{
    [System.Serializable]
    public struct checkBoxSet
    {
        [Header("此選項文字")]
        public string CheckBoxName;
        [Header("此選項分數")]
        public int CheckBoxPoint;
        [Header("此選項評語文字")]
        public string CheckBoxmMessage;
        [Header("能否輸入文字")]
        public bool CanInputText;
    }

    [Header("需要正確答案")]
    public bool UseRightAnser;
    /// <summary>
    /// Zero-based child indices that count as correct when UseRightAnser is set; SetCanChoose
    /// counts a duplicated index twice.
    /// </summary>
    [Header("設定正確答案")]
    public int[] RightAnsers;

    /// <summary>
    /// Number of valid picks SetCanChoose needs before it keeps the unpicked toggles locked and
    /// treats the step as answered.
    /// </summary>
    [Header("可選取數量")]
    public int MaxCheckCount = 1;

    [Header("選項群組")]
    public checkBoxSet[] CheckBoxSet;

    private Transform CheckBoxParent;

    /// <summary>
    /// Child count seen at the last resize. It is private and not serialized, so it starts at zero,
    /// and the first Update with any children rebuilds the array while copying the existing
    /// entries.
    /// </summary>
    private int CheckBoxCount;

    [HideInInspector]
    public bool CheckFinished = false;
    void Update()
    {
        CreateCheckBoxSet();
        SetCheckBoxName();
    }

    private void CreateCheckBoxSet()
    {
        CheckBoxParent = transform;
        // The array is rebuilt only when the child count changes. Entries are copied by index, so
        // shrinking drops entries from the end and growing adds default entries whose strings are
        // null.
        if (CheckBoxParent.childCount != CheckBoxCount)
        {
            CheckBoxCount = CheckBoxParent.childCount;
            checkBoxSet[] _checkBoxSet = CheckBoxSet;

            CheckBoxSet = new checkBoxSet[CheckBoxCount];

            for (int i = 0; i < CheckBoxSet.Length; i++)
            {
                if (i < _checkBoxSet.Length)
                {
                    CheckBoxSet[i] = _checkBoxSet[i];
                }
            }
        }
    }

    private void SetCheckBoxName()
    {
        CheckBoxParent = transform;
        for (int i = 0; i < CheckBoxParent.childCount; i++)
        {
            // The index is in range because CreateCheckBoxSet runs just before this in Update and
            // sizes the array to the child count.
            string hint = CheckBoxSet[i].CheckBoxName;
            // Turns the two characters backslash and n, as typed in the inspector, into a real
            // line break.
            hint = hint.Replace("\\n", "\n");
            CheckBoxParent.GetChild(i).GetComponentInChildren<Text>().text = hint;
            // Inactive children are searched too, so a hidden input field can be found and shown
            // again.
            Component comp = CheckBoxParent.GetChild(i).GetComponentInChildren(typeof(InputField), true);

            if (CheckBoxSet[i].CanInputText)
            {
                if (comp)
                { 
                comp.gameObject.SetActive(true);
                }
            }
            else
            {
                if (comp)
                {
                    comp.gameObject.SetActive(false);
                }
            }
        }
    }

    public int GetStepPoint()
    {
        CheckBoxParent = transform;
        int points = 0;

        // Adds the point value of each toggle that is on. For example, toggles 0 and 2 on with
        // points 3 and 5 return 8, and no toggle on returns 0.
        for (int i = 0, count = CheckBoxParent.childCount; i < count; i++)
        {
            bool isOn = CheckBoxParent.GetChild(i).GetComponent<Toggle>().isOn;

            if (isOn)
            {
                points += CheckBoxSet[i].CheckBoxPoint;
            }
        }

        return points;
    }

    public void SetCanChoose()
    {
        CheckBoxParent = transform;
        int choosenCount = 0;
        int count = CheckBoxParent.childCount;

        // A picked text option counts only when its input holds text, and that text is stored as
        // the option's message. An empty one subtracts one and cancels another pick. Unpicked
        // toggles are disabled here and re-enabled below only if the picks fall short.
        for (int i = 0; i < count; i++)
        {
            bool isOn = CheckBoxParent.GetChild(i).GetComponent<Toggle>().isOn;
            if (isOn)
            {
                if (CheckBoxSet[i].CanInputText)
                {
                    Component comp = CheckBoxParent.GetChild(i).GetComponentInChildren(typeof(InputField), true);
                    InputField input = comp.GetComponent<InputField>();
                    if (input.text != string.Empty && input.text != null)
                    {                       
                        CheckBoxSet[i].CheckBoxmMessage = input.text;
                        choosenCount++;
                    }
                    else
                    {
                        choosenCount--;
                    }
                }
                else
                {
                    choosenCount++;
                }
            }
            else
            {
                CheckBoxParent.GetChild(i).GetComponent<Toggle>().enabled = false;
            }
        }


        // Example: with MaxCheckCount 2, one plain pick and one text pick with empty input give 1
        // - 1 = 0, so all toggles are re-enabled and the step stays unfinished.
        if (choosenCount < MaxCheckCount)
        {
            CheckFinished = false;
            for (int i = 0; i < count; i++)
            {
                CheckBoxParent.GetChild(i).GetComponent<Toggle>().enabled = true;
            }
        }
        else if (UseRightAnser)
        {
            CheckFinished = false;
            int rightCount = 0;
            // Counts picked toggles whose index appears in RightAnsers. With RightAnsers {1, 3},
            // picks 1 and 3 give 2 and finish the step, while picks 1 and 2 give 1 and do not.
            for (int i = 0; i < count; i++)
            {
                bool isOn = CheckBoxParent.GetChild(i).GetComponent<Toggle>().isOn;

                if (isOn)
                {
                    for (int j = 0; j < RightAnsers.Length; j++)
                    {
                        if (i == RightAnsers[j])
                        {
                            rightCount++;
                        }
                    }
                }
            }
            Debug.Log(rightCount + "=" + RightAnsers.Length);
            if (rightCount >= RightAnsers.Length)
            {
                CheckFinished = true;
            }
            else
            {
                CheckFinished = false;
            }
        }
        else
        {
            // Enough picks and no answer check are needed, so the step is done.
            CheckFinished = true;
        }
    }
}
