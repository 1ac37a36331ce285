/*
 * Checks DataManager's save path end to end: each test builds a fresh world with Play.NewWorld,
 * writes through DataManager.Shard and flushes with PlayerPrefs.Save, then reads back either
 * through Load_Data or as raw text from the file whose path NewWorld returned.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// DataManager's encrypted save data, kept by the PlayerPrefs stand-in in a file.
/// </summary>
public class SaveDataTests
{
    [Fact]
    public void SavedValueComesBackAfterPrefsAreReadAgain()
    {
        string path = Play.NewWorld();
        DataManager.Shard.Save_Data("MyGem", "1234");
        PlayerPrefs.Save();

        // Assigning the same path makes the prefs read the file again, so the value below has to
        // come from what Save wrote.
        PlayerPrefs.FilePath = path;

        Assert.Equal("1234", DataManager.Shard.Load_Data("MyGem"));
    }

    [Fact]
    public void KeyNeverSavedLoadsAsNull()
    {
        Play.NewWorld();

        Assert.Null(DataManager.Shard.Load_Data("NeverSaved"));
    }

    [Fact]
    public void StoredKeyAndValueAreNotPlainText()
    {
        string path = Play.NewWorld();
        DataManager.Shard.Save_Data("Select_Marble", "Plain_Value");
        PlayerPrefs.Save();

        string file = File.ReadAllText(path);
        Assert.NotEmpty(file);
        Assert.DoesNotContain("Select_Marble", file);
        Assert.DoesNotContain("Plain_Value", file);
    }

    [Fact]
    public void ASecondManagerGoesAndTheFirstStaysInUse()
    {
        Play.NewWorld();
        var live = DataManager.Shard;
        // One Engine.Step lets the second manager run its start-up, which must leave Shard
        // pointing at the first.
        new GameObject("DataManager").AddComponent<DataManager>();
        Engine.Step();

        Assert.Same(live, DataManager.Shard);
    }
}
