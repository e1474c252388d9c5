// Plays the game through the example's scenes as a player does, one test at a time (the engine's
// state is static), each with its own prefs file and a fixed random seed.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "slot-tests", Guid.NewGuid() + ".txt");
    protected readonly StringWriter log = new StringWriter();
    protected bool startOffline;

    // The game's static fields as the process started them, which a new launch starts from.
    static readonly (FieldInfo, object)[] startingStatics = typeof(SlotMachine).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .Select(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t; })
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToArray();

    /// <summary>
    /// A launch as a new process would make it: the engine and the game's static state start
    /// afresh, and the prefs are what the last launch saved, or else the given values.
    /// </summary>
    protected void Launch(params (string key, object value)[] saved)
    {
        Engine.Reset();
        foreach (var (field, value) in startingStatics) field.SetValue(null, value);
        Engine.PrefsPath = prefs;
        Engine.Log = log;
        Engine.Online = !startOffline;
        UnityEngine.Random.seed = 7;
        foreach ((string key, object value) in saved)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        if (saved.Length > 0) PlayerPrefs.Save();
        Scenes.Register();
        Engine.Launch();
        Engine.Frame();
    }

    /// <summary>The player quits, and starts the game again.</summary>
    protected void Relaunch()
    {
        Engine.Quit();
        Launch();
    }

    /// <summary>Launches, opens the theme screen and plays a theme of 1 to 3.</summary>
    protected void StartGame(int theme = 1, params (string key, object value)[] saved)
    {
        Launch(saved);
        Do("wait 1", "click Play", "click Theme" + theme, "wait 1");
        Assert.Equal("GameScene", Engine.SceneName);
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Player.Do(command));
    }

    protected static GameObject Find(string name) { return Engine.SceneObjects().FirstOrDefault(go => go.name == name); }

    /// <summary>The text shown by the named text mesh, or null when it is not shown.</summary>
    protected static string Text(string name)
    {
        GameObject go = Find(name);
        return go != null && Player.Visible(go) ? go.GetComponent<tk2dTextMesh>().text : null;
    }

    protected static bool Clickable(string name)
    {
        return Engine.SceneObjects().Any(go => go.name == name && go.GetComponent<tk2dUIItem>() is tk2dUIItem i && Player.Clickable(i));
    }

    protected static int Saved(string key) { return PlayerPrefs.GetInt(key); }

    protected const string NoWinTop = "0 3 6 0 0", NoWinMiddle = "1 4 7 1 1", NoWinBottom = "2 5 8 2 2";

    protected static float Bar { get { return Find("ProgressFill").transform.localScale.x; } }

    /// <summary>
    /// Spins, and while the last reel slows, puts these symbols in the window's rows (top, middle,
    /// bottom; a number for each reel), so that the machine stops on them and pays them. A seed,
    /// when given, is the random state in which the result is worked out.
    /// </summary>
    protected static void SpinWith(string top, string middle, string bottom, int? seed = null)
    {
        Do("click Spin");
        Reel[] reels = SlotMachine.instance.reels;
        while (!reels[4].isStop) Engine.Frame();
        foreach (GameObject symbol in reels[4].objectList) symbol.GetComponent<ReelObject>().isSpin = false;
        reels[4].reelSpeed = 0.25f;
        string[] rows = { top, middle, bottom };
        for (int row = 0; row < 3; row++)
        {
            int[] symbols = rows[row].Split(' ').Select(int.Parse).ToArray();
            for (int reel = 0; reel < 5; reel++)
                reels[reel].objectList[3 - row].GetComponent<ReelObject>().objectType = symbols[reel];
        }
        if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Reset();
        foreach (string file in new[] { prefs, prefs + ".cache" }) File.Delete(file);
    }
}
