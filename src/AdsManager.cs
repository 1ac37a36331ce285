using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using COMMON;

public class AdsManager : MonoBehaviour {

    BannerView m_BannerView;
    DataManager m_DataManager;
    Common m_Common;
    static AdsManager instance;

    public bool m_isPlaying_Video = false;

    public static AdsManager GetInstance()
    {
        if (!instance)
        {
            instance = (AdsManager)FindObjectOfType(typeof(AdsManager));

            if (!instance)
            {
                Debug.LogError("Singleton Error");
            }
        }
        return instance;
    }

    void OnDestroy()
    {
        m_BannerView = null;
        m_DataManager = null;
        m_Common = null;
        instance = null;
    }

    void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        instance = this;
     

        m_DataManager = DataManager.Shard;
        m_Common = Common.Shared;

        if (!m_Common.m_isNoBannerAds)
        {
            string BonusCheck =
            m_DataManager.Load_Data("NoBannerAds");

            if (BonusCheck != null)
            {
                m_Common.m_isNoBannerAds = true;
            }
        }

    }

    public void RequestBannerAd()
    {
        if (m_BannerView == null)
        {
            string adUnitId = string.Empty;

#if UNITY_ANDROID
            adUnitId = "ca-app-pub-0000000000000000/0000000000";
#endif
            m_BannerView = new BannerView
            (
                adUnitId,
                GoogleMobileAds.Api.AdSize.SmartBanner,
                0,
                Screen.height / Mathf.Max(1, Mathf.RoundToInt(Screen.dpi / 160f)) - AdSize.Banner.Height
                );

            AdRequest request = new AdRequest.Builder().Build();
            m_BannerView.LoadAd(request);
        }            
    }

    /// <summary>
    /// 배너광고 호출
    /// </summary>
    public void ShowBannerAd()
    {
        if (!Common.Shared.m_isNoBannerAds)
        {
            string m_check = m_DataManager.Load_Data("NoBannerAds");

            if (m_check == null)
                m_BannerView.Show();
            else
                m_BannerView.Hide();
        }
        else
        {
            m_BannerView.Hide();
        }
    }

    public void HideBannerAd()
    {
        if (m_BannerView != null)
        {
            m_BannerView.Hide();
        }
    }

    /// <summary>
    /// Unity Reward Video 광고 호출함수
    /// </summary>
    public void Show_UnityRewardAd()
    {
        if (!m_isPlaying_Video)
        {
            if (Advertisement.IsReady())
            {
                m_isPlaying_Video = true;
                Advertisement.Show("rewardedVideo", new ShowOptions
                {
                    resultCallback = HandleAdResult
                });
            }
            else
            {
                eSceneType m_State =
                            AndroidButton_Manager.GetInstance().GetSceneState();
                if (m_State == eSceneType.eInGame)
                {
                    GameObject m_object =
                    GameObject.Find("GameOver_Time");
                    if (m_object != null)
                        m_object.SendMessage("Set_GameOverContinue");

                    GameObject m_Result = GameObject.Find("InGame_Result");
                    if (m_Result != null)
                        m_Result.SendMessage("Effect_Double");
                }
                else if (m_State == eSceneType.eShop_Gem)
                {
                    GameObject m_Manager = 
                        GameObject.Find("Shop_Gem_Manager");

                    if (m_Manager != null)
                        m_Manager.SendMessage("Get_Gem_Video");
                }

                m_isPlaying_Video = false;
            }
        }
    }

    public void Show_UnityAd()
    {
        if (Advertisement.IsReady())
        {
            // A plain ad pays nothing: its answer only frees the next video.
            Advertisement.Show("video", new ShowOptions
            {
                resultCallback = result => m_isPlaying_Video = false
            });

            m_isPlaying_Video = true;
        }
    }

    private void HandleAdResult(ShowResult result)
    {
        if (m_isPlaying_Video)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    eSceneType m_State =
                                AndroidButton_Manager.GetInstance().GetSceneState();

                    if (m_State == eSceneType.eInGame)
                    {
                        GameObject m_object =
                        GameObject.Find("GameOver_Time");
                        if (m_object != null)
                            m_object.SendMessage("Set_GameOverContinue");

                        GameObject m_Result = GameObject.Find("InGame_Result");
                        if (m_Result != null)
                            m_Result.SendMessage("Effect_Double");
                    }
                    else if (m_State == eSceneType.eShop_Gem)
                    {
                        GameObject m_Manager = GameObject.Find("Shop_Gem_Manager");

                        if (m_Manager != null)
                            m_Manager.SendMessage("Get_Gem_Video");
                    }

                    m_isPlaying_Video = false;
                    break;

                case ShowResult.Skipped:
                    m_isPlaying_Video = false;
                    break;

                case ShowResult.Failed:
                    m_isPlaying_Video = false;
                    break;
            }
        }
    }
}
