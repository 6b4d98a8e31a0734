/*
 * Guards the teacher controls (BassPunch, TeacherPunch, MustPunch, CloseButton and the shared
 * next-step button) behind a password: PassWorldInput compares the entered text with Psaaworld and
 * shows or hides them. Psaaworld is loaded in Awake from LogData/Psaaworld.json under
 * Application.dataPath, which is written with the current value when missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class TeacherPassworld : MonoBehaviour
{

    public GameObject PassworldInputField;

    public GameObject BassPunch;
    public GameObject TeacherPunch;
    public GameObject MustPunch;
    public Text HintText;
    public GameObject CloseButton;
    [HideInInspector]
    public string Psaaworld = "AAAA";

    private Vector2 BassPunchApos;
    private Vector2 TeacherPunchApos;
    private Vector2 MustPunchApos;

    void Awake()
    {
        // Loading in Awake sets Psaaworld before any input is checked.
        PsaaworldLoad();
    }

    // Use this for initialization
    void Start()
    {
        // The shown positions must be recorded before the first ShowTeacherPunch(false) moves the
        // objects away.
        BassPunchApos = BassPunch.GetComponent<RectTransform>().anchoredPosition;
        TeacherPunchApos = TeacherPunch.GetComponent<RectTransform>().anchoredPosition;
        MustPunchApos = MustPunch.GetComponent<RectTransform>().anchoredPosition;

        ShowTeacherPunch(false);

    }
    public void PassWorldInput(string _string)
    {
        // Exact, case-sensitive match on the whole string.
        if (_string == Psaaworld)
        {
            Debug.Log("Pass");
            HintText.text = string.Empty;
            ShowTeacherPunch(true);
        }
        else if (_string == string.Empty)
        {
            ShowTeacherPunch(false);
            HintText.text = "請教師輸入密碼繼續進行";
        }
        else
        {
            Debug.Log("NotPass");
            ShowTeacherPunch(false);
            HintText.text = "密碼錯誤";
        }
    }
    public void ShowTeacherPunch(bool Show)
    {
        ShowTeacherPunchGobj(Show);
        CloseButton.SetActive(Show);
        if (Lesson01Data.NextStepButton)
        {
            // The shared next-step button follows the same show state; the bool check skips it
            // when no button is assigned.
            Lesson01Data.NextStepButton.SetActive(Show);
        }
    }
    private void ShowTeacherPunchGobj(bool Show)
    {
        if (Show)
        {
            BassPunch.GetComponent<RectTransform>().anchoredPosition = BassPunchApos;
            TeacherPunch.GetComponent<RectTransform>().anchoredPosition = TeacherPunchApos;
            MustPunch.GetComponent<RectTransform>().anchoredPosition = MustPunchApos;
        }
        else
        {
            // Hiding moves all three to (1000, 120) instead of deactivating them, so their
            // components stay active.
            BassPunch.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000,120);
            TeacherPunch.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 120);
            MustPunch.GetComponent<RectTransform>().anchoredPosition = new Vector2(1000, 120);
        }
    }
    public void ClearPassworld()
    {
        PassworldInputField.GetComponent<InputField>().text = string.Empty;
    }

    #region "進度註冊碼"

    //-------------------------------------Json讀寫------------------------------\\
    public class JData
    {
        /// <summary>
        /// Public field, so JsonUtility writes it as the only key, giving {"SetPsaaworld":"..."}.
        /// </summary>
        public string SetPsaaworld;
    }
    public void PsaaworldSave()
    {
        string FolderPath = Application.dataPath + "/LogData/";
        if (!Directory.Exists(FolderPath))
        {
            Directory.CreateDirectory(FolderPath);
        }

        JData jdata = new JData();
        jdata.SetPsaaworld = Psaaworld;
        string JsonData = JsonUtility.ToJson(jdata);

        string FileDir = "Psaaworld.json";
        // This StreamWriter constructor replaces any existing file with the new JSON.
        StreamWriter sw = new StreamWriter(FolderPath + FileDir);
        sw.Write(JsonData);
        sw.Close();
        Debug.Log("Save");
    }
    public void PsaaworldLoad()
    {
        string FolderPath = Application.dataPath + "/LogData/";
        if (!Directory.Exists(FolderPath))
        {
            Directory.CreateDirectory(FolderPath);
        }
        string FilePath = Application.dataPath + "/LogData/Psaaworld.json";
        if (!File.Exists(FilePath))
        {
            PsaaworldSave();
            Debug.Log("NotExists");
        }
        else
        {
            StreamReader sr = new StreamReader(FolderPath + "Psaaworld.json");
            string data = sr.ReadToEnd();
            sr.Close();

            JData jdata = new JData();
            jdata = JsonUtility.FromJson<JData>(data);
            // A file without the SetPsaaworld key leaves this null.
            Psaaworld = jdata.SetPsaaworld;
            Debug.Log("Set");
            // Writes the loaded value back, so the file is rewritten on every load.
            PsaaworldSave();
        }
    }

    #endregion
}
