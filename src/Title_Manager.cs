/*
 * Runs the title screen: it starts music, ads and login, shows a shop marker when any category is
 * flagged, and backs the title buttons. Awake publishes the instance through Shared and OnDestroy
 * clears it, so Shared is only set while this object exists. Restore shows the loading popup
 * before it asks IAPManager to restore. Hide_BuyLoding closes that popup, and Show_BuyFailed shows
 * the result popup with the restore-complete text.
 */
using COMMON;
using UnityEngine;

public class Title_Manager : MonoBehaviour
{
    private static Title_Manager m_Instance = null;

    public UI_Popup_Base m_OptionPopup;
    public UI_Popup_Base m_OptionPopup_Android;

    public UI_Popup_Base m_ExitPopup;
    public GameObject m_ShopMark;

    public UI_Popup_BuyLoding m_UI_Popup_BuyLoding;
    public UI_Popup_BuyFailed m_UI_Popup_BuyFailed;

    public static Title_Manager Shared
    {
        get
        {
            return m_Instance;
        }
    }

    private void OnDestroy()
    {
        m_OptionPopup = null;
        m_OptionPopup_Android = null;
        m_ExitPopup = null;
        m_ShopMark = null;
        m_UI_Popup_BuyLoding = null;
        m_UI_Popup_BuyFailed = null;
        m_Instance = null;
    }

    private void Awake()
    {
        m_Instance = this;
        AndroidButton_Manager.GetInstance().SetSceneState(eSceneType.eTitle);

        SoundManager.GetInstance().Play_MainMenu_BGM();

        // The five checks stop at the first true answer, because the marker only needs to know
        // whether any category has something flagged.
        bool IsBuy = false;
        IsBuy = PriceManager.Shared.Get_IsCheck_Ball_Price();
        if (IsBuy == false)
            IsBuy = PriceManager.Shared.Get_IsCheck_Device_Price();
        if (IsBuy == false)
            IsBuy = PriceManager.Shared.Get_IsCheck_Item_Price();
        if (IsBuy == false)
            IsBuy = PriceManager.Shared.Get_IsCheck_UpGrade_Price();
        if (IsBuy == false)
            IsBuy = PriceManager.Shared.Get_IsCheck_FreeGem();
        if(IsBuy == true)
            m_ShopMark.SetActive(true);
        // Only presence matters: any value stored under DoubleCoin, whatever its content, turns
        // the double-coin flag on.
        if (DataManager.Shard.Load_Data("DoubleCoin") != null)
        {
            Common.Shared.m_isDoublCoin = true;
        }

        AdsManager.GetInstance().RequestBannerAd();
        AdsManager.GetInstance().ShowBannerAd();

        // Seeds FreeGemCount with 3 only when no value exists; an existing value is never
        // overwritten.
        if (DataManager.Shard.Load_Data("FreeGemCount") == null)
        {
            DataManager.Shard.Save_Data("FreeGemCount", "3");
        }
        GameCenterManager.GetInstance().LogIn();
    }

    public void Play()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eInGame);
    }

    public void Show_OptionPopup()
    {
        m_OptionPopup_Android.Show_Popup();
    }

    public void Scene_Shop()
    {
        UI_SceneChange.Shared.Set_SceneChange(eSceneType.eShop);
    }

    public void Show_ExitPopup()
    {
        m_ExitPopup.Show_Popup();
    }

    public void App_Exit()
    {
        Application.Quit();
    }

    public bool Get_IsShowExitPopup()
    {
        // Reads the popup's parent because Show_Popup activates that parent, and UI_Popup_Base
        // deactivates or destroys it when hiding ends.
        return m_ExitPopup.transform.parent.gameObject.activeSelf;
    }

    public void Show_Ranking()
    {
        GameCenterManager.GetInstance().Show_LeaderBoard();
    }

    public void Show_Achivements()
    {
        GameCenterManager.GetInstance().Show_Achivement();
    }

    public void Show_StarLink()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.sellarel.droball");
        // Records that the link was opened by saving the string True under StarLink.
        DataManager.Shard.Save_Data("StarLink","True");
    }

    public void Restore()
    {
        // The text is set before the popup is shown and before the restore request starts, so the
        // label is already correct when the popup appears.
        m_UI_Popup_BuyLoding.Set_RestoreLodingText();
        m_UI_Popup_BuyLoding.Show_Popup();
        IAPManager.GetInstance().RestorePurchases();
    }

    public void Hide_BuyLoding()
    {
        m_UI_Popup_BuyLoding.Hide_Popup();
    }

    public void Show_BuyFailed()
    {
        m_UI_Popup_BuyFailed.Set_RestoreCompleteText();
        m_UI_Popup_BuyFailed.Show_Popup();
    }
}
