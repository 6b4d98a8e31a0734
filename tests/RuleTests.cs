/*
 * Checks the limits each step keeps and how it behaves on wrong, empty or missing input, again by
 * building single steps and driving them with Player commands. It covers answer groups, text
 * options, quiz answers, score ranges, the sign-in buttons, the teacher's password, answers and
 * sliders, Taiko timing, the screenshot camera and the spreadsheet export. Most tests first show
 * that the bad input leaves Next hidden, and some then supply the good input to show what makes it
 * appear.
 */
using System.IO;
using NPOI.XSSF.UserModel;
using UnityEngine.UI;
using Xunit;

// The rules and error paths that the jobs rest on.
public class RuleTests : LessonTest
{
    [Fact]
    public void AFullGroupLocksItsOtherOptions()
    {
        Build(LessonScene.Questionnaire);
        // With two companions already ticked, a third click is expected to leave With3 off and
        // disabled; unticking With2 enables it again.
        Do("click With1", "click With2", "click With3");
        Assert.False(Find<Toggle>("With3").isOn);
        Assert.False(Find<Toggle>("With3").enabled);
        Do("click With2");
        Assert.True(Find<Toggle>("With3").enabled);
    }

    [Fact]
    public void ATextOptionCountsOnlyWithItsText()
    {
        Build(LessonScene.Questionnaire, LessonScene.SmokingPoint, LessonScene.QuitPlan);
        // Place4 has its own text box. Ticked with the box empty, it does not count as a second
        // place.
        Do("click With1", "click With2", "click Place1", "click Place4");
        Assert.False(NextShown);
        // Untick, type 公園, tick again: now it counts, and the saved place is the typed text, not a
        // label.
        Do("click Place4", "type Place4Text 公園", "click Place4");
        Assert.True(NextShown);
        Do("click NextStepButton");
        Assert.Equal(new[] { "家裡", "公園" }, UserGameData.UserSaveData.SmokingPlace);
    }

    [Fact]
    public void AWrongQuizAnswerKeepsNextHidden()
    {
        Build(LessonScene.Station1Quiz);
        // Answer 1 is wrong, so Next stays hidden; it shows after a second click on answer 1 and
        // then a click on answer 2.
        Do("click S1Answer1");
        Assert.False(NextShown);
        Do("click S1Answer1", "click S1Answer2");
        Assert.True(NextShown);
    }

    [Fact]
    public void AScoreLandsInTheCommentOfItsRange()
    {
        Build(LessonScene.SmokingPoint, LessonScene.Feedback);
        StepSubTypeFeedback feedback = Find<StepSubTypeFeedback>("SmokingPoint");
        // WakeUp2 with PerDay2 gets the lowest comment.
        Do("click WakeUp2", "click PerDay2");
        Assert.Equal("菸癮程度低，現在戒菸最容易成功", feedback.NowFeedback);
        // Each old answer is clicked off before the new one is clicked on. WakeUp3 with PerDay3
        // totals 6 and gets the heaviest comment shown here.
        Do("click WakeUp2", "click WakeUp3", "click PerDay2", "click PerDay3");
        Assert.Equal(6, feedback.NowPoint);
        Assert.Equal("重度菸癮，請盡快尋求醫師協助戒菸", feedback.NowFeedback);
    }

    [Fact]
    public void AnEmptyNameKeepsCreateAndLoadOff()
    {
        Build(LessonScene.UserData);
        // "type UserName" with no text leaves the name empty, so both buttons stay off. With a
        // name, only Create turns on, because this test's fresh folder holds no saved file.
        Do("type UserName", "type UserNumber 5");
        Assert.False(Find<Button>("Create").interactable);
        Assert.False(Find<Button>("Load").interactable);
        Do("type UserName 小美");
        Assert.True(Find<Button>("Create").interactable);
        Assert.False(Find<Button>("Load").interactable);
    }

    [Fact]
    public void AWrongOrEmptyPasswordKeepsThePunchCardAway()
    {
        Build(LessonScene.PunchStep);
        // A wrong password shows 密碼錯誤 and an empty one shows the prompt again. In both cases
        // TeacherPunch stays off screen at 1000 and Next stays hidden.
        Do("type Password 0000");
        Assert.Equal("密碼錯誤", Text("PasswordHint"));
        Assert.Equal(1000, X("TeacherPunch"));
        Assert.False(NextShown);
        Do("type Password");
        Assert.Equal("請教師輸入密碼繼續進行", Text("PasswordHint"));
        Assert.Equal(1000, X("TeacherPunch"));
        Assert.False(NextShown);
    }

    [Fact]
    public void AnEmptyAnswerOrASliderUnderOneKeepsTheStepOpen()
    {
        Build(LessonScene.InputStep);
        // Clearing Reason2 after typing it undoes that answer.
        Do("type Reason1 健康", "type Reason2 省錢", "type Reason2");
        Assert.False(NextShown);
        Build(LessonScene.SliderStep);
        // A value under one on Slider2 does not count as set.
        Do("slide Slider1 5", "slide Slider2 0.9");
        Assert.False(NextShown);
    }

    [Fact]
    public void ATaikoPressTooFarKeepsTheBeatAndAMissCountsAsBad()
    {
        Build(LessonScene.TaikoStep);
        // At 4.1 seconds a beat exists but is far from the line, so a press neither removes it nor
        // counts as Bad. Left unhit, it is counted Bad by 5.6 seconds, and Perfect stays 0.
        Do("wait 4.1", "key space");
        Assert.NotNull(Find("TaikoBeat(Clone)"));
        Assert.Equal("0", Text("Bad"));
        Do("wait 1.5");
        Assert.Equal("1", Text("Bad"));
        Assert.Equal("0", Text("Perfect"));
    }

    [Fact]
    public void ATaikoWithFewerBeatsThanAudiencesStillEnds()
    {
        // The extra builder runs after the Taiko step is built and cuts TempoInterval to one
        // entry. The step must still end by 5 seconds, with that one beat a Bad.
        Build(LessonScene.TaikoStep, s => Find<TaikoManager>("Taiko").TempoInterval = new TaikoManager.tempoInterval[1]);
        Do("wait 5");
        Assert.Equal("1", Text("Bad"));
        Assert.True(NextShown);
    }

    [Fact]
    public void WithNoShotCameraFinishShootsThroughTheMainCamera()
    {
        Build(LessonScene.FinishStep);
        // With ScreenShotCamera null, Finish must still reach Exit without a script error; Dispose
        // checks Player.Errors.
        Find<FinishButton>("Finish").ScreenShotCamera = null;
        Do("click Finish");
        Assert.NotNull(Find("Exit"));
    }

    [Fact]
    public void TheSpreadsheetAppendsThenClosesAFullWorkbookAndStartsTheNext()
    {
        Build(LessonScene.FinishStep);
        // MaxRow 2 fills the first workbook after a few Exit clicks. It is expected renamed to
        // _FULL with LastRowNum 3 (four rows), and Lesson01_1.xlsx started with LastRowNum 1 (two
        // rows).
        ExportToExcel.instance.MaxRow = 2;
        Do("click Finish", "click Exit", "click Exit", "click Exit", "click Exit");
        string folder = Path.Combine(DataPath, "UserData");
        using (var full = new XSSFWorkbook(Path.Combine(folder, "Lesson01_0_FULL.xlsx")))
            Assert.Equal(3, full.GetSheetAt(0).LastRowNum);
        using (var next = new XSSFWorkbook(Path.Combine(folder, "Lesson01_1.xlsx")))
            Assert.Equal(1, next.GetSheetAt(0).LastRowNum);
    }
}
