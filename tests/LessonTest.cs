using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: its own folder as Application.dataPath, a fresh scene from the example's builders, the
// player's commands, and no script exception anywhere.
public abstract class LessonTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "lesson-tests", Guid.NewGuid().ToString("N"));

    protected LessonTest()
    {
        Application.dataPath = DataPath;
        UserGameData.UserSaveData = default;
        UserGameData.DataJustLoad = false;
    }

    public void Dispose()
    {
        Assert.Empty(Player.Errors);
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }

    protected static LessonScene Build(params Action<LessonScene>[] steps) => LessonScene.Build(steps);

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Player.Command(command);
    }

    protected static GameObject Find(string name) => Player.Find(name);

    protected static T Find<T>(string name) => Player.Find(name).GetComponent<T>();

    protected static bool NextShown => Lesson01Data.NextStepButton.activeInHierarchy;

    protected static string Text(string name) => Find<UnityEngine.UI.Text>(name).text;

    protected static float X(string name) => Find(name).transform.localPosition.x;
}
