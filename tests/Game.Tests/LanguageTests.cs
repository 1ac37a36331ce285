/*
 * Checks that the language manager returns each tag's word in whichever language was set last,
 * that a Korean choice is still in force after the preferences are saved and play is started again
 * from that saved file, and that a tag with no entry comes back unchanged.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The LanguageManager that Scene_Logo's builder creates, over the shipped word files.
/// </summary>
public class LanguageTests
{
    [Fact]
    public void GetWordFollowsSetLanguage()
    {
        Play.Start();
        LanguageManager manager = LanguageManager.GetInstance();

        manager.SetLanguage(SystemLanguage.English);
        Assert.Equal("Best Score", manager.GetWord("#BestScore"));

        manager.SetLanguage(SystemLanguage.Korean);
        Assert.Equal("최고 점수", manager.GetWord("#BestScore"));
    }

    [Fact]
    public void ChoiceSurvivesSavedDataReadAgain()
    {
        Play.Start();
        LanguageManager.GetInstance().SetLanguage(SystemLanguage.Korean);
        PlayerPrefs.Save();

        // Starting from the saved preferences file, not afresh, is what lets the language read
        // below come from the earlier choice.
        Play.Start(PlayerPrefs.FilePath);

        Assert.Equal(SystemLanguage.Korean, LanguageManager.GetInstance().GetLanguage());
        Assert.Equal("최고 점수", Play.Word("#BestScore"));
    }

    [Fact]
    public void UnknownTagReturnsItself()
    {
        Play.Start();

        Assert.Equal("#NoSuchTag", Play.Word("#NoSuchTag"));
    }
}
