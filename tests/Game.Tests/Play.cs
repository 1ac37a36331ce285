using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does, on a fresh save file, and plays commands through its host.
static class Play
{
    public static readonly List<string> Lines = new List<string>();

    // IAPManager clears its product ids when it is destroyed, which only a new run in the same
    // process (a test) meets: they are put back as the program starts with them.
    static readonly (FieldInfo field, object value)[] ProductIds = Array.ConvertAll(
        typeof(IAPManager).GetFields(BindingFlags.Public | BindingFlags.Static), f => (f, f.GetValue(null)));

    // A new engine world, its saved data read from the file at prefsPath (a fresh file when none
    // is given); returns the path.
    public static string NewWorld(string prefsPath = null)
    {
        Engine.Reset();
        return PlayerPrefs.FilePath = prefsPath ?? Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    // A new run from the logo with no saved data (or with the given saves), up to the title.
    public static void Start(params (string key, string value)[] saves) => Start(null, saves);

    // The same on the saved data of the file at prefsPath (a fresh file when it is null).
    public static void Start(string prefsPath, params (string key, string value)[] saves)
    {
        NewWorld(prefsPath);
        foreach (var (field, value) in ProductIds) field.SetValue(null, value);
        typeof(COMMON.Common).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        foreach (var (key, value) in saves) DataManager.Shard.Save_Data(key, value);
        Lines.Clear();
        Engine.Output = Lines.Add;
        Engine.AfterFrame = Program.AfterFrame;
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Logo");
        Engine.Step();
        Engine.Run(3);
        Assert.Equal("Scene_Title", Engine.CurrentScene);
    }

    // A new run, from the title into the game with a ball ready.
    public static void InGame(params (string key, string value)[] saves)
    {
        Start(saves);
        Press("Title_Manager", "Play", 2);
        Assert.Equal("Scene_InGame", Engine.CurrentScene);
    }

    // One host command, as a player types it.
    public static void Do(string command)
    {
        Assert.True(Program.Command(command.Split(' ')), command);
    }

    // A button's method, then time for it to play out.
    public static void Press(string obj, string method, float wait = 0)
    {
        Do("press " + obj + " " + method);
        Engine.Run(wait);
    }

    public static void Back(float wait = 0)
    {
        Do("back");
        Engine.Run(wait);
    }

    // Aims from below the launcher (0, 2.2) and releases.
    public static void Shoot(float x = 0f)
    {
        Do("touch 0 -3");
        Do("drag " + x + " -3");
        Do("release " + x + " -3");
    }

    // The blocks in play, the top one first.
    public static Block[] Blocks() => Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "Block_Normal")
        .Select(g => g.GetComponent<Block>()).OrderByDescending(b => b.transform.position.y).ToArray();

    public static void BlockReachesDeathLine() => Do("hit Block_Die " + Blocks()[0].name);

    public static string Data(string key) => DataManager.Shard.Load_Data(key);

    public static bool Printed(string text) => Lines.Exists(l => l.Contains(text));

    public static bool Shown(string name) => GameObject.Find(name) != null;

    public static string Word(string tag) => LanguageManager.GetInstance().GetWord(tag);
}
