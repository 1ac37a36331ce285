/*
 * Bridges the game to Google Play Games through Unity's Social API. Awake activates the platform
 * and keeps the object alive across scenes, after which sign-in, leaderboard and achievement calls
 * go through Social or PlayGamesPlatform. Each Get_is* method checks a threshold and reports the
 * matching achievement as fully complete. On the first success it also writes a "_Buy" key through
 * DataManager, so the reward item counts as owned. Those methods return true only the first time
 * the reward is granted, so callers can show an unlock once. GetInstance finds the scene object
 * lazily because Awake never assigns the static instance.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using System;

public class GameCenterManager : MonoBehaviour
{
    private COMMON.Common m_Common;
    private DataManager m_DataManager;

    /// <summary>
    /// Makes LogIn try to authenticate at most once per object lifetime, even if that first try
    /// fails.
    /// </summary>
    private bool _isFirstLoginCheck = false;

    void OnDestroy()
    {
        m_Common = null;
        m_DataManager = null;

        // Clears the static reference so the next GetInstance call searches the scene again.
        instance = null;
    }

    void Awake()
    {
        // Keeps this object, and the platform set up below, alive across scene loads.
        DontDestroyOnLoad(gameObject);

        m_Common = COMMON.Common.Shared;
        m_DataManager = DataManager.Shard;

        // Uses the default client configuration; InitializeInstance runs before Activate so the
        // activated platform uses it.
        var config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
        .Build();

        GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;
        // Activate the Google Play Games platform
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public void Debug()
    {
    }

    public void LogIn()
    {
        if (_isFirstLoginCheck == false)
        {
            _isFirstLoginCheck = true;
            // The result is ignored, and a failed sign-in is not retried here because the flag is
            // already set.
            Social.localUser.Authenticate((bool success, string _log) =>
            {
                if (success)
                {
                }
                else
                {
                }
            });
        }
        
    }

    public void Show_LeaderBoard()
    {
        // When signed out, it authenticates first and opens the leaderboard only from the success
        // callback; the return keeps the UI from opening before sign-in finishes.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });

            return;
        }
        Social.ShowLeaderboardUI();
    }

    

    public void Set_LeaderBoard_Score(int _bestScore)
    {
        // Scores reported while signed out are dropped, not queued, and the callback result is
        // ignored.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(_bestScore, GPGSIds.leaderboard, (bool success) =>
            {
                if (success)
                {
                }
                else
                {
                }
            });
        }
    }

    public void Show_Achivement()
    {
        // Same sign-in-then-show flow as Show_LeaderBoard, for the achievements screen.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowAchievementsUI();
                }
            });

            return;
        }
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// 도전과제 - 쌍둥이
    /// 스코어가 "500" 이상일 때
    /// </summary>
    /// <param name="_score"></param>
    public bool Get_isBall_Twin(int _score)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Marble_" + 5 + "_Buy");
        // Example: a score of 600 reports the achievement on every call. It returns true and saves
        // the key the first time, then returns false afterwards because data was read before the
        // save. A score of 499 reports nothing and returns false.
        if (_score >= 500)
        {
            string achievementID = GPGSIds.achievement_score_500;
            // Progress 100 marks the achievement complete; the null callback means the outcome is
            // not checked, and the report repeats on every qualifying call.
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }

            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Marble_" + 5 + "_Buy", "True");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 도전과제 - 하트
    /// 스테이지가 "10" 이상일 때
    /// </summary>
    /// <param name="_level"></param>
    public bool Get_isBall_Heart(int _level)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Marble_" + 16 + "_Buy");

        // Same pattern as Get_isBall_Twin with stage 10 and key Marble_16_Buy; stage 9 returns
        // false without reporting.
        if (_level >= 10)
        {
            string achievementID = GPGSIds.achievement_level_10;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Marble_" + 16 + "_Buy", "True");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 도전과제 - 네잎 클로버
    /// 총 행운 코인 50개 획득
    /// </summary>
    /// <param name="_AddLuckyCoin"></param>
    public bool Get_isBall_Clover(int _AddLuckyCoin)
    {
        // The running lucky-coin total is stored as text under LuckyCoinCount and grows on every
        // call, even after the unlock.
        int AddLuckyCoinCount = 0;
        string LuckyCoinsCount = m_DataManager.Load_Data("LuckyCoinCount");
        if (LuckyCoinsCount != null)
        {
            // int.Parse throws FormatException if the stored text is not an integer.
            AddLuckyCoinCount = int.Parse(LuckyCoinsCount);
        }
        AddLuckyCoinCount += _AddLuckyCoin;
        m_DataManager.Save_Data("LuckyCoinCount", AddLuckyCoinCount.ToString());

        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Marble_" + 18 + "_Buy");

        // Example: a stored 45 plus 7 gives 52, which is saved and passes 50, so the achievement
        // is reported and Marble_18_Buy is written if absent.
        if (AddLuckyCoinCount >= 50)
        {
            string achievementID = GPGSIds.achievement_luckycoin_50;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Marble_" + 18 + "_Buy", "True");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 도전과제 - 애완견
    /// 스코어가 "3000" 이상일 때 
    /// </summary>
    /// <param name="_score"></param>
    public bool Get_isBall_Dog(int _score)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Marble_" + 27 + "_Buy");
        // Same once-only grant as the other score checks, with threshold 3000 and key
        // Marble_27_Buy.
        if (_score >= 3000)
        {
            string achievementID = GPGSIds.achievement_score_3000;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Marble_" + 27 + "_Buy", "True");
            return true;
        }

        return false;
    }

    // Device =================================================
    /// <summary>
    /// 도전과제 - 개발자의 손
    /// 스코어가 "2000" 이상일 때
    /// </summary>
    /// <param name="_score"></param>
    public bool Get_isDevice_DeveloperHand(int _score)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Device_" + 4 + "_Buy");

        // Device rewards use Device_ keys; a score of 2000 also passes the 1000 and 500 checks, so
        // several unlocks can fire for one score if all are called.
        if (_score >= 2000)
        {
            string achievementID = GPGSIds.achievement_score_2000;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Device_" + 4 + "_Buy", "True");
            return true;
        }

        return false;
    }

    /// <summary>
    /// 도전과제 - 해적의 모자
    /// 총 공 1000개 사용
    /// </summary>
    /// <param name="_AddUseBallCount"></param>
    public bool Get_isDevice_PiratesCap(int _AddUseBallCount)
    {
        // Mirrors Get_isBall_Clover: the used-ball total under UseBallCount accumulates across
        // calls and sessions before the 1000 check.
        int AddUseBallCount = 0;
        string UseBallsCount = m_DataManager.Load_Data("UseBallCount");
        if (UseBallsCount != null)
        {
            AddUseBallCount = int.Parse(UseBallsCount);
        }
        AddUseBallCount += _AddUseBallCount;
        m_DataManager.Save_Data("UseBallCount", AddUseBallCount.ToString());

        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Device_" + 10 + "_Buy");
        // Example: a stored 990 plus 15 gives 1005, which writes Device_10_Buy on the first such
        // call.
        if (AddUseBallCount >= 1000)
        {
            string achievementID = GPGSIds.achievement_ball_1000;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);

            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Device_" + 10 + "_Buy", "True");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 도전과제 - 발광머리
    /// 스코어가 "1000" 이상일 때
    /// </summary>
    /// <param name="_score"></param>
    public bool Get_isDevice_LightUp(int _score)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Device_" + 17 + "_Buy");

        // Threshold 1000 with key Device_17_Buy; the report runs before the owned check, so it
        // repeats on later qualifying calls.
        if (_score >= 1000)
        {
            string achievementID = GPGSIds.achievement_score_1000;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);
            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Device_" + 17 + "_Buy", "True");
            return true;
        }
        return false;
    }

    /// <summary>
    /// 도전과제 - 방호복
    /// 스테이지 15 이상 도달했을 때
    /// </summary>
    /// <param name="_level"></param>
    public bool Get_isDevice_Armor(int _level)
    {
        // 이미 잠금해제 했는지 여부
        string data = m_DataManager.Load_Data("Device_" + 23 + "_Buy");

        // Stage 15 writes Device_23_Buy, while stage 10 alone writes only the heart marble key.
        if (_level >= 15)
        {
            string achievementID = GPGSIds.achievement_level_15;
            GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(achievementID, 100.0f, null);
            // 이미 잠금해제 했다면..
            if (data != null)
            {
                return false;
            }
            // 이미 잠금해제 했는지 여부
            m_DataManager.Save_Data("Device_" + 23 + "_Buy", "True");
            return true;
        }
        return false;
    }
    
    private static GameCenterManager instance = null;
    public static GameCenterManager GetInstance()
    {
        // Unity's overloaded bool treats a destroyed object as false, so a stale reference also
        // triggers a new search; the result is null when no GameCenterManager exists in the loaded
        // scenes.
        if (!instance)
        {
            instance = FindObjectOfType(typeof(GameCenterManager)) as GameCenterManager;
        }
        return instance;

    }

}
