/*
 * Runs the end-of-round result screen. When enabled, it shows the score, the gems earned and the
 * saved gem total, updates and submits the best score, and credits the round's gems. It then marks
 * the shop when anything is affordable, starts the chain of achievement reward popups, and may
 * show a review prompt at score milestones. Owning double coin, or completing the double-coin
 * purchase, leads to Effect_Double, which shows the round's gems doubled and credits them a second
 * time. Each reward popup calls Show_AchivementsReward_Popup again when it is destroyed, so only
 * one popup is open at a time.
 */
using UnityEngine;

public class InGame_Result : MonoBehaviour
{
    public GameObject m_GameOverTime = null;

    public Shop_MyGem_Controller m_MyGemController = null;
    public UILabel m_MyGem = null;
    public UILabel m_MyShadow = null;
    /// <summary>
    /// Gem total shown on the label; it keeps its previous value when nothing is saved.
    /// </summary>
    int m_MyCurGem = 0;

    public UILabel m_Score = null;
    public UILabel m_ScoreShadow = null;
    public UILabel m_Gem = null;
    public UILabel m_GemShadow = null;

    public GameObject m_AchivementsRewardPopup = null;

    // 2배 버튼, 효과
    public GameObject m_Effect_Double = null;
    public GameObject m_Button_Double = null;
    public GameObject m_Button_Infinite_Double = null;

    public GameObject m_TitleBest = null;
    public UILabel m_BestScore = null;
    public UILabel m_BestScore_Shadow = null;

    public GameObject m_ShopMark = null;
    public UI_Popup_BuyLoding m_UI_Popup_BuyLoding = null;
    public UI_Popup_BuyFailed m_UI_Popup_BuyFailed = null;

    public UI_Popup_Base m_DoubleCoinPopup = null;

    public UI_Popup_Base m_ReviewPopup = null;

    private void OnDestroy()
    {
        // Stops a pending HideDoubleCoinPopup call from firing after the screen has been
        // destroyed.
        CancelInvoke();

        m_GameOverTime = null;

        m_MyGemController = null;
        m_MyGem = null;
        m_MyShadow = null;

        m_Score = null;
        m_ScoreShadow = null;
        m_Gem = null;
        m_GemShadow = null;

        m_AchivementsRewardPopup = null;

        m_Effect_Double = null;
        m_Button_Double = null;
        m_Button_Infinite_Double = null;

        m_TitleBest = null;
        m_BestScore = null;
        m_BestScore_Shadow = null;

        m_ShopMark = null;
        m_UI_Popup_BuyLoding = null;
        m_UI_Popup_BuyFailed = null;
    }

    void OnEnable()
    {
        string _curMyGem = DataManager.Shard.Load_Data("MyGem");
        if (_curMyGem != null)
        {
            m_MyCurGem = int.Parse(_curMyGem);
        }

        // The label is set from the saved value before Add_Gem credits this round's gems below.
        m_MyGem.text = m_MyCurGem.ToString();
        m_MyShadow.text = m_MyGem.text;
        m_Score.text = InGame_GetScore.Shared.Get_CurScore().ToString();
        m_ScoreShadow.text = m_Score.text;

        int _bestScore = 0;
        string _loadScore = DataManager.Shard.Load_Data("BestScore");
        if (_loadScore != null)
        {
            _bestScore = int.Parse(_loadScore);
        }

        // A tie counts as a new best: with 1200 saved and a score of 1200, the best title still
        // shows and the same value is saved again.
        if (InGame_GetScore.Shared.Get_CurScore() >= _bestScore)
        {
            m_TitleBest.SetActive(true);
            m_BestScore.text = "BEST " + m_Score.text;
            m_BestScore_Shadow.text = m_BestScore.text;
            _bestScore = int.Parse(m_Score.text);

            DataManager.Shard.Save_Data("BestScore", m_Score.text);
        }
        else
        {
            m_BestScore.text = "BEST " + _bestScore.ToString();
            m_BestScore_Shadow.text = m_BestScore.text;
        }

        // Submitted on every enable, using the higher of the saved best and the current score.
        GameCenterManager.GetInstance().Set_LeaderBoard_Score(_bestScore);

        m_Gem.text = InGame_GetGem.Shared.Get_CurGem().ToString();
        m_GemShadow.text = m_Gem.text;

        // Credits the round's gems once; Effect_Double credits them again when double coin is
        // owned.
        m_MyGemController.Add_Gem(InGame_GetGem.Shared.Get_CurGem());

        if (m_GameOverTime.activeSelf == true)
        {
            m_GameOverTime.SetActive(false);
        }

        // Players who own double coin get the doubling as soon as the screen opens.
        if (COMMON.Common.Shared.m_isDoublCoin == true)
        {
            Effect_Double();
        }

        // 상점 상품 구매 가능한지 Check
        bool _isCheck = false;

        // The checks stop at the first true result, in this order: ball, device, item and upgrade
        // prices, then free gems.
        _isCheck = PriceManager.Shared.Get_IsCheck_Ball_Price();

        if (_isCheck == false)
        {
            _isCheck = PriceManager.Shared.Get_IsCheck_Device_Price();
        }

        if (_isCheck == false)
        {
            _isCheck = PriceManager.Shared.Get_IsCheck_Item_Price();
        }

        if (_isCheck == false)
        {
            _isCheck = PriceManager.Shared.Get_IsCheck_UpGrade_Price();
        }

        if (_isCheck == false)
        {
            _isCheck = PriceManager.Shared.Get_IsCheck_FreeGem();
        }

        if (_isCheck == true)
        {
            m_ShopMark.SetActive(true);
        }

        Show_AchivementsReward_Popup();


        // Review milestones advance one step per enable: with nothing saved, a score of 1000 or
        // more saves "1" and shows the popup, then 2000 moves it to "2" and 3000 to "3". A first
        // score of 2500 only reaches "1", so the next step needs another game. Any other saved
        // value matches no branch and shows nothing.
        string _StarLink = DataManager.Shard.Load_Data("StarLink");
        if (_StarLink == null)
        {
            if (int.Parse(m_Score.text) >= 1000)
            {
                DataManager.Shard.Save_Data("StarLink", "1");
                m_ReviewPopup.Show_Popup();
            }
        }
        else if (_StarLink.Equals("1"))
        {
            if (int.Parse(m_Score.text) >= 2000)
            {
                DataManager.Shard.Save_Data("StarLink", "2");
                m_ReviewPopup.Show_Popup();
            }
        }
        else if (_StarLink.Equals("2"))
        {
            if (int.Parse(m_Score.text) >= 3000)
            {
                DataManager.Shard.Save_Data("StarLink", "3");
                m_ReviewPopup.Show_Popup();
            }
        }
    }

    public void Result_AniEnd()
    {
        // Sets the manager's result-animation-ended flag; this class never reads it.
        InGame_Manager.Shared.m_isResultAniEnd = true;
    }

    public void Result_Sound()
    {
        SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_ResultShow);
    }

    /// <summary>
    /// Checks the rewards in a fixed order (twin, heart, clover, dog, developer hand, pirates cap,
    /// light up, armor). It spawns a popup for the first check that returns true and then returns.
    /// The popup calls back here when it is destroyed, so the next reward gets its turn.
    /// </summary>
    public void Show_AchivementsReward_Popup()
    {
        bool _isCheck = false;
        _isCheck = GameCenterManager.GetInstance().Get_isBall_Twin(InGame_GetScore.Shared.Get_CurScore());
        if (_isCheck == true)
        {
            // Each popup is a new copy parented under the UI Root object. Scale and position are
            // reset after SetParent because parenting keeps the world transform, which changes the
            // local values.
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            // The InGame_PopupAchivements component must sit on the copy's first child.
            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Twin, COMMON.eDeviceType.eDevice_Non);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isBall_Heart(InGame_Manager.Shared.Get_Level());
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Heart, COMMON.eDeviceType.eDevice_Non);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isBall_Clover(InGame_Manager.Shared.m_CurLuckyCoin);
        // The round's coins are added to the saved total once, not again on each call back.
        InGame_Manager.Shared.m_CurLuckyCoin = 0;
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Clover, COMMON.eDeviceType.eDevice_Non);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isBall_Dog(InGame_GetScore.Shared.Get_CurScore());
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Dog, COMMON.eDeviceType.eDevice_Non);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isDevice_DeveloperHand(InGame_GetScore.Shared.Get_CurScore());
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Non, COMMON.eDeviceType.eDevice_DeveloperHand);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isDevice_PiratesCap(InGame_Manager.Shared.m_UseBallCount);
        // Reset right after the check, as the lucky coin count is above, so later call-backs pass
        // zero.
        InGame_Manager.Shared.m_UseBallCount = 0;
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Non, COMMON.eDeviceType.eDevice_PiratesCap);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isDevice_LightUp(InGame_GetScore.Shared.Get_CurScore());
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Non, COMMON.eDeviceType.eDevice_LightUp);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }

        _isCheck = GameCenterManager.GetInstance().Get_isDevice_Armor(InGame_Manager.Shared.Get_Level());
        if (_isCheck == true)
        {
            GameObject _AchivementsRewardPopup = (GameObject)Instantiate(m_AchivementsRewardPopup);
            _AchivementsRewardPopup.transform.SetParent(GameObject.Find("UI Root").transform);
            _AchivementsRewardPopup.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            _AchivementsRewardPopup.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            InGame_PopupAchivements _InGame_PopupAchivements = _AchivementsRewardPopup.transform.GetChild(0).GetComponent<InGame_PopupAchivements>();
            _InGame_PopupAchivements.Set_Item(COMMON.eBallType.eBall_Non, COMMON.eDeviceType.eDevice_Armor);
            _InGame_PopupAchivements.Show_Popup();
            return;
        }
    }

    public void Set_Video_Double()
    {
        // Only starts the rewarded ad; this method does no reward handling.
        AdsManager.GetInstance().Show_UnityRewardAd();
    }

    public void Effect_Double()
    {
        // Switching the effect off and on restarts it even if it is already active.
        m_Effect_Double.SetActive(false);
        m_Effect_Double.SetActive(true);

        // Example: with 15 gems this round the label shows 30, and together with the 15 credited
        // on enable, the Add_Gem below brings the total credit to 30.
        m_Gem.text = (InGame_GetGem.Shared.Get_CurGem() * 2).ToString();
        m_GemShadow.text = m_Gem.text;

        m_MyGemController.Add_Gem(InGame_GetGem.Shared.Get_CurGem());

        Vector3 _gemParentPos = m_Gem.transform.parent.transform.localPosition;
        // Moves the gem group to x 0 and keeps its y and z.
        m_Gem.transform.parent.transform.localPosition = new Vector3(0.0f, _gemParentPos.y, _gemParentPos.z);

        // Both double buttons are hidden, so the doubling cannot be offered again on this screen.
        m_Button_Double.SetActive(false);
        m_Button_Infinite_Double.SetActive(false);

        SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
    }

    public void Get_DoubleCoin()
    {
        // Double coin is already owned, so no purchase is started.
        if (COMMON.Common.Shared.m_isDoublCoin == true)
        {
            return;
        }

        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        // The loading popup stays up until Hide_BuyLoding is called.
        m_UI_Popup_BuyLoding.Show_Popup();

        IAPManager.GetInstance().Buy_DoubleCoin();
    }

    public void Shop_Buy_DoubleCoin_Complete()
    {
        // Applies the doubling at once, then stores the double-coin and no-banner flags both in
        // memory and in saved data.
        Effect_Double();
        DataManager.Shard.Save_Data("DoubleCoin", "true");
        COMMON.Common.Shared.m_isDoublCoin = true;
        COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        // Invoke finds the method by its name string, so renaming HideDoubleCoinPopup would make
        // this delayed call do nothing.
        Invoke("HideDoubleCoinPopup", 1.0f);
    }

    void HideDoubleCoinPopup()
    {
        m_DoubleCoinPopup.Hide_Popup();
    }

    public void Hide_BuyLoding()
    {
        m_UI_Popup_BuyLoding.Hide_Popup();
    }

    public void Show_BuyFailed()
    {
        m_UI_Popup_BuyFailed.Set_BuyFailedText();
        m_UI_Popup_BuyFailed.Show_Popup();
    }

    public void Show_Ranking()
    {
        GameCenterManager.GetInstance().Show_LeaderBoard();
    }

    public void Show_StarLink()
    {
        // Opens the app's store page.
        Application.OpenURL(
            "https://play.google.com/store/apps/details?id=com.sellarel.droball");
        // Saving "True" puts StarLink outside the "1", "2" and "3" branches in OnEnable, so the
        // review prompt does not show again.
        DataManager.Shard.Save_Data("StarLink", "True");
    }
}
