/*
 * Turns the saved user answers into one spreadsheet row and appends it to a numbered workbook in
 * the UserData folder. SaveToExcel runs the flow: LoadExcelFileInfo lists the course's .xlsx
 * files, SortFileInfosToList places them by number, ChangeFormat serializes the answers to JSON,
 * and JsonToExcelRowData flattens that JSON into cell strings. The row goes to the lowest-numbered
 * workbook without the _FULL suffix, or to a new workbook with a header row when every one is
 * full.
 */
using UnityEngine;
using System.IO;
using Newtonsoft.Json;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;

public class ExportToExcel : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the latest instance; other scripts reach SaveToExcel through it.
    /// </summary>
    public static ExportToExcel instance;

    private FileInfo[] AllXlsx;

    private string importPath;
    private string exportPath;

    public string FileName;

    public int MaxRow = 100;

    private ExcelData data = new ExcelData();

    private string FullName = "_FULL";

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        importPath = Application.dataPath + "/UserData/";
        exportPath = Application.dataPath + "/UserData/";
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    /// <summary>
    /// Copies the user's save fields into the shared ExcelData and returns them as JSON. The same
    /// data object is overwritten on each call.
    /// </summary>
    public string ChangeFormat()
    {
        var time = System.DateTime.Now;
        data.WriteTime = time.ToString("yyyy-MM-dd-HH:mm:ss");
        data.CourseName = FileName;
        data.UserName = UserGameData.UserSaveData.UserName;
        data.UserNumber = UserGameData.UserSaveData.UserNumber;
        data.SmokingPlace = UserGameData.UserSaveData.SmokingPlace;
        data.SmokingWith = UserGameData.UserSaveData.SmokingWith;

        // Two empty entries when no SmokingPoint is saved; otherwise one entry per line of the
        // saved text, so the row's cell count follows that line count.
        data.SmokingPoint = new string[2];

        if (UserGameData.UserSaveData.SmokingPoint != null)
        {
            data.SmokingPoint = UserGameData.UserSaveData.SmokingPoint.Split('\n');
        }

        data.QuitSmoking = UserGameData.UserSaveData.QuitSmoking;
        data.SmokingTrape = UserGameData.UserSaveData.SmokingTrape;

        // A copy, so marking it below leaves the user's saved answers as they are.
        data.QuitSmokPunch02 = (string[])UserGameData.UserSaveData.QuitSmokPunch02.Clone();

        for (int i = 0; i < UserGameData.UserSaveData.QuitSmokPunch02.Length; i++)
        {
            if (UserGameData.UserSaveData.QuitSmokPunch02[i] != null && UserGameData.UserSaveData.QuitSmokPunch02[i] != string.Empty)
            {
                data.QuitSmokPunch02[i] = "完成";
            }
        }

        data.AllStationPoint = UserGameData.UserSaveData.AllStationPoint;

        string jsonstr = JsonConvert.SerializeObject(data);

        return jsonstr;
    }

    /// <summary>
    /// Flattens the JSON by text edits, not by parsing. Example: {"WriteTime":"x","CourseName":"y"}
    /// loses its outer braces, then each '":' and each quote, giving WriteTimex,CourseNamey;
    /// removing the field names leaves x,y, which splits into the cells x and y.
    /// </summary>
    private string[] JsonToExcelRowData(string text)
    {
        string[] RowData = new string[0];

        text = text.Substring(1, text.Length - 2);

        text = text.Replace("]", string.Empty);
        text = text.Replace("[", string.Empty);
        string[] tmp = text.Split(',');

        text = string.Empty;

        for (int i = 0; i < tmp.Length; i++)
        {
            text += tmp[i];

            if(i<tmp.Length-1)
                text += ",";
        }

        // A null field serializes as null, so its cell holds the text null. A value that contains
        // a comma is split across two cells.
        text = text.Replace("\":", string.Empty);
        text = text.Replace("\"", string.Empty);

        string[] ClearRedundant = {
            "WriteTime", "CourseName", "UserName", "UserNumber",
            "UserNumber", "SmokingPlace", "SmokingWith", "SmokingPoint",
            "QuitSmoking", "SmokingTrape",
            "QuitSmokPunch02",
            "AllStationPoint", "<size=12>","</size>",
            ",{", "{"
        };

        for (int i = 0; i < ClearRedundant.Length; i++)
        {
            text = text.Replace(ClearRedundant[i], string.Empty);
        }

        // ',{' was removed first, so consecutive objects in an array join with no separator, and
        // each closing brace becomes a line break inside the same cell.
        text = text.Replace("}", "\n");

        RowData = text.Split(',');

        return RowData;
    }

    List<FileInfo> SortXlsx = new List<FileInfo>();

    /// <summary>
    /// Builds SortXlsx so that slot n holds the file numbered n, the number being the part after
    /// the first '_' or '.'; a part that does not parse counts as 0. Example: Course_3.xlsx and
    /// Course_0_FULL.xlsx give four slots, with files at 0 and 3 and nulls at 1 and 2.
    /// </summary>
    private void SortFileInfosToList()
    {
        int LastCount = 0;

        for (int i = 0; i < AllXlsx.Length; i++)
        {
            int saveCount = 0;

            int.TryParse(AllXlsx[i].Name.Split(new char[] { '_', '.' })[1], out saveCount);

            if (saveCount >= LastCount)
            {
                LastCount = saveCount;
            }

        }

        //初始化列表
        for (int i = 0; i < LastCount + 1; i++)
        {
            SortXlsx.Add(null);
        }

        for (int i = 0; i < AllXlsx.Length; i++)
        {
            int saveCount = 0;

            int.TryParse(AllXlsx[i].Name.Split(new char[] { '_', '.' })[1], out saveCount);

            // Two files with the same number share a slot, and the later one in AllXlsx wins.
            SortXlsx[saveCount] = AllXlsx[i];

        }



    }

    /// <summary>
    /// Collects into AllXlsx the .xlsx files in importPath whose names start with FileName and '_'.
    /// DirectoryInfo.GetFiles throws if the folder does not exist.
    /// </summary>
    private void LoadExcelFileInfo()
    {
        DirectoryInfo dir = new DirectoryInfo(importPath);
        FileInfo[] info = dir.GetFiles("*.xlsx");

        List<FileInfo> SortInfo = new List<FileInfo>();

        for (int i = 0; i < info.Length; i++)
        {

            // Skips names too short for the prefix check below, so Substring never runs past the
            // end.
            if (info[i].Name.Length < FileName.Length + 3)
            {
                continue;
            }

            // The name must start with FileName and "_", so another course whose name only starts
            // with FileName is not picked up.
            if (info[i].Name.Substring(0, FileName.Length + 1) == FileName + "_")
            {
                SortInfo.Add(info[i]);
            }


        }

        AllXlsx = SortInfo.ToArray();

    }

    /// <summary>
    /// Example: with Course_0_FULL.xlsx and Course_1.xlsx, slot 0 is skipped as full and the row
    /// goes to Course_1. If both were full, SortXlsx.Count of 2 would make a new Course_2.
    /// </summary>
    public void SaveToExcel()
    {
        LoadExcelFileInfo();

        if (AllXlsx.Length != 0)
        {
            SortFileInfosToList();
        }

        string[] rowData = JsonToExcelRowData(ChangeFormat());

        bool HaveAddExcel = false;

        int FileCount = 0;

        for (int i = 0; i < SortXlsx.Count; i++)
        {
            if (SortXlsx[i] == null)
                continue;

            // The third name part is FULL only for renamed files. For Course_1.xlsx it is xlsx, so
            // that file still takes rows.
            if ("_" + SortXlsx[i].Name.Split(new char[] { '.', '_' })[2] != FullName)
            {
                FileCount = i;
                HaveAddExcel = true;
                break;
            }
            else
            {
                HaveAddExcel = false;
            }
        }

        if (HaveAddExcel)
        {
            print("Add Row To  " + FileName + FileCount + ".xlsx");
            ExcelAddRow(exportPath + "/" + FileName + "_" + FileCount, rowData);
        }
        else
        {
            print("Creat Excel  " + FileName + SortXlsx.Count + ".xlsx");
            CreatExcelAndAddRow(exportPath + "/" + FileName + "_" + SortXlsx.Count, rowData);
        }

        // SortXlsx is a field, so it is emptied here for the next save to rebuild.
        SortXlsx.Clear();
    }



    /// <summary>
    /// Reads the workbook, appends rowData as the new last row and rewrites the file. With MaxRow
    /// 100 and a header at row 0, the file is renamed to _FULL once data row 101 is written,
    /// because LastRowNum 101 exceeds 100.
    /// </summary>
    void ExcelAddRow(string path, string[] rowData)
    {
        FileStream fs = new FileStream(path + ".xlsx", FileMode.Open);

        XSSFWorkbook workbook = new XSSFWorkbook(fs);
        fs.Close();
        XSSFSheet sheet = (XSSFSheet)workbook.GetSheetAt(0);

        //写入第N行
        sheet.CreateRow(sheet.LastRowNum + 1);

        for (int i = 0; i < rowData.Length; i++)
        {
            sheet.GetRow(sheet.LastRowNum).CreateCell(i).SetCellValue(rowData[i]);
        }

        fs = new FileStream(path + ".xlsx", FileMode.Create);
        workbook.Write(fs);
        fs.Close();
        if (sheet.LastRowNum > MaxRow)
        {
            File.Move(path + ".xlsx", path + FullName + ".xlsx");
        }

        workbook.Close();
    }

    /// <summary>
    /// Creates a one-sheet workbook with a header row and puts rowData in row 1. Cells line up with
    /// the 26 headers by position only.
    /// </summary>
    void CreatExcelAndAddRow(string path, string[] rowData)
    {
        string[] CellSring = {
            "記錄時間","課程名稱","姓名","學號",

            "生活事件簿-想抽菸1","生活事件簿-想抽菸2",

            "生活事件簿-和誰抽菸1","生活事件簿-和誰抽菸2",

            "菸癮知多少-分數" ,"菸癮知多少-評語",

            "戒菸幫手1",
            "戒菸幫手2","戒菸陷阱1",
            "戒菸陷阱2",
            "自選課程1", "自選課程2",
            "自選課程3","自選課程4",
            "自選課程5","自選課程6",
            "戒菸自信程度1","戒菸自信程度2","戒菸自信程度3",
            "戒菸自信程度4","戒菸自信程度5","戒菸自信程度6"
        };

        FileStream fs = new FileStream(path + ".xlsx", FileMode.Create);

        XSSFWorkbook workbook = new XSSFWorkbook();
        //写入一个sheet
        workbook.CreateSheet("工作表1");
        XSSFSheet sheet = (XSSFSheet)workbook.GetSheetAt(0);

        //写入第0行 表格第一行
        sheet.CreateRow(0);

        for (int i = 0; i < CellSring.Length; i++)
        {
            sheet.GetRow(0).CreateCell(i).SetCellValue(CellSring[i]);
        }


        //写入第N行
        sheet.CreateRow(sheet.LastRowNum + 1);

        for (int i = 0; i < rowData.Length; i++)
        {
            sheet.GetRow(sheet.LastRowNum).CreateCell(i).SetCellValue(rowData[i]);
        }

        workbook.Write(fs);
        workbook.Close();
        fs.Close();

    }

    /// <summary>
    /// Writes a workbook with three empty sheets to Excel2007.xlsx in the export folder, replacing
    /// any file of that name.
    /// </summary>
    void TEST()
    {

        XSSFWorkbook workbook = new XSSFWorkbook();
        //创建表1
        workbook.CreateSheet("Sheet1");
        //创建表2
        workbook.CreateSheet("Sheet2");
        //创建表3
        workbook.CreateSheet("Sheet3");

        FileStream fs = new FileStream(exportPath + "Excel2007.xlsx", FileMode.Create);

        workbook.Write(fs);
        fs.Close();
        workbook.Close();
    }


    
}
