/*
 * Runs the gem shop screen: free gems earned by watching rewarded ads, six gem packs and a
 * double-coin purchase bought through IAPManager, and the popups around those purchases. Awake
 * loads the number of free rewards left and shows it as "count/3". Set_FreeGem_Video starts an ad,
 * and Get_Gem_Video pays the reward out. Each Get_Gem_N or Get_DoubleCoin opens the loading popup
 * before asking IAPManager to buy, and the matching _Complete method grants the reward. Gems go
 * through Shop_MyGem_Controller, and flags are written both to COMMON.Common.Shared and to
 * DataManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Gem_Manager : MonoBehaviour
{
    public GameObject       m_ShopFreeMark;
    public UILabel          m_FreeText;
    public UILabel          m_FreeTextShadow;
    public GameObject       m_FreeEffect;
    /// <summary>
    /// Free rewards left; Get_Gem_Video pays only while this is above zero, and the free mark hides
    /// when it reaches zero.
    /// </summary>
    private int             m_FreeGemCount;

    /// <summary>
    /// One effect per pack, indexed 0 to 5 for packs 1 to 6, so the list needs at least six
    /// entries.
    /// </summary>
    public List<GameObject> m_GemBuyEffectList = new List<GameObject>();

    public UI_Popup_BuyLoding   m_UI_Popup_BuyLoding;
    public UI_Popup_BuyFailed   m_UI_Popup_BuyFailed;

    private static Shop_Gem_Manager m_Instance = null;
    public static Shop_Gem_Manager Shared
    {
        get { return m_Instance; }
    }

    public GameObject               m_InfiniteDoubleGem;
    public GameObject               m_InfiniteDoubleGem_Effect;
    public UI_Popup_Base            m_DoubleCoinPopup;

    private LanguageManager         m_LanguageManager;
    private void OnDestroy()
    {
        m_ShopFreeMark              = null;
        m_FreeText                  = null;
        m_FreeTextShadow            = null;
        m_FreeEffect                = null;
        m_UI_Popup_BuyLoding        = null;
        m_UI_Popup_BuyFailed        = null;
        m_InfiniteDoubleGem         = null;
        m_InfiniteDoubleGem_Effect  = null;
        m_DoubleCoinPopup           = null;
        m_GemBuyEffectList.Clear();
        m_GemBuyEffectList          = null;
        m_LanguageManager           = null;
        m_Instance = null;
    }
    void Awake()
    {
        m_Instance = this;
        // Registers the gem shop as the current scene with the Android button handler.
        AndroidButton_Manager.GetInstance().SetSceneState(global::COMMON.eSceneType.eShop_Gem);

        m_LanguageManager = LanguageManager.GetInstance();

        m_FreeGemCount = 0;
        // No stored value means a count of 0; a stored value that is not an integer makes
        // int.Parse throw.
        string str = DataManager.Shard.Load_Data("FreeGemCount");
        
        if (str != null)
            m_FreeGemCount = int.Parse(str);

        m_FreeText.text = m_LanguageManager.GetWord("#Shop_Gem_Free") + "\n" + m_FreeGemCount.ToString() + "/3";
        m_FreeTextShadow.text = m_FreeText.text;

        // Only a count above zero turns the free mark on; nothing in Awake turns it off.
        if (m_FreeGemCount > 0)
            m_ShopFreeMark.SetActive(true);

        // A player who already owns double coins no longer sees that offer.
        if (global::COMMON.Common.Shared.m_isDoublCoin)
            m_InfiniteDoubleGem.SetActive(false);
    }

    public void Scene_Shop()
    {
        // Goes back to the shop sub-screen the player came from when it is one of these four, and
        // otherwise to the main shop.
        if (global::COMMON.Common.Shared.m_prevSceneType == global::COMMON.eSceneType.eShop_Ball ||
            global::COMMON.Common.Shared.m_prevSceneType == global::COMMON.eSceneType.eShop_Device ||
            global::COMMON.Common.Shared.m_prevSceneType == global::COMMON.eSceneType.eShop_UpGrade ||
            global::COMMON.Common.Shared.m_prevSceneType == global::COMMON.eSceneType.eShop_Item)
            UI_SceneChange.Shared.Set_SceneChange(global::COMMON.Common.Shared.m_prevSceneType);
        else UI_SceneChange.Shared.Set_SceneChange(global::COMMON.eSceneType.eShop);
    }

    //================================================
    // 프리미엄 Gem
    public void Set_FreeGem_Video()
    {
        // No ad is shown once the free count is used up.
        if (m_FreeGemCount > 0)
            AdsManager.GetInstance().Show_UnityRewardAd();
    }
    public void Get_Gem_Video()
    {
        // Repeats the count check, so a call with no free rewards left pays nothing.
        if (m_FreeGemCount > 0)
        {
            m_FreeGemCount--;
            DataManager.Shard.Save_Data("FreeGemCount", m_FreeGemCount.ToString());
            Shop_MyGem_Controller.Shared.Add_Gem(100);
            // Saves a time twelve hours ahead, as DateTime ticks, under "FreeGemTime".
            DataManager.Shard.Save_Data("FreeGemTime", System.DateTime.Now.AddHours(12.0).Ticks.ToString());

            m_FreeText.text = m_LanguageManager.GetWord("#Shop_Gem_Free") + "\n" + m_FreeGemCount.ToString() + "/3";
            m_FreeTextShadow.text = m_FreeText.text;

            // Off then on enables the effect afresh even if it is still active.
            m_FreeEffect.SetActive(false);
            m_FreeEffect.SetActive(true);

            if (m_FreeGemCount <= 0)
                m_ShopFreeMark.SetActive(false);

            SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
        }
    }

    //================================================
    // 젬 구매
    public void Get_Gem_1()
    {
        // The loading popup is opened before the store request, so it is already up while the
        // purchase runs.
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_1();
    }
    public void Get_Gem_2()
    {
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_2();
    }
    public void Get_Gem_3()
    {
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_3();
    }
    public void Get_Gem_4()
    {
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_4();
    }
    public void Get_Gem_5()
    {
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_5();
    }
    public void Get_Gem_6()
    {
        m_UI_Popup_BuyLoding.Set_BuyLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().Buy_Gem_6();
    }
    public void Get_DoubleCoin()
    {
        // Offered only while double coins are not owned, so this path cannot buy them a second
        // time.
        if (!global::COMMON.Common.Shared.m_isDoublCoin)
        {
            m_UI_Popup_BuyLoding.Set_BuyLodingText();
            m_UI_Popup_BuyLoding.Show_Popup();
            IAPManager.GetInstance().Buy_DoubleCoin();
        }
    }
    public void Shop_Buy_Gem_1_Complete()
    {
        // Every pack also turns off banner ads, both in memory and in storage. Example: pack 1
        // adds 2000 gems and replays m_GemBuyEffectList[0].
        Shop_MyGem_Controller.Shared.Add_Gem(2000);
        m_GemBuyEffectList[0].SetActive(false);
        m_GemBuyEffectList[0].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_Gem_2_Complete()
    {
        Shop_MyGem_Controller.Shared.Add_Gem(8800);
        m_GemBuyEffectList[1].SetActive(false);
        m_GemBuyEffectList[1].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_Gem_3_Complete()
    {
        Shop_MyGem_Controller.Shared.Add_Gem(24000);
        m_GemBuyEffectList[2].SetActive(false);
        m_GemBuyEffectList[2].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_Gem_4_Complete()
    {
        Shop_MyGem_Controller.Shared.Add_Gem(51000);
        m_GemBuyEffectList[3].SetActive(false);
        m_GemBuyEffectList[3].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_Gem_5_Complete()
    {
        Shop_MyGem_Controller.Shared.Add_Gem(108000);
        m_GemBuyEffectList[4].SetActive(false);
        m_GemBuyEffectList[4].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_Gem_6_Complete()
    {
        Shop_MyGem_Controller.Shared.Add_Gem(252000);
        m_GemBuyEffectList[5].SetActive(false);
        m_GemBuyEffectList[5].SetActive(true);

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);
    }
    public void Shop_Buy_DoubleCoin_Complete()
    {
        // Hides the offer and plays its effect, then saves "DoubleCoin" and sets the in-memory
        // flag that Awake and Get_DoubleCoin check.
        m_InfiniteDoubleGem.SetActive(false);
        m_InfiniteDoubleGem_Effect.SetActive(true);
        DataManager.Shard.Save_Data("DoubleCoin", "true");
        global::COMMON.Common.Shared.m_isDoublCoin = true;

        global::COMMON.Common.Shared.m_isNoBannerAds = true;
        DataManager.Shard.Save_Data("NoBannerAds", "True");
        SoundManager.GetInstance().Play_SE(global::COMMON.eSE.eSE_GetMiniGameReward);

        // Invoke finds the method by its name string, so renaming HideDoubleCoinPopup stops the
        // popup from closing; here it closes one second after the reward.
        Invoke("HideDoubleCoinPopup", 1.0f);
    }
    private void HideDoubleCoinPopup()
    {
        m_DoubleCoinPopup.Hide_Popup();
    }

    public void Hide_BuyLoding()
    {
        // Closes the loading popup that the Get_ methods open.
        m_UI_Popup_BuyLoding.Hide_Popup();
    }
    public void Show_BuyFailed()
    {
        // Sets the failure text before the popup is shown.
        m_UI_Popup_BuyFailed.Set_BuyFailedText();
        m_UI_Popup_BuyFailed.Show_Popup();
    }
}
