using System;
using System.Collections.Generic;
using System.IO;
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

    // A new run from the logo with no saved data (or with the given saves), up to the title.
    public static void Start(params (string key, string value)[] saves)
    {
        Engine.Reset();
        foreach (var (field, value) in ProductIds) field.SetValue(null, value);
        typeof(COMMON.Common).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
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

    // One host command, as a player types it.
    public static void Do(string command)
    {
        Assert.True(Program.Command(command.Split(' ')), command);
    }

    public static string Data(string key) => DataManager.Shard.Load_Data(key);

    public static bool Printed(string text) => Lines.Exists(l => l.Contains(text));
}
