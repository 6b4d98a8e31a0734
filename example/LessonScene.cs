// The start of the lesson. In Unity the engine loads the lesson's scene; scenes are not written here, so
// this program does the engine's part: it builds the scene's objects in code, gives them the components
// of src/ with the values an inspector would hold, wires the UI events as the scene does, and hands over
// to the player of the engine stand-in, which reads typed commands. No art: images are plain objects,
// sounds are silent placeholders, animations are the stand-in Animator.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LessonScene
{
    /// <summary>
    /// Build runs these in this order, and the order matters: Step leaves only the first step
    /// active, Feedback reads what SmokingPoint stored, and the three quizzes fill the station
    /// points in the order they run.
    /// </summary>
    public static readonly Action<LessonScene>[] AllSteps =
    {
        Intro, UserData, Questionnaire, SmokingPoint, Feedback, Website, QuitPlan,
        ActorStep, FogStep, CardStep, EraseStep, Station1Quiz,
        DragStep, TrashStep, PuzzleStep, ShootStep, AttackStep, Station2Quiz,
        TaikoStep, TempoStep, InputStep, SliderStep, TugStep, ApplaudStep, HybridStep, Station3Quiz,
        PunchStep, FinishStep,
    };

    /// <summary>
    /// Set by BuildFixed before any step runs. Step parents every panel under Steps and every voice
    /// under Voices. Canvas04 and Canvas07 are handed to the login and punch steps, and Prefabs
    /// holds template objects.
    /// </summary>
    public GameObject Steps, Voices, Canvas04, Canvas07, Prefabs;
    public StepRunner Runner;
    public UserGameData Data;
    public LogManager Log;
    /// <summary>
    /// Set only by SmokingPoint and read by Feedback; it stays null when a step list leaves
    /// SmokingPoint out.
    /// </summary>
    private StepSubTypeFeedback feedback;
    /// <summary>
    /// Quiz appends one checkbox group per quiz call; Build copies the list to the runner once
    /// every step has run.
    /// </summary>
    private readonly List<GameObject> stationPoints = new List<GameObject>();

    public static void Main()
    {
        // The whole lesson is built and started before the console loop begins reading commands.
        Build(AllSteps);
        Console.WriteLine("戒菸課程 - commands: look, click NAME, type NAME TEXT, slide NAME VALUE, drag NAME TARGET, key space, wait SECONDS, quit");
        Player.Run(Console.In);
    }

    // The fixed objects and the given steps, in order; then the scene wakes and its first frame passes.
    public static LessonScene Build(params Action<LessonScene>[] steps)
    {
        Player.Reset();
        var scene = new LessonScene();
        // The fixed objects must exist first: Step needs Steps, Voices and
        // Runner.StationStartStep, PunchStep needs Canvas07, and FinishStep needs Log.
        scene.BuildFixed();
        foreach (Action<LessonScene> step in steps) step(scene);
        // This copy is taken after the steps, because Quiz adds to the list while it runs. With
        // AllSteps it holds Station1Point, Station2Point and Station3Point, in that order.
        scene.Runner.StationPoint = scene.stationPoints.ToArray();
        Player.Begin();
        return scene;
    }

    private void BuildFixed()
    {
        // The tag is what Camera.main searches for when it walks the object tree.
        Obj("Main Camera", null).AddComponent<Camera>().tag = "MainCamera";
        Label("Loading", null, "載入中…", 0, 0).gameObject.AddComponent<Loading>();

        GameObject manager = Obj("GameManager", null);
        manager.AddComponent<Lesson01Data>();
        // Log is kept so that FinishStep can save the log from the exit button.
        Log = manager.AddComponent<LogManager>();
        ExportToExcel export = manager.AddComponent<ExportToExcel>();
        export.FileName = "Lesson01";
        export.MaxRow = 100;

        GameObject runner = Obj("StepRunner", null);
        Runner = runner.AddComponent<StepRunner>();
        Data = runner.AddComponent<UserGameData>();
        CanvasUIControler canvases = runner.AddComponent<CanvasUIControler>();
        // There are four slots, one for each stationStart index from 0 to 3 that the steps pass to
        // Step. An index of 4 or more would throw.
        Runner.StationStartStep = new GameObject[4];

        canvases.Canvas01 = Obj("Canvas01", null);
        Steps = Obj("Steps", canvases.Canvas01);
        // Runner gets the transforms of the Steps and Voices holders, not the canvases themselves.
        Runner.Cavens01 = Steps.transform;
        canvases.Canvas02 = Obj("Canvas02", null);
        Voices = Obj("Voices", canvases.Canvas02);
        Runner.Cavens02 = Voices.transform;

        canvases.Canvas03 = Obj("Canvas03", null);
        Runner.Cavens03 = canvases.Canvas03.transform;
        // Runner.NextStep is added first, so it runs before the listener below that hides the
        // button.
        Button next = ButtonObj("NextStepButton", canvases.Canvas03, "下一步", 800, -450, Runner.NextStep);
        // The lambda uses next only when a click happens, and by then next has been assigned.
        next.onClick.AddListener(() => next.gameObject.SetActive(false));
        next.tag = "NextStepButton";
        // A silent placeholder clip, made by Sound.
        next.gameObject.AddComponent<NextStepButton>().ButtonEnable = Sound("ButtonEnable");

        // 登入表單
        canvases.Canvas04 = Canvas04 = Obj("Canvas04", null);
        // Each field's onEndEdit goes straight to the matching UserGameData handler.
        Field("UserName", Canvas04, -200, 200, Data.UserNameInput);
        Field("UserNumber", Canvas04, -200, 100, Data.UserNumberInput);
        // New users go on with Runner.NextStep, while Load calls Data.GameLoad instead.
        Data.CreatButton = ButtonObj("Create", Canvas04, "新建", -300, 0, Runner.NextStep).gameObject;
        Data.LoadButton = ButtonObj("Load", Canvas04, "讀取", 0, 0, Data.GameLoad).gameObject;
        // It starts empty; Data keeps the reference.
        Data.HintText = Label("Hint", Canvas04, "", -200, -100);

        // 作答摘要
        canvases.Canvas05 = Obj("Canvas05", null);
        GameObject display = Obj("DataDisplay", canvases.Canvas05);
        Data.DataDiaPlayGroup = display.transform;
        // Six fixed names come first, then Station1–6, Helpful1–6, Done1–6 and Try1–4, which makes
        // 28 labels in this exact order.
        var names = new List<string> { "Name", "Place", "With", "Point", "QuitSmoking", "Trape" };
        for (int i = 1; i <= 6; i++) names.Add("Station" + i);
        for (int i = 1; i <= 6; i++) names.Add("Helpful" + i);
        for (int i = 1; i <= 6; i++) names.Add("Done" + i);
        for (int i = 1; i <= 4; i++) names.Add("Try" + i);
        // The labels form a column 37 apart. Index 0 sits at y 510 and the last, index 27, at 510
        // − 999 = −489.
        for (int i = 0; i < names.Count; i++) Label(names[i], display, "", 750, 510 - 37 * i);

        // Canvas06 gets no children. It is only registered on the canvas controller.
        canvases.Canvas06 = Obj("Canvas06", null);

        // 集點卡
        canvases.Canvas07 = Canvas07 = Obj("Canvas07", null);
        TeacherPassworld teacher = Canvas07.AddComponent<TeacherPassworld>();
        // The password field's end-edit goes to PassWorldInput. The teacher keeps the field's
        // object, not the InputField.
        teacher.PassworldInputField = Field("Password", Canvas07, 0, 420, teacher.PassWorldInput).gameObject;
        teacher.HintText = Label("PasswordHint", Canvas07, "", 0, 360);
        // Closing hides the teacher punch view by passing false to ShowTeacherPunch.
        teacher.CloseButton = ButtonObj("Close", Canvas07, "關閉", 600, 420, () => teacher.ShowTeacherPunch(false)).gameObject;
        // The three groups stand side by side at x −550, 0 and 550. The base and teacher groups
        // hold six toggles each, and the must group holds four.
        teacher.BassPunch = PunchGroup("BasePunch", "Base", -550, "第一站", "第二站", "第三站", "第四站", "第五站", "第六站");
        // TeacherPunch and MustPunch are shared by the password component and the step runner.
        teacher.TeacherPunch = Runner.TeacherPunch = PunchGroup("TeacherPunch", "Teacher", 0,
            "自選課程1", "自選課程2", "自選課程3", "自選課程4", "自選課程5", "自選課程6");
        teacher.MustPunch = Runner.MustPunch = PunchGroup("MustPunch", "Must", 550, "喝水", "深呼吸", "運動", "找人聊聊");

        // The prefab holder sits at (5000, 5000), far from every other object, which stays within
        // about ±800 by ±510.
        Prefabs = Obj("Prefabs", null, 5000, 5000);
    }

    // ---------- helpers, one per kind of object ----------

    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float width = 0, float height = 0)
    {
        var g = new GameObject(name);
        // A null parent leaves the object at the root. The test uses Unity's bool conversion,
        // which is false for null.
        if (parent) g.transform.SetParent(parent.transform);
        RectTransform rect = g.GetComponent<RectTransform>();
        // The position and size are set after parenting, so the anchored position is relative to
        // the parent. Width and height default to 0.
        rect.anchoredPosition3D = new Vector3(x, y, 0);
        rect.sizeDelta = new Vector2(width, height);
        return g;
    }

    public static Text Label(string name, GameObject parent, string text, float x = 0, float y = 0)
    {
        Text label = Obj(name, parent, x, y, 300, 40).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Toggle ToggleObj(string name, GameObject parent, string caption, float x, float y)
    {
        GameObject g = Obj(name, parent, x, y, 300, 50);
        // The caption is a child label named "Label", placed at the toggle's own origin.
        Label("Label", g, caption);
        return g.AddComponent<Toggle>();
    }

    public static InputField Field(string name, GameObject parent, float x, float y, UnityAction<string> onEndEdit = null)
    {
        InputField field = Obj(name, parent, x, y, 300, 50).AddComponent<InputField>();
        // Only a given handler is attached. Callers that add their own listener later pass none.
        if (onEndEdit != null) field.onEndEdit.AddListener(onEndEdit);
        return field;
    }

    /// <summary>
    /// onClick may be empty, as for the Link and Exit buttons. Listeners fire in the order they are
    /// given.
    /// </summary>
    public static Button ButtonObj(string name, GameObject parent, string caption, float x, float y, params UnityAction[] onClick)
    {
        GameObject g = Obj(name, parent, x, y, 200, 60);
        // The caption's Text and the Button share one object, so no child label is made.
        g.AddComponent<Text>().text = caption;
        Button button = g.AddComponent<Button>();
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        return button;
    }

    public static AudioClip Sound(string name, float seconds = 0.2f) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);

    /// <summary>
    /// Templates go under the far-off Prefabs holder. They are 100 by 100 unless given another
    /// size.
    /// </summary>
    private GameObject Prefab(string name, float width = 100, float height = 100) => Obj(name, Prefabs, 0, 0, width, height);

    // A step: its panel under Steps and its voice under Voices; only the first of each is active.
    public GameObject Step(string name, int stationStart = -1)
    {
        GameObject step = Obj(name, Steps);
        GameObject voice = Obj(name + "Voice", Voices);
        // The count already includes the new panel, so only the first step, with a count of 1,
        // stays active. Its voice follows the same rule.
        if (Steps.transform.childCount > 1)
        {
            step.SetActive(false);
            voice.SetActive(false);
        }
        // The default −1 skips this. A station's start is recorded as the step's voice object, not
        // its panel.
        if (stationStart >= 0) Runner.StationStartStep[stationStart] = voice;
        return step;
    }

    /// <summary>
    /// The message shown for an option is its name. Points default to 0.
    /// </summary>
    public static ToggleManager.checkBoxSet Option(string name, int points = 0, bool canInputText = false) =>
        new ToggleManager.checkBoxSet { CheckBoxName = name, CheckBoxPoint = points, CheckBoxmMessage = name, CanInputText = canInputText };

    // A checkbox group: the question beside it, one Toggle + CheckBok option per entry, a text option
    // with its InputField after the label.
    public static GameObject Group(GameObject step, string name, string optionName, string question, float x, float y, int max,
        params ToggleManager.checkBoxSet[] options)
    {
        // The question label sits 60 above the group's origin.
        Label(name + "Question", step, question, x, y + 60);
        GameObject group = Obj(name, step, x, y);
        ToggleManager manager = group.AddComponent<ToggleManager>();
        manager.MaxCheckCount = max;
        manager.CheckBoxSet = options;
        for (int i = 0; i < options.Length; i++)
        {
            // Toggles are named prefix1, prefix2, … and placed downward from −60 in steps of 60.
            // For example, Questionnaire makes Place1–Place4 at −60 to −240. Their captions are
            // empty, and the option texts live only in CheckBoxSet.
            Toggle toggle = ToggleObj(optionName + (i + 1), group, "", 0, -60 * (i + 1));
            CheckBok box = toggle.gameObject.AddComponent<CheckBok>();
            toggle.onValueChanged.AddListener(box.OnValueChange);
            // A text option gets a field named like "Place4Text", 320 to the right, as a child of
            // its toggle.
            if (options[i].CanInputText) Field(optionName + (i + 1) + "Text", toggle.gameObject, 320, 0);
        }
        return group;
    }

    private GameObject Quiz(string stepName, string name, string prefix, string question, params string[] options)
    {
        GameObject step = Step(stepName);
        step.AddComponent<StepTypeCheckBox>();
        // Each quiz has exactly three options and allows one check. Only the second option carries
        // points, 10.
        GameObject group = Group(step, name, prefix, question, 0, 200, 1, Option(options[0]), Option(options[1], 10), Option(options[2]));
        ToggleManager manager = group.GetComponent<ToggleManager>();
        manager.UseRightAnser = true;
        // The right-answer index 1 and the 10 points both fall on options[1], the middle string
        // each quiz passes.
        manager.RightAnsers = new[] { 1 };
        // The group is added, not the step, so Build hands the runner the quizzes' checkbox
        // groups.
        stationPoints.Add(group);
        return step;
    }

    private GameObject PunchGroup(string name, string toggleName, float x, params string[] captions)
    {
        GameObject group = Obj(name, Canvas07, x, 200);
        // Toggles run down from the group's origin, 70 apart; a six-toggle group ends at −350.
        for (int i = 0; i < captions.Length; i++) ToggleObj(toggleName + (i + 1), group, captions[i], 0, -70 * i);
        // The setter is added after the toggles, so they already exist when it is attached.
        group.AddComponent<PunchToggleSetter>();
        return group;
    }

    public static GameObject DragLabel(string name, GameObject parent, float x, float y, string text)
    {
        GameObject label = Obj(name, parent, x, y, 240, 100);
        label.AddComponent<Collider>();
        label.AddComponent<DrageGobj>();
        Label("Text", label, text);
        return label;
    }

    public static GameObject DragSlot(string name, GameObject parent, float x, float y)
    {
        GameObject slot = Obj(name, parent, x, y, 240, 100);
        // Slots share the "Drag" tag with the puzzle holes.
        slot.tag = "Drag";
        slot.AddComponent<Collider>();
        slot.AddComponent<DragOver>();
        return slot;
    }

    public static void SliderBarObj(string name, GameObject parent, float x, float y)
    {
        GameObject bar = Obj(name, parent, x, y, 600, 40);
        Slider slider = bar.AddComponent<Slider>();
        // The SliderBar component is added inside this call, and its handler receives every value
        // change.
        slider.onValueChanged.AddListener(bar.AddComponent<SliderBar>().SetSliderBarValue);
        // The slider is 600 wide, so the value label at x 350 sits 50 past its right edge, 300
        // from the centre.
        Label("Value", bar, "", 350, 0);
    }

    public static void InputTextObj(string name, GameObject parent, float x, float y)
    {
        InputField field = Field(name, parent, x, y);
        // The InputText component is made here, and its InputEnd handles the field's end-edit.
        field.onEndEdit.AddListener(field.gameObject.AddComponent<InputText>().InputEnd);
    }

    public static void ApplaudObj(string name, GameObject parent, float x, float y)
    {
        GameObject applaud = Obj(name, parent, x, y, 300, 300);
        applaud.AddComponent<Animator>();
        // The applause placeholder lasts 2 seconds, or 88200 samples.
        applaud.AddComponent<Applaud>().ApplaudAudioClip = Sound("Applause", 2);
    }

    // ---------- the steps ----------

    public static void Intro(LessonScene s)
    {
        GameObject step = s.Step("Intro");
        // Intro is first in AllSteps, which makes it the step left active at start.
        step.AddComponent<StepTypeTime>();
        Label("Title", step, "戒菸小學堂：認識菸害，擬定你的戒菸計畫", 0, 300);
    }

    public static void UserData(LessonScene s)
    {
        GameObject step = s.Step("UserData");
        // The login step gets the Canvas04 form built in BuildFixed.
        step.AddComponent<StepTypeUserData>().Canvas04 = s.Canvas04;
        Label("Title", step, "請輸入姓名與學號：第一次上課按「新建」，已有資料按「讀取」", 0, 400);
    }

    public static void Questionnaire(LessonScene s)
    {
        GameObject step = s.Step("Questionnaire");
        step.AddComponent<StepTypeCheckBox>();
        // The runner keeps both answer groups. Each allows two checks, and the fourth place option
        // takes free text.
        s.Runner.SmokingPlaceGobj = Group(step, "SmokingPlace", "Place", "你最常在哪裡想抽菸？(選兩項)", -450, 300, 2,
            Option("家裡"), Option("學校附近"), Option("網咖"), Option("其他：", canInputText: true));
        s.Runner.SmokingWithGobj = Group(step, "SmokingWith", "With", "你通常和誰一起抽菸？(選兩項)", 300, 300, 2,
            Option("同學"), Option("家人"), Option("自己一個人"));
    }

    public static void SmokingPoint(LessonScene s)
    {
        GameObject step = s.Step("SmokingPoint");
        step.AddComponent<StepTypeCheckBox>();
        // Stored so that Feedback, which runs later, can give it the score and comment labels.
        s.feedback = step.AddComponent<StepSubTypeFeedback>();
        // The bands cover 0–6, where 6 is the most the two groups below can give: 3 from each.
        s.feedback.FeedbackData = new[]
        {
            new StepSubTypeFeedback.feedbackData { MinPoint = 0, MaxPoint = 2, FeedbackString = "菸癮程度低，現在戒菸最容易成功" },
            new StepSubTypeFeedback.feedbackData { MinPoint = 3, MaxPoint = 4, FeedbackString = "中度菸癮，建議找老師或戒菸專線協助" },
            new StepSubTypeFeedback.feedbackData { MinPoint = 5, MaxPoint = 6, FeedbackString = "重度菸癮，請盡快尋求醫師協助戒菸" },
        };
        Group(step, "WakeUp", "WakeUp", "早上醒來多久會抽第一支菸？", -450, 300, 1, Option("60 分鐘以後", 0), Option("6 到 30 分鐘", 1), Option("5 分鐘以內", 3));
        Group(step, "PerDay", "PerDay", "你一天抽幾支菸？", 300, 300, 1, Option("10 支以下", 0), Option("11 到 20 支", 1), Option("21 支以上", 3));
        // Unlike the other runner fields, this one gets the whole step rather than a group.
        s.Runner.SmokingPointGobj = step;
    }

    public static void Feedback(LessonScene s)
    {
        GameObject step = s.Step("Feedback");
        step.AddComponent<StepTypeTime>();
        Text score = Label("Score", step, "", 0, 200);
        Text comment = Label("Comment", step, "", 0, 100);
        // False when SmokingPoint did not run before this step; the two labels are then left
        // unconnected.
        if (s.feedback)
        {
            s.feedback.PointDisplayer = score;
            s.feedback.FeedbackDisplayer = comment;
        }
    }

    public static void Website(LessonScene s)
    {
        GameObject step = s.Step("Website");
        Label("Title", step, "點選連結，看看有哪些戒菸服務", 0, 300);
        // No click actions are passed. The LinkToWebpageButton component holds the address.
        ButtonObj("Link", step, "戒菸服務網站", 0, 0).gameObject.AddComponent<LinkToWebpageButton>().HyperLinkURL = "https://www.hpa.gov.tw/";
    }

    public static void QuitPlan(LessonScene s)
    {
        GameObject step = s.Step("QuitPlan");
        step.AddComponent<StepTypeCheckBox>();
        // Both groups allow two checks and have no text option.
        s.Runner.QuitSmokingHelperGobj = Group(step, "QuitSmokingHelper", "Helper", "誰能幫你戒菸？(選兩項)", -450, 300, 2,
            Option("家人"), Option("老師"), Option("戒菸專線"));
        s.Runner.SmokingTrapeGobj = Group(step, "SmokingTrape", "Trap", "什麼時候最容易想抽菸？(選兩項)", 300, 300, 2,
            Option("壓力大的時候"), Option("朋友遞菸"), Option("吃完飯"));
    }

    public static void ActorStep(LessonScene s)
    {
        // Station index 0: the first station starts with this step's voice.
        GameObject step = s.Step("ActorStep", 0);
        step.AddComponent<StepTypeAnimaActor>();
        Label("Title", step, "第一站：點一點角色，看看他們的故事", 0, 400);
        GameObject actors = Obj("Actors", step);
        actors.AddComponent<AnimaActorManager>();
        for (int i = 1; i <= 2; i++)
        {
            // Two actors, mirrored at x −400 and 400.
            GameObject actor = Obj("Actor" + i, actors, i == 1 ? -400 : 400, 0, 200, 300);
            actor.AddComponent<Animator>();
            actor.AddComponent<AnimaActor>();
        }
    }

    public static void FogStep(LessonScene s)
    {
        GameObject step = s.Step("FogStep");
        step.AddComponent<StepTypeFog>();
        Label("Title", step, "點擊煙霧，把二手菸趕走", 0, 400);
        GameObject fogs = Obj("Fogs", step);
        fogs.AddComponent<FogManager>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject fog = Obj("Fog" + i, fogs, i == 1 ? -400 : 400, 0, 300, 300);
            // The 2D collider marks each fog for the mouse checks. The Smoke child carries the
            // sprite renderer.
            fog.AddComponent<BoxCollider2D>();
            fog.AddComponent<Fog>().speed = 2;
            Obj("Smoke", fog).AddComponent<SpriteRenderer>();
        }
    }

    public static void CardStep(LessonScene s)
    {
        GameObject step = s.Step("CardStep");
        step.AddComponent<StepTypeDrawCard>();
        Label("Title", step, "抽一張卡，看看菸的真相", 0, 400);
        GameObject cards = Obj("Cards", step);
        cards.AddComponent<DrawCardManager>();
        for (int i = 1; i <= 2; i++)
        {
            GameObject card = Obj("Card" + i, cards, i == 1 ? -400 : 400, 0, 250, 350);
            Obj("Back", card, 0, 0, 250, 350);
            card.AddComponent<Animator>().SetClipEndEvent("DrawCard", "DisableCardBack");
            card.AddComponent<DrawCard>();
        }
    }

    public static void EraseStep(LessonScene s)
    {
        GameObject step = s.Step("EraseStep");
        step.AddComponent<StepTypeErase>();
        Label("Title", step, "刮開卡片，看看肺部的變化", 0, 400);
        GameObject scratch = Obj("Scratch", step);
        scratch.AddComponent<EraseManager>();
        GameObject card = Obj("ScratchCard", scratch, 0, 0, 400, 400);
        // The progress tracker sits on the 400 by 400 Surface child. It splits the surface into 4
        // by 4 cells of 100 each, so each cleared cell adds 1/16, or 0.0625.
        Obj("Surface", card, 0, 0, 400, 400).AddComponent<EraseProgress>();
        card.AddComponent<Erase>();
    }

    public static void Station1Quiz(LessonScene s) =>
        s.Quiz("Station1Quiz", "Station1Point", "S1Answer", "第一站測驗：菸品中讓人成癮的物質是？", "焦油", "尼古丁", "一氧化碳");

    public static void DragStep(LessonScene s)
    {
        // Station index 1 starts here.
        GameObject step = s.Step("DragStep", 1);
        step.AddComponent<StepTypeDrag>();
        Label("Title", step, "把卡片拖到右邊的格子裡", 0, 400);
        GameObject labels = Obj("Labels", step);
        // Two entries, one for each label made below. The labels themselves are created with empty
        // text.
        labels.AddComponent<DragGobjManager>().DragGobjSet = new[]
        {
            new DragGobjManager.checkBoxSet { DisplayText = "拒絕第一支菸" },
            new DragGobjManager.checkBoxSet { DisplayText = "遠離吸菸場所" },
        };
        GameObject slots = Obj("Slots", step);
        for (int i = 1; i <= 2; i++)
        {
            // Labels at x −500 and slots at x 500 share the same rows, y 200 and −200.
            DragLabel("Label" + i, labels, -500, i == 1 ? 200 : -200, "");
            DragSlot("Slot" + i, slots, 500, i == 1 ? 200 : -200);
        }
    }

    public static void TrashStep(LessonScene s)
    {
        GameObject step = s.Step("TrashStep");
        step.AddComponent<StepTypeDrag>();
        Label("Title", step, "把菸和打火機丟進垃圾桶", 0, 400);
        DragLabel("Cigarette", step, -500, 200, "香菸");
        DragLabel("Lighter", step, -500, -200, "打火機");
        GameObject trash = Obj("Trash", step, 500, 0, 300, 300);
        trash.AddComponent<Collider>();
        trash.AddComponent<DragTrashcan>();
        Label("Text", trash, "垃圾桶");
    }

    public static void PuzzleStep(LessonScene s)
    {
        GameObject step = s.Step("PuzzleStep");
        step.AddComponent<StepTypePuzzle>();
        Label("Title", step, "把拼圖放到對應的位置", 0, 400);
        GameObject pieces = Obj("Pieces", step);
        GameObject holes = Obj("Holes", step);
        for (int i = 1; i <= 2; i++)
        {
            GameObject piece = Obj("Piece" + i, pieces, -500, i == 1 ? 200 : -200, 200, 200);
            piece.AddComponent<Collider>();
            piece.AddComponent<Puzzle>();
            // Each hole faces its piece on the same row and carries the "Drag" tag.
            GameObject hole = Obj("Hole" + i, holes, 500, i == 1 ? 200 : -200, 200, 200);
            hole.tag = "Drag";
            hole.AddComponent<Collider>();
            hole.AddComponent<PuzzleOver>();
        }
    }

    public static void ShootStep(LessonScene s)
    {
        GameObject step = s.Step("ShootStep");
        step.AddComponent<StepTypeShootTarget>();
        Label("Title", step, "擊倒出現的香菸", 0, 400);
        GameObject targets = Obj("Targets", step);
        targets.AddComponent<ShootTargetManager>();
        for (int i = 1; i <= 3; i++)
        {
            // The x positions are −600 + 600·(i−1), giving −600, 0 and 600.
            GameObject target = Obj("Target" + i, targets, -600 + 600 * (i - 1), 0, 200, 200);
            target.AddComponent<BoxCollider2D>();
            ShootTarget shoot = target.AddComponent<ShootTarget>();
            shoot.AtkSound = Sound("Shoot");
            // Only the third target hides and gets a hit effect.
            if (i == 3)
            {
                shoot.NeedHide = true;
                shoot.HitFX = s.Prefab("HitFX");
            }
        }
    }

    public static void AttackStep(LessonScene s)
    {
        GameObject step = s.Step("AttackStep");
        step.AddComponent<StepTypeAttackMob>();
        Label("Title", step, "揮動武器，打敗菸害怪獸", 0, 400);
        GameObject mobs = Obj("Mobs", step);
        AttackMobManager manager = mobs.AddComponent<AttackMobManager>();
        // The weapon is a template under Prefabs, not a child of the step.
        GameObject weapon = s.Prefab("Weapon");
        weapon.AddComponent<BoxCollider2D>();
        weapon.AddComponent<Animator>();
        manager.Weapon = weapon;
        manager.AttackSound = Sound("Swing");
        for (int i = 1; i <= 2; i++)
        {
            GameObject mob = Obj("Mob" + i, mobs, i == 1 ? -400 : 400, 0, 200, 200);
            mob.AddComponent<Animator>();
            mob.AddComponent<AttackMob>().HitSound = Sound("MobHit");
        }
    }

    public static void Station2Quiz(LessonScene s) =>
        s.Quiz("Station2Quiz", "Station2Point", "S2Answer", "第二站測驗：二手菸會傷害誰？", "只有吸菸的人", "身邊所有的人", "誰都不會");

    public static void TaikoStep(LessonScene s)
    {
        // Station index 2 starts here.
        GameObject step = s.Step("TaikoStep", 2);
        step.AddComponent<StepTypeTaiko>();
        Label("Title", step, "拒菸鼓：節奏到中線時按空白鍵", 0, 400);
        GameObject taikoObj = Obj("Taiko", step);
        // The four judgement counters start at "0" and sit at x −600, −200, 200 and 600.
        Label("Perfect", taikoObj, "0", -600, -300);
        Label("Good", taikoObj, "0", -200, -300);
        Label("Normal", taikoObj, "0", 200, -300);
        Label("Bad", taikoObj, "0", 600, -300);
        TaikoManager taiko = taikoObj.AddComponent<TaikoManager>();
        taiko.TaikoAudioSource = taikoObj.AddComponent<AudioSource>();
        taiko.TaikoTempoGobj = s.Prefab("TaikoBeat", 80, 80);
        // An 8-second silent track.
        taiko.TaikoMusic = Sound("TaikoMusic", 8);
        taiko.StartPos = new Vector2(300, 0);
        taiko.TempoSpeed = 5;
        taiko.TempoStartTime = 0;
        taiko.DrumAudioClip = Sound("Drum");
        taiko.PerfectAudioClip = Sound("Perfect");
        taiko.GoodAudioClip = Sound("Good");
        taiko.NormalAudioClip = Sound("Normal");
        taiko.BadAudioClip = Sound("Bad");
        taiko.PerfectAnimaGobj = s.Prefab("PerfectFX");
        taiko.GoodAnimaGobj = s.Prefab("GoodFX");
        taiko.NormalAnimaGobj = s.Prefab("NormalFX");
        taiko.BadAnimaGobj = s.Prefab("BadFX");
        taiko.ActorAnimaGobj = Obj("Drummer", step, 0, 250, 200, 200);
        taiko.ActorAnimaGobj.AddComponent<Animator>();
        taiko.Audiences = new[] { Obj("Audience1", step, -600, 250, 100, 100), Obj("Audience2", step, 600, 250, 100, 100) };
        taiko.TempoInterval = new TaikoManager.tempoInterval[4];
        // Each of the four interval entries gets a tempotime of 1.
        for (int i = 0; i < 4; i++) taiko.TempoInterval[i].tempotime = 1;
    }

    public static void TempoStep(LessonScene s)
    {
        GameObject step = s.Step("TempoStep");
        step.AddComponent<StepTypeTempo>();
        Label("Title", step, "跟著節奏：節拍到中線時按空白鍵", 0, 400);
        GameObject tempoObj = Obj("Tempo", step, 0, -100);
        // The three beats exist before TempoManager is added.
        for (int i = 1; i <= 3; i++) Obj("Beat" + i, tempoObj, 0, 0, 80, 80).AddComponent<Tempo>();
        TempoManager tempo = tempoObj.AddComponent<TempoManager>();
        tempo.StartPos = new Vector3(300, 0, 0);
        tempo.speed = 1;
        tempo.PerfectAnimaGobj = s.Prefab("PerfectFX");
        tempo.GoodAnimaGobj = s.Prefab("GoodFX");
        tempo.NormalAnimaGobj = s.Prefab("NormalFX");
        tempo.BadAnimaGobj = s.Prefab("BadFX");
        tempo.PerfectAudioClip = Sound("Perfect");
        tempo.GoodAudioClip = Sound("Good");
        tempo.NormalAudioClip = Sound("Normal");
        tempo.BadAudioClip = Sound("Bad");
        tempo.ActorAnimaGobj = Obj("Dancer", step, 0, 250, 200, 200);
        tempo.ActorAnimaGobj.AddComponent<Animator>();
    }

    public static void InputStep(LessonScene s)
    {
        GameObject step = s.Step("InputStep");
        step.AddComponent<StepTypeInputText>();
        Label("Title", step, "寫下兩個你想戒菸的理由", 0, 400);
        InputTextObj("Reason1", step, 0, 200);
        InputTextObj("Reason2", step, 0, 0);
    }

    public static void SliderStep(LessonScene s)
    {
        GameObject step = s.Step("SliderStep");
        step.AddComponent<StepTypeSliderBar>();
        Label("Question1", step, "你戒菸的決心有多強？(0-10)", 0, 300);
        Label("Question2", step, "你覺得自己做得到嗎？(0-10)", 0, 0);
        GameObject sliders = Obj("Sliders", step);
        sliders.AddComponent<SliderBarManager>();
        // Each slider sits 100 below its question label: 300 gives 200, and 0 gives −100.
        SliderBarObj("Slider1", sliders, 0, 200);
        SliderBarObj("Slider2", sliders, 0, -100);
    }

    public static void TugStep(LessonScene s)
    {
        GameObject step = s.Step("TugStep");
        step.AddComponent<StepTypeTugOfWar>();
        Label("Title", step, "寫下拒菸的好方法，找隊友一起拔河", 0, 400);
        GameObject tug = Obj("Tug", step);
        TugOfWarManager manager = tug.AddComponent<TugOfWarManager>();
        GameObject mates = Obj("Teammates", step);
        for (int i = 1; i <= 4; i++)
        {
            // The four fields sit at x −600, −200, 200 and 600. The Mate texts below use the same
            // x positions.
            InputField field = Field("Pull" + i, tug, -600 + 400 * (i - 1), -300);
            TugOfWar pull = field.gameObject.AddComponent<TugOfWar>();
            pull.sound = Sound("Pull");
            // The field's end-edit goes to its own TugOfWar component.
            field.onEndEdit.AddListener(pull.InputEnd);
            Obj("Mate" + i, mates, -600 + 400 * (i - 1), 0, 200, 60).AddComponent<Text>();
        }
        manager.TugOfWarDisplayer = Obj("Rope", step, 0, 200, 600, 20);
        manager.Teammates = mates;
        // The clear effect is a template under Prefabs.
        manager.GameClearGobj = s.Prefab("GameClear");
    }

    public static void ApplaudStep(LessonScene s)
    {
        GameObject step = s.Step("ApplaudStep");
        step.AddComponent<StepTypeApplaud>();
        Label("Title", step, "為努力的自己鼓掌！", 0, 400);
        GameObject applauds = Obj("Applauds", step);
        applauds.AddComponent<ApplaudManager>();
        ApplaudObj("Applaud", applauds, 0, 0);
    }

    // The modules are the step's only children: StepTypeHybrid shows them one after another.
    public static void HybridStep(LessonScene s)
    {
        GameObject step = s.Step("HybridStep");
        step.AddComponent<StepTypeHybrid>();
        // The modules are created in this order, slider, input, drag and applaud, which sets their
        // order among the step's children.
        GameObject sliderModule = Obj("SliderModule", step);
        sliderModule.AddComponent<SliderBarManager>();
        SliderBarObj("HybridSlider", sliderModule, -400, 350);
        GameObject inputModule = Obj("InputModule", step);
        inputModule.AddComponent<InputTextManager>();
        InputTextObj("HybridInput", inputModule, -400, 150);
        GameObject dragModule = Obj("DragModule", step);
        dragModule.AddComponent<DragOverManager>();
        DragLabel("HybridLabel", dragModule, -500, -150, "我會拒菸");
        DragSlot("HybridSlot", dragModule, 500, -150);
        GameObject applaudModule = Obj("ApplaudModule", step);
        applaudModule.AddComponent<ApplaudManager>();
        ApplaudObj("HybridApplaud", applaudModule, 500, 300);
    }

    public static void Station3Quiz(LessonScene s) =>
        s.Quiz("Station3Quiz", "Station3Point", "S3Answer", "第三站測驗：想抽菸的時候可以怎麼做？", "再抽一支", "喝水、深呼吸", "什麼都不做");

    public static void PunchStep(LessonScene s)
    {
        // Station index 3, the last slot, starts here. The punch step gets the Canvas07 punch
        // card.
        GameObject step = s.Step("PunchStep", 3);
        step.AddComponent<StepTypePunch>().Canvas07 = s.Canvas07;
        Label("Title", step, "請老師輸入密碼，為你的戒菸集點卡蓋章", 0, 480);
    }

    public static void FinishStep(LessonScene s)
    {
        GameObject step = s.Step("FinishStep");
        Label("Title", step, "恭喜完成課程！按「完成」留下紀念照", 0, 300);
        GameObject shotCamera = Obj("ShotCamera", step);
        shotCamera.AddComponent<Camera>();
        // The screenshot camera starts inactive; only FinishButton and the screenshot receive it.
        shotCamera.SetActive(false);
        // The Exit button is made without actions, because its listeners need finishButton, which
        // does not exist yet.
        Button exit = ButtonObj("Exit", step, "離開", 300, -300);
        GameObject finish = Obj("Finish", step, -300, -300, 200, 60);
        finish.AddComponent<Image>();
        Label("Text", finish, "完成");
        FinishButton finishButton = finish.AddComponent<FinishButton>();
        finishButton.ScreenShotCamera = shotCamera;
        finishButton.ExitButton = exit.gameObject;
        finish.AddComponent<ScreenShot>();
        // The Button is added last, after FinishButton and ScreenShot, all on the same Finish
        // object.
        finish.AddComponent<Button>().onClick.AddListener(finishButton.OnFinishButtonClick);
        // Added first, so the log is saved before OnExitButtonClick runs.
        exit.onClick.AddListener(s.Log.LogFileSave);
        exit.onClick.AddListener(finishButton.OnExitButtonClick);
    }
}
