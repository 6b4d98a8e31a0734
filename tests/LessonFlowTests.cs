/*
 * Plays the lesson scene through Player's text commands (click, type, wait, slide) and checks what
 * the steps leave behind: canvas positions, UI texts, files under the data folder and the static
 * UserGameData.UserSaveData. Each test builds only the steps it needs from LessonScene builders.
 * The base class points Application.dataPath at a fresh folder and clears the saved user before
 * each test. So a user JSON, a log, a screenshot or a workbook exists only if that test caused it,
 * and a test that resumes a user must first create the file itself.
 */
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The lesson around the stations: steps and the Next button, sign-in and resume, questionnaires and
// their score, the summary, the website, the punch card, the finish, the click log.
public class LessonFlowTests : LessonTest
{
    [Fact]
    public void NextButtonLeadsFromStepToStep()
    {
        Build(LessonScene.AllSteps);
        Assert.False(NextShown);
        // X reads localPosition.x. Canvas04 is expected at 1500 during the intro and at 0 once the
        // sign-in step (UserData) is up, so a canvas's x tells which screen is in view.
        Assert.Equal(1500, X("Canvas04"));
        // Next stays hidden until the intro's 2-second wait has passed; half a second after the
        // click, Intro is gone and both UserData and its voice object exist.
        Do("wait 2");
        Assert.True(NextShown);
        Do("click NextStepButton", "wait 0.5");
        Assert.False(NextShown);
        Assert.Null(Find("Intro"));
        Assert.NotNull(Find("UserData"));
        Assert.NotNull(Find("UserDataVoice"));
        Assert.Equal(0, X("Canvas04"));
        // Loading is expected to be gone within three more seconds of the sign-in step.
        Do("wait 3");
        Assert.Null(Find("Loading"));
    }

    [Fact]
    public void ASavedUserLoadsAndResumesAfterTheLastSavedStep()
    {
        Build(LessonScene.AllSteps);
        // Signs in as 小華 with number 3, creates the user, ticks two places and two companions and
        // goes on. This is expected to write UserData/小華3.json, named by the name followed by the
        // number.
        Do("wait 2", "click NextStepButton", "wait 0.5", "type UserName 小華", "type UserNumber 3", "click Create", "wait 0.5",
            "click Place1", "click Place2", "click With1", "click With2", "click NextStepButton", "wait 0.5");
        Assert.True(File.Exists(Path.Combine(DataPath, "UserData", "小華3.json")));

        // Clearing the static save data and building a new scene acts as a restart; only the JSON
        // file in this test's folder carries the user over.
        UserGameData.UserSaveData = default;
        Build(LessonScene.AllSteps);
        Do("wait 2", "click NextStepButton", "wait 0.5", "type UserName 小華", "type UserNumber 3");
        // With a saved file for this name and number, Load is expected on and Create off.
        Assert.True(Find<Button>("Load").interactable);
        Assert.False(Find<Button>("Create").interactable);
        Do("click Load", "wait 0.5");
        // The saved places come back in order. SmokingPoint was never reached, so it reads ""
        // after the save and load.
        Assert.Equal(new[] { "家裡", "學校附近" }, UserGameData.UserSaveData.SmokingPlace);
        Assert.Equal("", UserGameData.UserSaveData.SmokingPoint);
        Assert.False(UserGameData.DataJustLoad);
        // Counted once from the sign-in step: two SmokingWith answers make step 3.
        Assert.NotNull(Find("SmokingPoint"));
        // Canvas04, at 0 while signing in, is expected back out at 1500 once the resume passes the
        // sign-in step.
        Assert.Equal(1500, X("Canvas04"));
    }

    [Fact]
    public void TheQuestionnaireNeedsTwoAnswersInEachGroup()
    {
        Build(LessonScene.Questionnaire);
        // Two places and one companion leave Next hidden; a second companion completes both
        // groups.
        Do("click Place1", "click Place2", "click With1");
        Assert.False(NextShown);
        Do("click With3");
        Assert.True(NextShown);
    }

    [Fact]
    public void TheScoreAndItsCommentShowOnTheFeedbackStep()
    {
        Build(LessonScene.SmokingPoint, LessonScene.Feedback, LessonScene.Questionnaire, LessonScene.QuitPlan);
        // The two answers are expected to total 4, which gets the middle comment. The saved
        // SmokingPoint joins the score, " 分", a line break and the comment inside a rich-text size
        // tag.
        Do("click WakeUp3", "click PerDay2", "click NextStepButton", "wait 0.5");
        Assert.Equal("4", Text("Score"));
        Assert.Equal("中度菸癮，建議找老師或戒菸專線協助", Text("Comment"));
        Assert.Equal("4 分\n<size=12>中度菸癮，建議找老師或戒菸專線協助</size>", UserGameData.UserSaveData.SmokingPoint);
    }

    [Fact]
    public void TheSummaryShowsTheSavedAnswers()
    {
        Build(LessonScene.Questionnaire, LessonScene.SmokingPoint, LessonScene.QuitPlan);
        // Each group shows its ticked labels in the summary, joined by a space and a line break,
        // with nothing after the last.
        Do("type UserName 小明", "click Place1", "click Place3", "click With2", "click With3", "click NextStepButton");
        Assert.Equal("小明", Text("Name"));
        Assert.Equal("家裡 \n網咖", Text("Place"));
        Assert.Equal("家人 \n自己一個人", Text("With"));
    }

    [Fact]
    public void AStationQuizSavesItsPointsAndMarksTheStation()
    {
        Build(LessonScene.Station1Quiz, LessonScene.Questionnaire, LessonScene.SmokingPoint, LessonScene.QuitPlan);
        // The right station 1 answer is worth 10. It is saved as the text "10" in the first
        // AllStationPoint slot, puts ✔ in the first QuitSmokPunch01 slot and shows as "10 分" in
        // Station1.
        Do("click S1Answer2", "click NextStepButton");
        Assert.Equal("10", UserGameData.UserSaveData.AllStationPoint[0]);
        Assert.Equal("✔", UserGameData.UserSaveData.QuitSmokPunch01[0]);
        Assert.Equal("10 分", Text("Station1"));
    }

    [Fact]
    public void TheLinkOpensTheWebsiteAndShowsNext()
    {
        Build(LessonScene.Website);
        var console = new StringWriter();
        TextWriter standard = System.Console.Out;
        System.Console.SetOut(console);
        try { Do("click Link"); }
        finally { System.Console.SetOut(standard); }
        Assert.Contains("OpenURL https://www.hpa.gov.tw/", console.ToString());
        Assert.True(NextShown);
    }

    [Fact]
    public void TheTeachersPasswordUnlocksThePunchCard()
    {
        // The password file is written before Build, so the punch step can find 1234 in
        // LogData/Psaaworld.json.
        Directory.CreateDirectory(Path.Combine(DataPath, "LogData"));
        File.WriteAllText(Path.Combine(DataPath, "LogData", "Psaaworld.json"), "{\"SetPsaaworld\":\"1234\"}");
        Build(LessonScene.Station3Quiz, LessonScene.PunchStep, LessonScene.Questionnaire, LessonScene.SmokingPoint, LessonScene.QuitPlan);
        Do("click S3Answer2", "click NextStepButton", "wait 0.5");
        // After the station 3 quiz, Canvas07 is in view at 0, Base1 is already ticked and
        // BasePunch waits off screen at 1000.
        Assert.Equal(0, X("Canvas07"));
        Assert.True(Find<Toggle>("Base1").isOn);
        Assert.Equal(1000, X("BasePunch"));
        // The right password plus one Teacher and one Must choice bring BasePunch in to -550 and
        // show Next.
        Do("type Password 1234", "click Teacher2", "click Must1");
        Assert.Equal(-550, X("BasePunch"));
        Assert.True(NextShown);
        Do("click NextStepButton", "wait 0.5");
        // Going on is expected to save one ✔ in the second of six QuitSmokPunch02 slots and one in
        // the first of four QuitSmokPunch03 slots, with every other slot "". Canvas07 then leaves
        // at 1500.
        Assert.Equal(new[] { "", "✔", "", "", "", "" }, UserGameData.UserSaveData.QuitSmokPunch02);
        Assert.Equal(new[] { "✔", "", "", "" }, UserGameData.UserSaveData.QuitSmokPunch03);
        Assert.Equal(1500, X("Canvas07"));
    }

    [Fact]
    public void FinishSavesAScreenshotAndExitWritesTheSpreadsheetRow()
    {
        Build(LessonScene.FinishStep);
        // The user is set directly rather than signed in, so the screenshot and the row carry 小明
        // and 7.
        UserGameData.UserSaveData.UserName = "小明";
        UserGameData.UserSaveData.UserNumber = "7";
        UserGameData.UserSaveData.QuitSmokPunch02[1] = "✔";
        Assert.Null(Find("Exit"));
        // Finish is expected to save a 1920 by 1080 PNG named by the name and number under
        // UserData, and only then show Exit.
        Do("click Finish");
        using (var shot = SixLabors.ImageSharp.Image.Load(Path.Combine(DataPath, "UserData", "小明7.png")))
            Assert.Equal((1920, 1080), (shot.Width, shot.Height));
        Assert.NotNull(Find("Exit"));
        // Exit sets Player.Quitting and writes Lesson01_0.xlsx. Row 0 holds headers, with 姓名 in
        // column 2, and row 1 holds the user, with a cell reading 完成.
        Do("click Exit");
        Assert.True(Player.Quitting);
        using (var workbook = new XSSFWorkbook(Path.Combine(DataPath, "UserData", "Lesson01_0.xlsx")))
        {
            Assert.Equal("姓名", workbook.GetSheetAt(0).GetRow(0).GetCell(2).StringCellValue);
            Assert.Equal("小明", workbook.GetSheetAt(0).GetRow(1).GetCell(2).StringCellValue);
            Assert.Contains(workbook.GetSheetAt(0).GetRow(1).Cells, cell => cell.StringCellValue == "完成");
        }
        // The punch mark set before Finish survives the export, and exactly one Log_*.json is in
        // LogData.
        Assert.Equal("✔", UserGameData.UserSaveData.QuitSmokPunch02[1]);
        Assert.Single(Directory.GetFiles(Path.Combine(DataPath, "LogData"), "Log_*.json"));
    }

    [Fact]
    public void EveryClickIsLoggedAndSavedWithTheUser()
    {
        LessonScene scene = Build(LessonScene.Intro);
        UserGameData.UserSaveData.UserName = "小明";
        // Each click on Title is expected as one log entry ending in " MouseDown"; LogFileSave
        // writes them to a single Log_*.json under the user's name.
        Do("click Title", "click Title");
        scene.Log.LogFileSave();
        JObject log = JObject.Parse(File.ReadAllText(Directory.GetFiles(Path.Combine(DataPath, "LogData"), "Log_*.json").Single()));
        Assert.Equal("小明", (string)log["UserName"]);
        Assert.Equal(2, log["LogData"].Count(entry => ((string)entry).EndsWith(" MouseDown")));
    }

    [Fact]
    public void CreateHintPutsATextSizedToItsLengthOnTheCanvas()
    {
        LessonScene scene = Build(LessonScene.Intro);
        // CreateHint parents a Text under the given canvas. For three characters at size 20 its
        // width is expected to be 72, compared to three decimal places.
        GameObject hint = Utility.CreateHint("選兩項", scene.Canvas04, 20);
        Assert.Same(scene.Canvas04.transform, hint.transform.parent);
        Assert.Equal("選兩項", hint.GetComponent<Text>().text);
        Assert.Equal(72, hint.GetComponent<RectTransform>().sizeDelta.x, 3);
    }
}
