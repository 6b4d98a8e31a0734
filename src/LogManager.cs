/*
 * Keeps a static list of timestamped log lines and adds one for each left mouse press seen in
 * Update. LogFileSave writes the list, with the user's name and number, as JSON into a LogData
 * folder under the data path, creating the folder if needed. The file name uses the minute Start
 * ran, so each save in one run overwrites the same file with the whole list so far.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class LogManager : MonoBehaviour {

    string StartTime;

    /// <summary>
    /// Static and recreated in Start, so a LogManager that starts later drops the earlier lines.
    /// </summary>
    public static List<string> LogString;

    public class JData
    {
        public string UserName;
        public string UserNumber;

        public string[] LogData;

    }

    // Use this for initialization
    void Start()
    {
        StartTime = DateTime.Now.ToString("yyyyMMddHHmm");
        LogString = new List<string>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            AddLog("MouseDown");
        }

    }

    public void AddLog(string LogData)
    {
        string Today = DateTime.Now.ToString("yyyy MMdd HH:mm:ss");

        LogString.Add(Today + " " + LogData);
    }

    public void LogFileSave()
    {
        string LogFilePath = Application.dataPath + "/LogData/";
        if (!System.IO.Directory.Exists(LogFilePath))
        {
            System.IO.Directory.CreateDirectory(LogFilePath);
        }

        JData LogJData = new JData();
        LogJData.UserName = UserGameData.UserSaveData.UserName;
        LogJData.UserNumber = UserGameData.UserSaveData.UserNumber;

        LogJData.LogData = LogString.ToArray();

        string JsonStr = JsonUtility.ToJson(LogJData);

        string GameObjectName = "Log_" + StartTime + ".json";

        //WrintText
        System.IO.StreamWriter sw = new System.IO.StreamWriter(LogFilePath + GameObjectName);
        sw.Write(JsonStr);
        sw.Close();

        Debug.Log("Save"+ GameObjectName);
    }

}
