/*
 * Keeps one user's questionnaire and score data in the static UserSaveData, shows it in a group of
 * Text components, and saves or loads it as a JSON file under the application's data folder. The
 * name and number inputs build the file name and trigger a check for an existing file. That check
 * decides, each frame, whether the create button or the load button is enabled. GameSave and
 * GameLoad work on the same static struct, so other components reading it see a load at once, and
 * DataJustLoad signals the load until this object's LateUpdate.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;


public class UserGameData : MonoBehaviour
{
    [System.Serializable]
    public struct userSaveData
    {
        //基本資料
        public string UserName;
        public string UserNumber;

        //問卷範圍
        //吸菸場合
        public string[] SmokingPlace;

        //吸菸同伴
        public string[] SmokingWith;

        //吸菸成癮分數
        public string SmokingPoint;

        //戒菸決心
        public string[] QuitSmoking;

        //吸菸誘發
        public string[] SmokingTrape;

        //體驗闖關總得分
        public string[] AllStationPoint;

        //戒菸小撇步覺得很有幫助
        public string[] QuitSmokPunch01;

        //戒菸小撇步你已經能夠做到
        public string[] QuitSmokPunch02;

        //我想嘗試的小撇步
        public string[] QuitSmokPunch03;
    }

    /// <summary>
    /// Static, so every instance shares the data and it outlives scene changes.
    /// </summary>
    public static userSaveData UserSaveData;

   /// <summary>
   /// Wrapper object serialized as the root of the JSON file.
   /// </summary>
   [System.Serializable]
    public class JData
    {
        public userSaveData JUserSaveData;
    }

    private string JDataSavePath;

    private string NowUserName;
    private string NowUserNumber;

    public Transform DataDiaPlayGroup;
    private Text[] DisPlayText;

    public GameObject CreatButton;

    public GameObject LoadButton;

    public Text HintText;

    private bool SaveDataExist;

    /// <summary>
    /// Set by GameLoad and cleared in LateUpdate, so it stays true only for the rest of the frame
    /// in which a load happened.
    /// </summary>
    public static bool DataJustLoad;

    private void Awake()
    {
        // The fixed sizes match the indices DataDisplay reads: two entries for the first four
        // lists, six station scores and six entries for each of the first two tip lists, four for
        // the last. Each Awake replaces the arrays with new ones whose entries are null.
        UserSaveData.SmokingPlace = new string[2];
        UserSaveData.SmokingWith= new string[2];
        UserSaveData.QuitSmoking = new string[2];
        UserSaveData.SmokingTrape = new string[2];
        UserSaveData.AllStationPoint = new string[6];
        UserSaveData.QuitSmokPunch01 = new string[6];
        UserSaveData.QuitSmokPunch02 = new string[6];
        UserSaveData.QuitSmokPunch03 = new string[4];
    }

    private void Start()
    {
        // Collects Text components in hierarchy order. DataDisplay writes them by position and
        // needs at least 28.
        DisPlayText = DataDiaPlayGroup.GetComponentsInChildren<Text>();
        // The save folder is Application.dataPath plus /UserData/, created if it is missing before
        // any file check or save.
        JDataSavePath = Application.dataPath + "/UserData/";
        if (!Directory.Exists(JDataSavePath))
        {
            Directory.CreateDirectory(JDataSavePath);
        }       
    }

    private void Update()
    {
        DataDisplay();
        SaveLoadButton();
    }

    private void LateUpdate()
    {
        // Clears the load flag at the end of the frame in which GameLoad set it.
        if (DataJustLoad)
        {
            DataJustLoad = false;
        }
    }

    private void DataDisplay()
    {
        DisPlayText[0].text = UserSaveData.UserName;
        
        // Null entries join as empty text, so an unanswered field shows as blank.
        DisPlayText[1].text =UserSaveData.SmokingPlace[0] + " \n"+ UserSaveData.SmokingPlace[1] ;

        DisPlayText[2].text = UserSaveData.SmokingWith[0]  + " \n" + UserSaveData.SmokingWith[1] ;

        DisPlayText[3].text = UserSaveData.SmokingPoint;

        DisPlayText[4].text = UserSaveData.QuitSmoking[0] + " \n \n" + UserSaveData.QuitSmoking[1];

        DisPlayText[5].text = UserSaveData.SmokingTrape[0] + " \n \n" + UserSaveData.SmokingTrape[1] ;

        // Each station score is shown with a unit suffix after the number.
        DisPlayText[6].text =UserSaveData.AllStationPoint[0] + " 分";
        DisPlayText[7].text = UserSaveData.AllStationPoint[1] + " 分";
        DisPlayText[8].text = UserSaveData.AllStationPoint[2] + " 分";
        DisPlayText[9].text = UserSaveData.AllStationPoint[3] + " 分";
        DisPlayText[10].text = UserSaveData.AllStationPoint[4] + " 分";
        DisPlayText[11].text = UserSaveData.AllStationPoint[5] + " 分";

        DisPlayText[12].text = UserSaveData.QuitSmokPunch01[0] ;
        DisPlayText[13].text = UserSaveData.QuitSmokPunch01[1] ;
        DisPlayText[14].text = UserSaveData.QuitSmokPunch01[2] ;
        DisPlayText[15].text = UserSaveData.QuitSmokPunch01[3] ;
        DisPlayText[16].text = UserSaveData.QuitSmokPunch01[4] ;
        DisPlayText[17].text = UserSaveData.QuitSmokPunch01[5] ;

        DisPlayText[18].text = UserSaveData.QuitSmokPunch02[0];
        DisPlayText[19].text = UserSaveData.QuitSmokPunch02[1];
        DisPlayText[20].text = UserSaveData.QuitSmokPunch02[2];
        DisPlayText[21].text = UserSaveData.QuitSmokPunch02[3];
        DisPlayText[22].text = UserSaveData.QuitSmokPunch02[4];
        DisPlayText[23].text = UserSaveData.QuitSmokPunch02[5];

        DisPlayText[24].text = UserSaveData.QuitSmokPunch03[0] ;
        DisPlayText[25].text = UserSaveData.QuitSmokPunch03[1];
        DisPlayText[26].text = UserSaveData.QuitSmokPunch03[2] ;
        DisPlayText[27].text = UserSaveData.QuitSmokPunch03[3] ;

    }

    public void UserNameInput(string _userName)
    {
        UserSaveData.UserName =  _userName;
        CheckUserDataExistOrNot();
    }

    public void UserNumberInput(string _UserNumber)
    {
        UserSaveData.UserNumber = _UserNumber;
        CheckUserDataExistOrNot();
    }

    private void CheckUserDataExistOrNot()
    {
        NowUserName = UserSaveData.UserName;
        NowUserNumber = UserSaveData.UserNumber;
        // The file name is a plain concatenation; for example, name ab and number 12 give
        // ab12.json.
        string filename = NowUserName + NowUserNumber + ".json";

        DirectoryInfo dir = new DirectoryInfo(JDataSavePath);
        FileInfo[] info = dir.GetFiles("*.json");
        // Each non-matching file sets the not-found state and hint, and a match sets the found
        // state and stops the loop. The result is found only if some file matches. With no .json
        // files the loop never runs, so the previous state and hint stay.
        foreach (FileInfo f in info)
        {
            if (f.Name == filename)
            {
                Debug.Log("HaveSaveData");
                SaveDataExist = true;
                HintText.text = "請按「讀取」按鈕繼續您的課程。\n若您認為這不是您的資料，請使用其它名稱";
                break;
            }
            else
            {
                SaveDataExist = false;
                HintText.text = "請按「新建」按鈕建立您的資料。\n若您曾建立過資料，請確認輸入名稱是否正確";
            }
        }
    }
    
    private void SaveLoadButton()
    {
        // Both buttons stay disabled until a name is entered and a number has been set; an empty
        // number passes this test.
        if (UserSaveData.UserName == string.Empty || UserSaveData.UserName == null || UserSaveData.UserNumber == null)
        {
            CreatButton.GetComponent<Button>().interactable = false;
            LoadButton.GetComponent<Button>().interactable = false;
        }
        else if(SaveDataExist)
        {
            LoadButton.GetComponent<Button>().interactable = true;
            CreatButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            LoadButton.GetComponent<Button>().interactable = false;
            CreatButton.GetComponent<Button>().interactable = true;
        }
    }

    private void SetPunchData()
    {
        for(int i = 0; i < UserSaveData.QuitSmokPunch01.Length; i++)
        { 
        if(UserSaveData.AllStationPoint[i] != "0")
        {
                UserSaveData.QuitSmokPunch01[i] = "✔";
        }
            else
            {
                UserSaveData.QuitSmokPunch01[i] = string.Empty;
            }
        }
    }

    public void GameSave()
    {

        NowUserName = UserSaveData.UserName;
        NowUserNumber = UserSaveData.UserNumber;
        string jsonString = JsonUtility.ToJson(new JData
        {
            JUserSaveData = UserSaveData
        });
        // StreamWriter overwrites any existing file of the same name.
        StreamWriter writer = new StreamWriter(GetUserFilePath());
        writer.Write(jsonString);
        writer.Close();
        Debug.Log("Save" + JDataSavePath + NowUserName+NowUserNumber);
    }

    public void GameLoad()
    {
        NowUserName = UserSaveData.UserName;
        NowUserNumber = UserSaveData.UserNumber;
        StreamReader reader = new StreamReader(GetUserFilePath());
        string jsonString = reader.ReadToEnd();
        reader.Close();
        JData Jdata = JsonUtility.FromJson<JData>(jsonString);
        // Replaces the whole struct, so the array lengths now come from the file rather than from
        // Awake.
        UserSaveData = Jdata.JUserSaveData;
        DataJustLoad = true;
        Debug.Log("Load" + JDataSavePath + NowUserName);
    }

    private string GetUserFilePath()
    {
        string basePath = Path.GetFullPath(JDataSavePath);
        string fullPath = Path.GetFullPath(Path.Combine(basePath, NowUserName + NowUserNumber + ".json"));
        // Both paths are resolved with GetFullPath before the prefix test. A name with .. segments
        // or a rooted path that lands outside the save folder therefore throws ArgumentException
        // before any read or write.
        if (!fullPath.StartsWith(basePath, System.StringComparison.Ordinal))
        {
            throw new System.ArgumentException("User file path is outside the data folder.");
        }
        return fullPath;
    }
}
