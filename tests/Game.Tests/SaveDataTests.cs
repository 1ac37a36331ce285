using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// DataManager's encrypted save data, kept by the PlayerPrefs stand-in in a file.
/// </summary>
public class SaveDataTests
{
    static string FreshPrefs()
    {
        Engine.Reset();
        string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
        PlayerPrefs.FilePath = path;
        return path;
    }

    [Fact]
    public void SavedValueComesBackAfterPrefsAreReadAgain()
    {
        string path = FreshPrefs();
        DataManager.Shard.Save_Data("MyGem", "1234");
        PlayerPrefs.Save();

        PlayerPrefs.FilePath = path;

        Assert.Equal("1234", DataManager.Shard.Load_Data("MyGem"));
    }

    [Fact]
    public void KeyNeverSavedLoadsAsNull()
    {
        FreshPrefs();

        Assert.Null(DataManager.Shard.Load_Data("NeverSaved"));
    }

    [Fact]
    public void StoredKeyAndValueAreNotPlainText()
    {
        string path = FreshPrefs();
        DataManager.Shard.Save_Data("Select_Marble", "Plain_Value");
        PlayerPrefs.Save();

        string file = File.ReadAllText(path);
        Assert.NotEmpty(file);
        Assert.DoesNotContain("Select_Marble", file);
        Assert.DoesNotContain("Plain_Value", file);
    }
}
