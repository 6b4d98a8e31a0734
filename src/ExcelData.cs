/*
 * Serializable record of one user's course and questionnaire answers, with most answer fields held
 * as string arrays.
 */
using UnityEngine;

[System.Serializable]
public struct ExcelData
{
    public string WriteTime;
    public string CourseName;
    public string UserName;
    public string UserNumber;

    public string[] SmokingPlace;
    public string[] SmokingWith;
    public string[] SmokingPoint;
    public string[] QuitSmoking;
    public string[] SmokingTrape;
    public string[] QuitSmokPunch02;

    public string[] AllStationPoint;
}
