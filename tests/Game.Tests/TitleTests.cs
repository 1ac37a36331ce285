/*
 * Drives the title screen and the scenes around it through the Play and Engine helpers. Play.Start
 * and Play.InGame begin a run with optional saved key-value pairs, Play.Press and Play.Back send
 * input followed by an optional number of seconds of play, and Engine.Run advances time. Results
 * are read from Play.Lines (the log of printed sound, scene, banner and popup lines), from saved
 * values through Play.Data, and from Social.Reported. Numbered tests follow the numbered items of
 * the title-screen list; unnumbered ones cover edge cases around them.
 */
using COMMON;
using UnityEngine;
using Xunit;

// Issue 9: logo, title, options, back key, sound, language and the platform services.
public class TitleTests
{
    /// <summary>
    /// Music reads the clip set on the music source, so it tells which track is chosen, not whether
    /// it is audible.
    /// </summary>
    static AudioClip Music() => SoundManager.GetInstance().m_BGM_AudioSource.clip;
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Mixer reads an exposed mixer parameter by name; the toggle tests expect -80 for muted and 0
    /// for full volume.
    /// </summary>
    static float Mixer(string name) { SoundManager.GetInstance().m_Mixer.GetFloat(name, out float v); return v; }

    // A new run into a game that ends at once, up to the result screen.
    static void GameOver(params (string, string)[] saves)
    {
        Play.InGame(saves);
        Play.BlockReachesDeathLine();
        // Five seconds cover the wait after game over: the back-key test shows the result is not
        // up after one second but is after five.
        Engine.Run(5);
    }

    [Fact] // 1
    public void LogoCapsFramesPlaysItsSoundAndOpensTheTitle()
    {
        // Reset to -1 first so the assert proves the logo sets 60 rather than the value being left
        // over from an earlier run.
        Application.targetFrameRate = -1;
        Play.Start();
        Assert.Equal(60, Application.targetFrameRate);
        // Order matters: the logo sound must be logged before the title scene loads; IndexOf gives
        // -1 for a missing line, which the >= 0 check rejects.
        int sound = Play.Lines.IndexOf("sound: eSE_ResultShow");
        Assert.True(sound >= 0 && sound < Play.Lines.IndexOf("scene: Scene_Title"));
    }

    [Fact] // 2
    public void TitleStartPlaysMenuMusicShowsBannerSeedsFreeGemsAndSignsIn()
    {
        Play.Start();
        Assert.Equal("MainMenuBGM", Music().name);
        Assert.True(Play.Printed("banner: loaded") && Play.Printed("banner: shown"));
        // With nothing saved, the free gem count is seeded to 3.
        Assert.Equal("3", Play.Data("FreeGemCount"));
        Assert.True(Play.Printed("social: signed in"));
        Assert.True(Play.Shown("ShopMark"));            // Domino costs nothing
        Assert.False(Common.Shared.m_isDoublCoin);
    }

    [Fact]
    public void SavedStateDecidesDoubleCoinBannerFreeGemsAndShopMark()
    {
        // DoubleCoin is saved with an arbitrary value, so its presence rather than a particular
        // value turns on m_isDoublCoin.
        Play.Start(("DoubleCoin", "x"), ("NoBannerAds", "True"), ("FreeGemCount", "0"), ("Marble_1_Buy", "True"), ("Device_1_Buy", "True"));
        Assert.True(Common.Shared.m_isDoublCoin);
        Assert.True(Play.Printed("banner: hidden") && !Play.Printed("banner: shown"));
        Assert.Equal("0", Play.Data("FreeGemCount"));
        Assert.False(Play.Shown("ShopMark"));           // nothing affordable
        // With marble 1 and device 1 already bought, a single free gem is the only thing left that
        // can light the shop mark.
        Play.Start(("Marble_1_Buy", "True"), ("Device_1_Buy", "True"), ("FreeGemCount", "1"));
        Assert.True(Play.Shown("ShopMark"));            // the free-gem check, last in the chain
    }

    [Fact] // 3, through the shop's section buttons, and back from each sub-shop (6)
    public void MaskOpensClosesToTwoAndLoadsEachScene()
    {
        Play.Start();
        var mask = UI_SceneChange.Shared.GetComponent<UIPanel>();
        // 20000 is the mask width while fully open; it narrows to 2 before the next scene loads.
        Assert.Equal(20000f, mask.width);
        Play.Press("Title_Manager", "Scene_Shop", 0.2f);
        // After 0.2 s the mask is closing but the old scene is still loaded; half a second later
        // it has reached 2 and the shop is in.
        Assert.True(mask.width < 20000f && Engine.CurrentScene == "Scene_Title");
        Engine.Run(0.5f);
        Assert.Equal(2f, mask.width);
        Assert.Equal("Scene_Shop", Engine.CurrentScene);
        // Each tuple is the button, the scene it loads and the scene type stored as previous; the
        // upgrade button loads Scene_Shop_UpGrade.
        foreach (var (button, scene, type) in new[] { ("Scene_Shop_Marble", "Scene_Shop_Marble", eSceneType.eShop_Ball),
            ("Scene_Shop_Device", "Scene_Shop_Device", eSceneType.eShop_Device), ("Scene_UpGrade", "Scene_Shop_UpGrade", eSceneType.eShop_UpGrade),
            ("Scene_Shop_Item", "Scene_Shop_Item", eSceneType.eShop_Item), ("Scene_Shop_Gem", "Scene_Shop_Gem", eSceneType.eShop) })
        {
            Play.Press("Shop_Manager", button, 1);
            Assert.Equal(scene, Engine.CurrentScene);
            Assert.Equal(type, Common.Shared.m_prevSceneType);   // the gem shop keeps the one before
            // Back from a sub-shop must return to Scene_Shop, not to the title.
            Play.Back(1);
            Assert.Equal("Scene_Shop", Engine.CurrentScene);
        }
    }

    [Fact]
    public void ChangeDuringTheOpeningStillLoads()
    {
        Play.Start();
        // After 0.6 s the shop has loaded but the mask is still reopening, so the Back below
        // arrives while it animates.
        Play.Press("Title_Manager", "Scene_Shop", 0.6f);
        Assert.True(UI_SceneChange.Shared.GetComponent<UIPanel>().width < 20000f);
        Play.Back(0.6f);                                  // the back key in the shop leads to the title
        Assert.Equal("Scene_Title", Engine.CurrentScene);
    }

    [Fact] // 4
    public void MusicAndEffectTogglesSetTheMixerAndSaveForTheNextRun()
    {
        Play.Start();
        Play.Press("Title_Manager", "Show_OptionPopup");
        Play.Press("Toggle_BGM", "Set_Touch");
        Play.Press("Toggle_SoundEffect", "Set_Touch");
        // Both toggles were pressed once, so both parameters sit at the muted level of -80 and
        // both are saved as False.
        Assert.Equal((-80f, -80f), (Mixer("BGM_Volume"), Mixer("Effect_Volume")));
        Assert.Equal(("False", "False"), (Play.Data("BGM_Sound"), Play.Data("Effect_Sound")));
        // A second press unmutes music and saves True, while effects stay muted.
        Play.Press("Toggle_BGM", "Set_Touch");
        Assert.Equal(0f, Mixer("BGM_Volume"));
        Assert.Equal("True", Play.Data("BGM_Sound"));

        // Only BGM_Sound is saved as False, so effects start at 0 while music starts muted.
        Play.Start(("BGM_Sound", "False"));               // the next run starts as saved
        Assert.Equal((-80f, 0f), (Mixer("BGM_Volume"), Mixer("Effect_Volume")));
        Play.Press("Title_Manager", "Show_OptionPopup");
        Assert.True(Get<UI_Button_Toggle_BGM>("Toggle_BGM").m_isOn);          // pushed means muted
        Assert.False(Get<UI_Button_Toggle_SoundEffect>("Toggle_SoundEffect").m_isOn);
    }

    [Fact] // 5
    public void LanguageToggleReloadsTheTitleInTheNewLanguage()
    {
        Play.Start();
        // The third argument is the precision in decimal places for the float compare.
        Assert.Equal(1.8f, GameObject.Find("Label_Play").transform.localPosition.y, 3);   // English only
        Play.Press("Title_Manager", "Show_OptionPopup");
        Play.Press("Toggle_Language_Korean", "Set_Touch", 1);
        Assert.True(Play.Printed("label Label_Play: 플레이"));
        Assert.Equal(0f, GameObject.Find("Label_Play").transform.localPosition.y);
        // A state count of 0 after the reload means Back acts on the fresh title, not on the
        // closed popup.
        Assert.Equal(0, AndroidButton_Manager.GetInstance().Get_StateCount());
        // Assert.Single makes sure the reload does not load the banner a second time.
        Assert.Single(Play.Lines.FindAll(l => l == "banner: loaded"));
        Play.Press("Title_Manager", "Show_OptionPopup");
        Assert.True(Get<UI_Button_Toggle_Language>("Toggle_Language_Korean").m_isOn);
        Assert.False(Get<UI_Button_Toggle_Language>("Toggle_Language_English").m_isOn);
        // Clearing the log lets the last assert see only what the second press printed.
        Play.Lines.Clear();
        Play.Press("Toggle_Language_Korean", "Set_Touch", 1);  // the current language: no reload
        Assert.False(Play.Printed("scene: Scene_Title"));
    }

    [Fact] // 6
    public void BackOpensTheExitPopupAndASecondBackQuits()
    {
        Play.Start();
        Play.Back();
        Assert.True(Play.Printed("popup Popup_Exit: shown"));
        // Half a second lets the hide animation finish before Shown is checked.
        Play.Press("Popup_Exit_Object", "Hide_Popup", 0.5f);
        Assert.False(Play.Shown("Popup_Exit"));
        // With the popup closed, this Back only reopens it; quitting needs a Back while it is
        // shown.
        Play.Back();
        Assert.False(Application.quitRequested);
        Play.Back();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void BackClosesTheTopPopupFirstAndIsIgnoredWhileItAnimates()
    {
        Play.Start();
        Play.Press("Title_Manager", "Show_OptionPopup");
        Play.Back();
        // This Back comes while the option popup is still hiding; had it been taken, the exit
        // popup would already be open.
        Play.Back(0.5f);                                  // during the hide animation: ignored
        Assert.False(Play.Shown("Popup_Option") || Play.Shown("Popup_Exit"));
        Play.Back();
        Assert.True(Play.Shown("Popup_Exit"));
    }

    [Fact] // 6 (the pause popup itself: GameOverTests)
    public void AfterGameOverBackWaitsForTheResultAndTheBackgroundShowsNoPause()
    {
        Play.InGame();
        Play.BlockReachesDeathLine();
        Engine.Run(1);
        // One second after game over the result is not up yet, so Back must neither leave the
        // scene nor open the pause popup.
        Play.Back(1);                                     // game over, no result yet: nothing
        Assert.True(Engine.CurrentScene == "Scene_InGame" && !Play.Shown("InGame_Pause_Popup"));
        Engine.Run(4);
        // The pause event arrives while the result is shown, and the pause popup must stay hidden.
        Play.Do("pause");
        Assert.True(Play.Shown("InGame_Result") && !Play.Shown("InGame_Pause_Popup"));
    }

    [Fact] // 7
    public void RankingAchievementsAndRateLink()
    {
        Play.Start();
        Play.Press("Title_Manager", "Show_Ranking");
        Play.Press("Title_Manager", "Show_Achivements");
        // GetRange takes the last two reports, so earlier sign-in lines do not count and the order
        // of the two presses is checked.
        Assert.Equal(new[] { "social: leaderboard", "social: achievements" }, Social.Reported.GetRange(Social.Reported.Count - 2, 2));
        Play.Press("Title_Manager", "Show_StarLink");
        Assert.Equal("https://play.google.com/store/apps/details?id=com.sellarel.droball", Application.lastURL);
        // StarLink is saved as True once the rate link has been opened.
        Assert.Equal("True", Play.Data("StarLink"));
    }

    [Fact] // 8
    public void RestoreShowsLoadingThenTheRestoreCompleteText()
    {
        Play.Start();
        var title = Title_Manager.Shared;
        Play.Press("Title_Manager", "Restore");
        // Play.Word looks up the localized text for the key, so the check holds in either
        // language.
        Assert.Equal(Play.Word("#RestoreLoding_Text"), title.m_UI_Popup_BuyLoding.m_Text.text);
        Engine.Run(1);
        // After a second the loading popup gives way to the BuyFailed popup, which also carries
        // the restore result.
        Assert.True(!Play.Shown("Popup_InAppBuyLoding") && Play.Shown("Popup_BuyFailed"));
        Assert.Equal(Play.Word("#RestoreComplete_Text"), title.m_UI_Popup_BuyFailed.m_Text.text);
        // Back closes that popup and must not also open the exit popup.
        Play.Back(0.5f);
        Assert.False(Play.Shown("Popup_BuyFailed") || Play.Shown("Popup_Exit"));
    }

    [Fact] // 9
    public void GameMusicInPlayAndMenuMusicBackInTheTitle()
    {
        Play.InGame();
        Assert.Equal("InGameBGM", Music().name);
        Play.Press("InGame_Manager", "Show_PausePopup");
        Play.Press("InGame_Manager", "Set_Home", 1);
        Assert.Equal("Scene_Title", Engine.CurrentScene);
        Assert.Equal("MainMenuBGM", Music().name);        // the game's music does not go on in the title
    }

    [Fact]
    public void EffectsGoRoundTheSourcesAndAreDroppedWhenAllAreBusy()
    {
        Play.Start();
        var sound = SoundManager.GetInstance();
        // Run first and clear the log so that only the plays below are counted.
        Engine.Run(1);
        Play.Lines.Clear();
        // n is the number of effect sources; the loop makes n + 1 requests.
        int n = sound.m_SE_AudioSourceList.Count;
        for (int i = 0; i <= n; i++) sound.Play_SE(eSE.eSE_Button);
        // Only n lines are printed: with every source busy, the extra effect is dropped.
        Assert.Equal(n, Play.Lines.FindAll(l => l == "sound: eSE_Button").Count);
        Engine.Run(1);
        sound.Play_SE(eSE.eSE_BlockBroken);
        // A second later the sources are free again, and the block-broken effect plays at volume
        // 0.1.
        Assert.Equal(0.1f, sound.m_SE_AudioSourceList.Find(s => s.isPlaying).volume);
    }

    [Fact] // 10
    public void ResultReportsTheScoreAndAchievementsUnderTheirIds()
    {
        // Each count sits exactly at its achievement mark: 50 lucky coins and 1000 balls used.
        GameOver(("LuckyCoinCount", "50"), ("Marble_18_Buy", "True"), ("UseBallCount", "1000"), ("Device_10_Buy", "True"));
        // The game ends at once, so the score reported to the leaderboard is 0.
        Assert.Contains("social: score 0 to " + GPGSIds.leaderboard, Social.Reported);
        // A progress of 100 is reported, which marks the achievement complete.
        Assert.Contains("social: achievement " + GPGSIds.achievement_luckycoin_50 + " 100", Social.Reported);
        Assert.Contains("social: achievement " + GPGSIds.achievement_ball_1000 + " 100", Social.Reported);
    }

    [Fact]
    public void AnAchievementIsNeitherReportedNorUnlockedBelowItsMark()   // at it, and once: GameOverTests
    {
        // 49 is one below the lucky-coin mark.
        GameOver(("LuckyCoinCount", "49"));
        // Null means the marble that comes with the achievement was never written as bought.
        Assert.Null(Play.Data("Marble_18_Buy"));
        Assert.DoesNotContain(Social.Reported, l => l.Contains(GPGSIds.achievement_luckycoin_50));
    }
}
