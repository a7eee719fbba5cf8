using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game from the start as a player would: the example's scenes, commands and the engine stand-in.
static class Play
{
    public static StringWriter Log;

    // A fresh game on its own prefs file holding the given values; "main menu" is loaded.
    public static void Start(string prefs = "", int width = 1080, int height = 1920)
    {
        // Tests run one at a time, so each Start overwrites the single prefs file of this process.
        var file = Path.Combine(Path.GetTempPath(), "game-test-" + System.Environment.ProcessId + ".prefs");
        // Each key=value goes on its own line; an empty prefs string gives an empty file.
        File.WriteAllLines(file, prefs.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
        // A fresh log per Start keeps a previous test's errors out.
        Log = new StringWriter();
        EngineHost.Out = Log;
        Commands.Start(width, height, file);
    }

    // Commands of the start, one a line; the run must raise no script error.
    public static void Do(params string[] commands)
    {
        foreach (var c in commands) Commands.Run(c);
        // The failure message carries only the first three errors.
        Assert.True(EngineHost.Exceptions == 0, string.Join("\n", EngineHost.Errors.Take(3)));
    }

    public static GameObject Obj(string path) => EngineHost.FindAny(path);
    public static T Get<T>(string path) => Obj(path).GetComponent<T>();
    public static string Text(string path) => Get<Text>(path).text;
    public static bool Active(string path) => Obj(path).activeInHierarchy;
    /// <summary>
    /// A key that was never set reads 0.
    /// </summary>
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
