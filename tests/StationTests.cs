/*
 * Runs each station's mini game on its own and checks the moment it completes, which shows as Next
 * appearing. Input is taps, drags between named objects, scratch strokes given as coordinates,
 * space presses timed against moving beats, typed and slid answers, and waits for animations,
 * clips and timers. For the timing games the tests step single frames with Player.Frame until a
 * beat is near the line, so the press lands in a known grade. A few tests hide and reshow an
 * object to check that its step starts over.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The mini games of the three stations, each built alone as the first step.
public class StationTests : LessonTest
{
    [Fact]
    public void ActorsFinishAfterTheirAnimations()
    {
        Build(LessonScene.ActorStep);
        // With both actors clicked, Next is expected only after their animations, between 2 and 3
        // seconds later.
        Do("click Actor1", "click Actor2", "wait 2");
        Assert.False(NextShown);
        Do("wait 1");
        Assert.True(NextShown);
    }

    [Fact]
    public void ClickedFogDriftsAndFades()
    {
        Build(LessonScene.FogStep);
        // One fog is not enough. After the second and a one-second wait, Next shows and the first
        // fog's sprite alpha has reached 0.
        Do("click Fog1");
        Assert.False(NextShown);
        Do("click Fog2", "wait 1");
        Assert.True(NextShown);
        Assert.Equal(0, Find("Fog1").GetComponentInChildren<SpriteRenderer>().color.a);
    }

    [Fact]
    public void EachCardIsDrawnOnce()
    {
        Build(LessonScene.CardStep);
        // A second click on Card1 does not count again. Card1's first child is off while Card2's
        // is still on, and Next needs Card2 as well.
        Do("click Card1", "click Card1", "wait 1");
        Assert.False(NextShown);
        Assert.False(Find("Card1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Find("Card2").transform.GetChild(0).gameObject.activeSelf);
        Do("click Card2");
        Assert.True(NextShown);
    }

    [Fact]
    public void ScratchingPastEightyFivePercentFinishesTheCard()
    {
        Build(LessonScene.EraseStep);
        // Each drag is a horizontal stroke from x -190 to 190 at one height; three rows are not
        // past 85 percent of the card, and the fourth row is.
        Do("drag -190 150 190 150", "drag -190 50 190 50", "drag -190 -50 190 -50");
        Assert.False(NextShown);
        Do("drag -190 -150 190 -150");
        Assert.True(NextShown);
    }

    [Fact]
    public void LabelsSnapIntoTheirSlots()
    {
        Build(LessonScene.DragStep);
        // Dropping Label1 on Slot1 gives the label the slot's anchoredPosition and the text
        // 拒絕第一支菸; Next needs both labels placed.
        Do("drag Label1 Slot1");
        Assert.Equal(Find<RectTransform>("Slot1").anchoredPosition, Find<RectTransform>("Label1").anchoredPosition);
        Assert.Equal("拒絕第一支菸", Find("Label1").GetComponentInChildren<Text>().text);
        Assert.False(NextShown);
        Do("drag Label2 Slot2");
        Assert.True(NextShown);
    }

    [Fact]
    public void ItemsDroppedInTheTrashAreGone()
    {
        Build(LessonScene.TrashStep);
        // A dropped item is destroyed, so Find returns null; both items must go.
        Do("drag Cigarette Trash");
        Assert.Null(Find("Cigarette"));
        Assert.False(NextShown);
        Do("drag Lighter Trash");
        Assert.True(NextShown);
    }

    [Fact]
    public void EachPieceFitsOnlyItsOwnHole()
    {
        Build(LessonScene.PuzzleStep);
        // Piece1 on Hole2 is refused, and Hole2's HaveObj stays false. Each check follows a
        // 0.1-second wait.
        Do("drag Piece1 Hole2", "wait 0.1");
        Assert.False(Find<PuzzleOver>("Hole2").HaveObj);
        Do("drag Piece1 Hole1", "drag Piece2 Hole2", "wait 0.1");
        Assert.True(NextShown);
    }

    [Fact]
    public void TargetsAppearOneAfterAnother()
    {
        Build(LessonScene.ShootStep);
        // No target exists at start. Targets appear one per second and are clicked as they show;
        // the third hit shows Next and leaves a HitFX clone, and Target3 is gone three seconds
        // later.
        Assert.Null(Find("Target1"));
        Do("wait 1", "click Target1", "wait 1", "click Target2");
        Assert.False(NextShown);
        Do("wait 1", "click Target3");
        Assert.True(NextShown);
        Assert.NotNull(Find("HitFX(Clone)"));
        Do("wait 3");
        Assert.Null(Find("Target3"));
    }

    [Fact]
    public void TheWeaponHitsTheMobItSwingsAt()
    {
        Build(LessonScene.AttackStep);
        // Clicking Mob1 marks only Mob1 finished. Next follows once Mob2 is also hit, a second
        // later.
        Do("click Mob1");
        Assert.True(Find<AttackMob>("Mob1").CheckFinished);
        Assert.False(Find<AttackMob>("Mob2").CheckFinished);
        Do("wait 1", "click Mob2", "wait 0.1");
        Assert.True(NextShown);
    }

    [Fact]
    public void TaikoGradesAHitOnTheLineAndEndsAfterTheLastBeat()
    {
        Build(LessonScene.TaikoStep);
        // The first beat exists by 4.1 seconds. Frames are stepped until its x is at most 10,
        // close enough to the line for Perfect, which also puts the Drummer animator in its
        // Perfect state.
        Do("wait 4.1");
        Transform beat = Find("TaikoBeat(Clone)").transform;
        while (beat.localPosition.x > 10) Player.Frame();
        Do("key space");
        Assert.Equal("1", Text("Perfect"));
        Assert.True(Find<Animator>("Drummer").GetCurrentAnimatorStateInfo(0).IsName("Perfect"));
        Assert.False(NextShown);
        // The other beats pass unhit within 4 seconds, making Bad 3, and then Next shows.
        Do("wait 4");
        Assert.Equal("3", Text("Bad"));
        Assert.True(NextShown);
    }

    [Fact]
    public void TempoGradesThePressAndEndsAfterTheLastBeat()
    {
        Build(LessonScene.TempoStep);
        // A press with Beat1 at x 30 or less hides the beat and puts the Dancer in Good. Compare
        // Taiko, where x 10 or less is Perfect.
        Transform beat = Find("Beat1").transform;
        while (beat.localPosition.x > 30) Player.Frame();
        Do("key space");
        Assert.False(beat.gameObject.activeSelf);
        Assert.True(Find<Animator>("Dancer").GetCurrentAnimatorStateInfo(0).IsName("Good"));
        Do("wait 1");
        Assert.True(NextShown);
    }

    [Fact]
    public void BothAnswersWrittenFinishTheInputStep()
    {
        Build(LessonScene.InputStep);
        // Either answer alone leaves Next hidden.
        Do("type Reason1 為了健康");
        Assert.False(NextShown);
        Do("type Reason2 省錢");
        Assert.True(NextShown);
    }

    [Fact]
    public void BothSlidersSetFinishTheSliderStep()
    {
        Build(LessonScene.SliderStep);
        Do("slide Slider1 8");
        Assert.False(NextShown);
        // Slider2 at 2.7 shows "2", so its label drops the fraction; with both sliders set, Next
        // shows after a short wait.
        Do("slide Slider2 2.7", "wait 0.1");
        Assert.True(NextShown);
        Assert.Equal("2", Find("Slider2").GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void FourTeammatesPullTheRopeToTheEnd()
    {
        Build(LessonScene.TugStep);
        // Each typed word goes to a teammate's label, as Pull2 to Mate2.
        Do("type Pull1 喝水", "type Pull2 運動", "type Pull3 嚼口香糖", "type Pull4 找朋友聊天");
        Assert.Equal("運動", Text("Mate2"));
        // The pull ends between 9 and 10.5 seconds, with Next and a GameClear clone.
        Do("wait 9");
        Assert.False(NextShown);
        Do("wait 1.5");
        Assert.True(NextShown);
        Assert.NotNull(Find("GameClear(Clone)"));
        // After Pull4 is cleared and 2.5 seconds pass, the clone is gone.
        Do("type Pull4", "wait 2.5");
        Assert.Null(Find("GameClear(Clone)"));
    }

    [Fact]
    public void ApplauseEndsAfterItsClip()
    {
        Build(LessonScene.ApplaudStep);
        // The clip ends between 2.5 and 3.5 seconds.
        Do("wait 2.5");
        Assert.False(NextShown);
        Do("wait 1");
        Assert.True(NextShown);
    }

    [Fact]
    public void HiddenApplauseStartsOverWhenShownAgain()
    {
        Build(LessonScene.ApplaudStep);
        Do("wait 1");
        GameObject applaud = Find("Applaud");
        // Hiding and reshowing Applaud after one second restarts it, so Next still needs more than
        // 2.5 seconds from the reshow.
        applaud.SetActive(false);
        applaud.SetActive(true);
        Do("wait 2.5");
        Assert.False(NextShown);
        Do("wait 1");
        Assert.True(NextShown);
    }

    [Fact]
    public void ATimedStepShowsNextAfterItsWait()
    {
        Build(LessonScene.Intro);
        // Intro's wait ends between 1.4 and 1.6 seconds.
        Do("wait 1.4");
        Assert.False(NextShown);
        Do("wait 0.2");
        Assert.True(NextShown);
        GameObject intro = Find("Intro");
        // Hiding Intro and Next, then showing Intro again, runs the wait anew, and Next shows
        // again 1.6 seconds later.
        intro.SetActive(false);
        Lesson01Data.NextStepButton.SetActive(false);
        intro.SetActive(true);
        Do("wait 1.6");
        Assert.True(NextShown);
    }

    [Fact]
    public void HybridModulesOpenOneAfterAnother()
    {
        Build(LessonScene.HybridStep);
        // Each module appears only when the one before is done: HybridInput after the slider is
        // set, HybridLabel after typing. Dropping the label in its slot and waiting 3.5 seconds
        // finishes the step.
        Assert.Null(Find("HybridInput"));
        Do("slide HybridSlider 5", "wait 0.1");
        Assert.Null(Find("HybridLabel"));
        Do("type HybridInput 我做得到", "wait 0.1", "drag HybridLabel HybridSlot", "wait 3.5");
        Assert.True(NextShown);
    }
}
