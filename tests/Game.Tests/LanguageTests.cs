using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// LanguageManager over the shipped word files (copied to Words/ next to the tests).
/// </summary>
public class LanguageTests
{
    // A LanguageManager on both word files, in a new engine world (its saved data as Play.NewWorld).
    static LanguageManager NewManager(string prefsPath = null)
    {
        Play.NewWorld(prefsPath);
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
        LanguageManager manager = NewManager();

        manager.SetLanguage(SystemLanguage.English);
        Assert.Equal("Best Score", manager.GetWord("#BestScore"));

        manager.SetLanguage(SystemLanguage.Korean);
        Assert.Equal("최고 점수", manager.GetWord("#BestScore"));
    }

    [Fact]
    public void ChoiceSurvivesSavedDataReadAgain()
    {
        NewManager().SetLanguage(SystemLanguage.Korean);
        PlayerPrefs.Save();

        LanguageManager manager = NewManager(PlayerPrefs.FilePath);

        Assert.Equal(SystemLanguage.Korean, manager.GetLanguage());
        Assert.Equal("최고 점수", manager.GetWord("#BestScore"));
    }

    [Fact]
    public void UnknownTagReturnsItself()
    {
        LanguageManager manager = NewManager();

        Assert.Equal("#NoSuchTag", manager.GetWord("#NoSuchTag"));
    }
}
