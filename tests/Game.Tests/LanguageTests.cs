using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// LanguageManager over the shipped word files (copied to Words/ next to the tests).
/// </summary>
public class LanguageTests
{
    static string FreshPrefsPath()
    {
        return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
    }

    // A new engine world with the saved data read from the file at prefsPath.
    static LanguageManager NewManager(string prefsPath)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = prefsPath;
        LanguageManager manager = new GameObject().AddComponent<LanguageManager>();
        manager.m_CountryList.Add(Words(SystemLanguage.English, "English.txt"));
        manager.m_CountryList.Add(Words(SystemLanguage.Korean, "Korean.txt"));
        return manager;
    }

    static Country Words(SystemLanguage language, string file)
    {
        Country country = new Country();
        country.CountryLanguage = language;
        country.TXTFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Words", file)));
        return country;
    }

    [Fact]
    public void GetWordFollowsSetLanguage()
    {
        LanguageManager manager = NewManager(FreshPrefsPath());

        manager.SetLanguage(SystemLanguage.English);
        Assert.Equal("Best Score", manager.GetWord("#BestScore"));

        manager.SetLanguage(SystemLanguage.Korean);
        Assert.Equal("최고 점수", manager.GetWord("#BestScore"));
    }

    [Fact]
    public void ChoiceSurvivesSavedDataReadAgain()
    {
        string path = FreshPrefsPath();
        NewManager(path).SetLanguage(SystemLanguage.Korean);
        PlayerPrefs.Save();

        LanguageManager manager = NewManager(path);

        Assert.Equal(SystemLanguage.Korean, manager.GetLanguage());
        Assert.Equal("최고 점수", manager.GetWord("#BestScore"));
    }

    [Fact]
    public void UnknownTagReturnsItself()
    {
        LanguageManager manager = NewManager(FreshPrefsPath());

        Assert.Equal("#NoSuchTag", manager.GetWord("#NoSuchTag"));
    }
}
