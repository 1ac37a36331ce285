/*
 * Each test opens the InGame scene through Play.InGame with key and value pairs that Play.Data
 * later reads back. It then drives the round with Play.Shoot and Play.Do commands and advances
 * game time with Engine.Run, or by one frame with Engine.Step. Results are read from what is
 * shown, from the manager and gauge singletons, and from printed lines for sounds, labels, popups,
 * the store and social calls. Play.Lines is cleared before a step whenever a printed line must
 * come from that step alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Issue 5: fever, pause, game over and continue, the bonus round and the result, played through
// the host on example/'s InGame scene.
public class GameOverTests
{
    // Shoots every ball, each dropped into the kill zone and back in the pool before the next.
    static void ShootAll()
    {
        // The loop stops only when the count reaches zero; while the gauge is not ready it waits
        // another 0.1 s instead of shooting, so no ball is skipped.
        while (InGame_Gage.Shared.Get_BallCount() > 0)
        {
            Engine.Run(0.1f);
            if (!InGame_Gage.Shared.Get_Ready()) continue;
            Play.Shoot();
            Play.Do("hit Ball_Normal(Clone) Die");
            Engine.Run(0.6f);
        }
    }

    // The host's lucky-coin roll (5% every 5 s) made to come up: the coin appears as
    // LuckyCoinLoop makes it, and the waiting ball touches it.
    static void CatchLuckyCoin()
    {
        // The prefab is spawned straight from the manager, and the frame step lets it appear
        // before the waiting ball is made to touch it.
        Object.Instantiate(InGame_Manager.Shared.m_LuckyCoin);
        Engine.Step();
        Play.Do("hit Ball_Normal(Clone) LuckyCoin_Coin");
        Engine.Run(1.2f);
    }

    [Fact]
    public void FeverBoughtWithGemsBringsTheChosenBeamForTenSeconds()
    {
        Play.InGame(("MyGem", "200"), ("Select_Beam", "1202"));
        Play.Shoot();
        // The first block is looked up again on each pass and hit up to ten times, until the score
        // moves, so a block that needs several hits still breaks.
        for (int i = 0; i < 10 && InGame_GetScore.Shared.Get_CurScore() == 0; i++) Play.Do("hit Ball_Normal(Clone) " + Play.Blocks()[0].name);
        Assert.True(InGame_GetFeverGage.Shared.m_GageIn.fillAmount > 0);   // a broken block fills it
        Play.Do("press FeverBuyButton Set_Fever");
        // 200 gems less the 150 that fever costs leaves 50;
        // FeverCannotBeBoughtWithFewerThan150Gems checks the case one gem short.
        Assert.Equal("50", Play.Data("MyGem"));
        Assert.True(Play.Printed("sound: eSE_Fever") && Play.Printed("sound: FeverBGM"));
        Assert.True(Play.Shown("Beam_3(Clone)") && Play.Shown("Tuto_Beam"));
        Assert.Equal("1", Play.Data("BeamCount"));
        Assert.False(Play.Shown("FeverBuyButton"));

        Engine.Run(3f);
        Assert.True(InGame_GetScore.Shared.Get_CurScore() > 0);     // the beam broke blocks
        Engine.Run(9f);
        Assert.False(InGame_Manager.Shared.Get_FeverMode());
        Assert.False(InGame_Manager.Shared.m_isGameOver);
        Assert.False(Play.Shown("Beam_3(Clone)"));
        // The first shot already printed the shoot sound, so without clearing, the check at 309
        // would pass even if this shot did nothing.
        Play.Lines.Clear();
        Play.Shoot();
        Assert.True(Play.Printed("sound: eSE_BallShoot"));
    }

    [Fact]
    public void PausePopupStopsPlayAndLeadsOn()
    {
        Play.InGame();
        Play.Do("press InGame_Manager Show_PausePopup");
        Assert.True(Play.Shown("InGame_Pause_Popup"));
        Assert.Equal(0f, Time.timeScale);
        // The block list's height is taken while paused; a shot and a second of game time must
        // leave it unchanged and make no shoot sound.
        float y = BlockList_Controller.Shared.transform.position.y;
        Play.Lines.Clear();
        Play.Shoot();
        Engine.Run(1f);
        Assert.Equal(y, BlockList_Controller.Shared.transform.position.y);
        Assert.False(Play.Printed("sound: eSE_BallShoot"));

        Play.Do("press InGame_Manager PausePopup_Continue");
        Assert.False(Play.Shown("InGame_Pause_Popup"));
        Play.Shoot();
        Assert.True(Play.Printed("sound: eSE_BallShoot"));

        // Back toggles the popup open and then closed again, and the pause command opens it as
        // well.
        Play.Do("back");
        Assert.True(Play.Shown("InGame_Pause_Popup"));
        Play.Do("back");
        Assert.False(Play.Shown("InGame_Pause_Popup"));
        Play.Do("pause");
        Assert.True(Play.Shown("InGame_Pause_Popup"));

        Play.Do("press InGame_Manager Set_Shop");
        Assert.Contains(SoundManager.GetInstance().m_SE_AudioSourceList, s => s.isPlaying && s.clip.name == "eSE_BallShoot"); // unpaused
        Engine.Run(1.5f);
        // 1.5 s is enough for the scene change, and the time scale must be back at 1 so the shop
        // does not open frozen.
        Assert.Equal("Scene_Shop", Engine.CurrentScene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void OutOfBallsTheVideoContinuesThenTheDeathLineEndsTheGame()
    {
        Play.InGame(("UpGrade_GageSpeed", "10"));
        ShootAll();
        // 2.5 s covers both out-of-balls checks, which
        // OutOfBallsNeedsTwoChecksInARowAndTheCountdownRunsOut times at 1 to 2.05 s.
        Engine.Run(2.5f);
        Assert.True(Play.Shown("GameOver_Time"));

        Play.Do("press GameOver_Time Show_Video");   // no ad is ready: AdsManager pays at once
        Assert.False(Play.Shown("GameOver_Time"));
        Engine.Run(1.5f);
        // The continue refills the gauge to 10 balls, and a shot works again straight away.
        Assert.Equal(10, InGame_Gage.Shared.Get_BallCount());
        Play.Lines.Clear();
        Play.Shoot();
        Assert.True(Play.Printed("sound: eSE_BallShoot"));

        Play.BlockReachesDeathLine();
        Assert.True(Play.Printed("sound: eSE_GameEndEffect"));
        Assert.True(InGame_Manager.Shared.m_isGameOver);
        Assert.Equal("_isHide", InGame_Manager.Shared.m_TopMenuAni.lastTrigger);
        Assert.False(Play.Shown("Device") || Play.Shown("Block_Die"));
        // The result must not be up 3.5 s after game over but must be up by 4.5 s, which is why
        // the other tests wait 4.5 s after the death line.
        Engine.Run(3.5f);
        Assert.False(Play.Shown("InGame_Result"));
        Engine.Run(1f);
        Assert.True(Play.Shown("InGame_Result"));
    }

    [Fact]
    public void BonusRoundGivesABallACoinAndPaysItsTargets()
    {
        Play.InGame();
        CatchLuckyCoin();
        CatchLuckyCoin();
        Assert.Equal(2, InGame_Manager.Shared.m_CurLuckyCoin);
        Play.BlockReachesDeathLine();
        Engine.Run(4.5f);
        Assert.True(Play.Shown("MiniGame"));
        // Two caught lucky coins give the bonus round two balls.
        Assert.Equal(2, InGame_Gage.Shared.Get_BallCount());

        Play.Lines.Clear();
        Play.Shoot();
        Play.Do("hit Ball_Normal(Clone) Gem_2");
        Assert.True(Play.Printed("sound: eSE_GetMiniGameReward"));
        Engine.Run(1.5f);
        Assert.Equal(20, InGame_GetGem.Shared.Get_CurGem());   // 10 gems of kind 2

        Play.Shoot();
        // The video target opens the pause popup with time frozen; after Continue the bonus round
        // has no balls left, so the result follows within 3 s.
        Play.Do("hit Ball_Normal(Clone) Video");
        Assert.True(Play.Shown("InGame_Pause_Popup"));
        Assert.Equal(0f, Time.timeScale);
        Play.Do("press InGame_Manager PausePopup_Continue");

        Engine.Run(3f);
        Assert.True(Play.Shown("InGame_Result"));
        // The saved gems started at 0, so the 20 from the bonus round are banked as 20.
        Assert.True(Play.Printed("label Result_Gem: 20"));
        Assert.Equal("20", Play.Data("MyGem"));
    }

    [Fact]
    public void ResultBanksTheRoundAndOffersDoublingRankingAndRating()
    {
        Play.InGame(("MyGem", "200"), ("BestScore", "1"), ("UpGrade_Gem_Appear", "10"));
        Play.Do("press FeverBuyButton Set_Fever");
        // 12 s outlasts the ten-second fever bought with 150 of the 200 gems.
        Engine.Run(12f);
        Play.BlockReachesDeathLine();
        Engine.Run(4.5f);
        // If the beam collected a lucky coin, a bonus round opens; each of its balls is sent to
        // the kill zone, for up to 20 shots, until it closes.
        for (int i = 0; i < 20 && Play.Shown("MiniGame"); i++)   // a lucky coin the beam took
        {
            Play.Shoot();
            Play.Do("hit Ball_Normal(Clone) Die");
            Engine.Run(0.5f);
        }
        Engine.Run(2.5f);
        Assert.True(Play.Shown("InGame_Result"));
        int score = InGame_GetScore.Shared.Get_CurScore(), gems = InGame_GetGem.Shared.Get_CurGem();
        Assert.True(score > 1 && gems > 0);
        Assert.True(Play.Printed("label Result_BestScore: BEST " + score));
        Assert.Equal(score.ToString(), Play.Data("BestScore"));
        Assert.True(Play.Printed("social: score " + score + " to"));
        // For example, with 30 gems from the round, the saved total is 50 + 30 = 80.
        Assert.Equal((50 + gems).ToString(), Play.Data("MyGem"));

        Play.Do("press Button_Infinite_Double Show_Popup");
        Play.Do("press InGame_Result Get_DoubleCoin");   // billing answers unpaid
        Assert.True(Play.Printed("store: purchase android_iap_doublegem"));
        Assert.True(Play.Printed("popup Popup_BuyFailed: shown"));
        // The store stub declines every payment, so the failure popup shows and no DoubleCoin key
        // is saved.
        Assert.Null(Play.Data("DoubleCoin"));
        Play.Do("press InGame_Result Set_Video_Double");
        // The video doubles the round's gems: 30 becomes 60 on the label, and the saved total
        // becomes 50 + 60 = 110, after which both double buttons are hidden.
        Assert.True(Play.Printed("label Result_Gem: " + 2 * gems));
        Assert.Equal((50 + 2 * gems).ToString(), Play.Data("MyGem"));
        Assert.False(Play.Shown("Button_Double") || Play.Shown("Button_Infinite_Double"));

        Play.Do("press InGame_Result Show_Ranking");
        Assert.True(Play.Printed("social: leaderboard"));
        Play.Do("press InGame_Result Show_StarLink");
        Assert.True(Play.Printed("open url: https://play.google.com/store/apps/details?id=com.sellarel.droball"));
        // Back is pressed up to six times, one second apart, until the scene changes, and the
        // scene reached must be the title.
        for (int i = 0; i < 6 && Engine.CurrentScene == "Scene_InGame"; i++) { Play.Do("back"); Engine.Run(1f); }
        Assert.Equal("Scene_Title", Engine.CurrentScene);
    }

    [Fact]
    public void FeverCannotBeBoughtWithFewerThan150Gems()
    {
        // 149 is one gem below the 150 that fever costs, so the button stays hidden, and pressing
        // it anyway changes neither the mode nor the gems.
        Play.InGame(("MyGem", "149"));
        Assert.False(Play.Shown("FeverBuyButton"));
        Play.Do("press FeverBuyButton Set_Fever");
        Assert.False(InGame_Manager.Shared.Get_FeverMode());
        Assert.Equal("149", Play.Data("MyGem"));
    }

    [Fact]
    public void OutOfBallsNeedsTwoChecksInARowAndTheCountdownRunsOut()
    {
        Play.InGame(("UpGrade_GageSpeed", "10"));
        ShootAll();
        float pooled = Time.time - 0.1f;   // the last ball went back to the pool 0.1 s ago
        while (!Play.Shown("GameOver_Time")) Engine.Step();
        Assert.InRange(Time.time - pooled, 1f, 2.05f);   // one check would come within a second

        // The countdown has not finished after 2 s but has after 5 s; game over hides the
        // countdown popup, and the result follows 4 s later.
        Engine.Run(2f);
        Assert.False(InGame_Manager.Shared.m_isGameOver);
        Engine.Run(3f);
        Assert.True(InGame_Manager.Shared.m_isGameOver);
        Assert.False(Play.Shown("GameOver_Time"));
        Engine.Run(4f);
        Assert.True(Play.Shown("InGame_Result"));
    }

    [Fact]
    public void TheGameContinuesOnlyOnce()
    {
        Play.InGame(("UpGrade_GageSpeed", "10"));
        ShootAll();
        Engine.Run(2.5f);
        Play.Do("press GameOver_Time Show_Video");
        Engine.Run(1.5f);
        ShootAll();
        Play.Lines.Clear();
        // After the only continue has been used, running out of balls again must end the game
        // directly, within 200 frames and without the countdown popup.
        for (int i = 0; i < 200 && !InGame_Manager.Shared.m_isGameOver; i++)
        {
            Assert.False(Play.Shown("GameOver_Time"));
            Engine.Step();
        }
        Assert.True(Play.Printed("sound: eSE_GameEndEffect"));
    }

    [Fact]
    public void RewardPopupsComeInOrderOnlyOnFirstUnlock()
    {
        // 49 coins and 999 balls so far; the Dog marble is already unlocked
        Play.InGame(("LuckyCoinCount", "49"), ("UseBallCount", "999"), ("Marble_27_Buy", "True"));
        CatchLuckyCoin();
        Play.Shoot();
        InGame_GetScore.Shared.Get_Score(3000);   // what the round's broken blocks add up to
        Play.BlockReachesDeathLine();
        Engine.Run(4.5f);
        Play.Shoot();
        Play.Do("hit Ball_Normal(Clone) Video");   // the bonus round's one ball
        Play.Do("press InGame_Manager PausePopup_Continue");
        Engine.Run(3f);
        Assert.True(Play.Shown("InGame_Result"));
        for (int i = 0; i < 6; i++) { Play.Do("back"); Engine.Run(0.5f); }   // the review popup, then each reward

        var names = Play.Lines.Where(l => l.StartsWith("label BallName: ")).Select(l => l.Substring(16)).ToArray();
        // The five unlocks must come in this order; the already bought Marble_27 gives no popup,
        // and Marble_16 stays locked.
        Assert.Equal(new[] { "Twin", "Clover", "Developer Hand", "Pirates Cap", "Light Up" }, names);
        foreach (var key in new[] { "Marble_5_Buy", "Marble_18_Buy", "Device_4_Buy", "Device_10_Buy", "Device_17_Buy" })
            Assert.Equal("True", Play.Data(key));
        Assert.Null(Play.Data("Marble_16_Buy"));
        Assert.Equal("50", Play.Data("LuckyCoinCount"));   // the round's coin counted once
        Assert.Equal("1001", Play.Data("UseBallCount"));

        Play.Lines.Clear();
        // A replay that reaches the same score again shows no reward popup, because those unlocks
        // are already saved.
        Play.Do("press InGame_Manager Set_Replay");
        Engine.Run(1f);
        InGame_GetScore.Shared.Get_Score(3000);
        Play.BlockReachesDeathLine();
        Engine.Run(4.5f);
        Assert.True(Play.Shown("InGame_Result"));
        Assert.False(Play.Printed("label BallName: "));
    }

    [Fact]
    public void ReviewPromptAt1000Then2000Then3000()
    {
        Play.InGame();
        // Each row gives a score, whether the review prompt shows, and the StarLink value saved
        // afterwards. 999 gives no prompt and no value. 2500 prompts once and saves "1". 1999
        // stays at "1", and 2000 moves it to "2". 3000 moves it to "3", and 9000 prompts no more.
        foreach (var (score, prompt, starLink) in new[] {
            (999, false, null), (2500, true, "1"), (1999, false, "1"), (2000, true, "2"),
            (2999, false, "2"), (3000, true, "3"), (9000, false, "3") })
        {
            Play.Lines.Clear();
            InGame_GetScore.Shared.Get_Score(score);
            Play.BlockReachesDeathLine();
            Engine.Run(4.5f);
            Assert.Equal(prompt, Play.Printed("popup Popup_Review: shown"));
            Assert.Equal(starLink, Play.Data("StarLink"));
            // Each row plays in a fresh round, with 1 s for the replay to load.
            Play.Do("press InGame_Manager Set_Replay");
            Engine.Run(1f);
        }
    }
}
