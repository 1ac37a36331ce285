/*
 * Runs an upgrade shop screen. Choosing an upgrade type shows its icon, localized texts, level bar
 * and next price, and buying spends gems, stores the new level and redraws the screen. Set_UpGrade
 * records the chosen type in m_UpGradeType, and Buy_UpGrade reads it, so a type must be chosen
 * before a purchase. Levels are kept as strings under per-type keys through DataManager, parsed as
 * ints and capped at 10. When gem payment fails, the player is sent to the gem shop scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UpGrade_Manager : MonoBehaviour
{
	/// <summary>
	/// Each button carries its own m_UpGradeType. In Set_UpGrade the button whose type matches the
	/// chosen one fills the info panel, and every other button is switched off.
	/// </summary>
	public List<UpGrade_Button> m_UpGrade_ButtonList = new List<UpGrade_Button>();
	/// <summary>
	/// Icons are indexed 0 to 8 in the order of the switch in Set_UpGrade. Set_UpGradeInfo receives
	/// that index as _iconIndex.
	/// </summary>
	public List<GameObject> m_Data_IconList          = new List<GameObject>();
	public UILabel m_Title                 = null;
	public UILabel m_TitleShadow           = null;
	public UILabel m_Text                  = null;
	public UILabel m_TextShadow            = null;
	public UILabel m_Text_Sub              = null;
	public UILabel m_TextShadow_Sub        = null;

    /// <summary>
    /// Bar segments pair by index with m_UpGradeBarShadowList. Both lists need at least as many
    /// entries as the stored level, which can be up to 10.
    /// </summary>
    public List<UI2DSprite>    m_UpGradeBarList       = new List<UI2DSprite>();
    public List<GameObject>    m_UpGradeBarShadowList = new List<GameObject>();
    /// <summary>
    /// The Pop sprite marks bought levels, and m_UpGradeBar_Push marks levels not yet bought.
    /// </summary>
    public Sprite              m_UpGradeBar_Pop       = null;
    public Sprite              m_UpGradeBar_Push      = null;
    public UpGrade_EffectList  m_UpGrade_EffectList   = null;

    public GameObject m_UpGrade_Icon              = null;
    public UILabel m_UpGrade_Price                = null;
    public UILabel m_UpGrade_PriceShadow          = null;


    /// <summary>
    /// Set by Set_UpGrade, then read by Buy_UpGrade and by Get_PriceList calls to pick the key and
    /// price list.
    /// </summary>
    COMMON.eUpGradeType   m_UpGradeType;
    /// <summary>
    /// Holds the most recently awakened instance, which Shared exposes. OnDestroy sets it back to
    /// null.
    /// </summary>
    static UpGrade_Manager m_Instance = null;
    public static UpGrade_Manager Shared
    {
        get { return m_Instance; }
    }
    DataManager m_DataManager = null;
    SoundManager m_SoundManager = null;
    LanguageManager m_LanguageManager = null;

    /// <summary>
    /// Empties the lists and drops every reference. Clearing the static instance makes Shared
    /// return null once this screen is gone.
    /// </summary>
    void OnDestroy()
    {
        m_UpGrade_ButtonList.Clear();
        m_UpGrade_ButtonList = null;
        m_Data_IconList.Clear();
        m_Data_IconList = null;

        m_Title = null;
        m_TitleShadow = null;
        m_Text = null;
        m_TextShadow = null;
        m_Text_Sub = null;
        m_TextShadow_Sub = null;

        m_UpGradeBarList.Clear();
        m_UpGradeBarList = null;

        m_UpGradeBarShadowList.Clear();
        m_UpGradeBarShadowList = null;

        m_UpGradeBar_Pop = null;
        m_UpGradeBar_Push = null;
        m_UpGrade_EffectList = null;
        m_UpGrade_Icon = null;
        m_UpGrade_Price = null;
        m_UpGrade_PriceShadow = null;

        m_DataManager = null;
        m_SoundManager = null;
        m_LanguageManager = null;
        m_Instance = null;
    }
    /// <summary>
    /// Registers this object as the shared instance, tells AndroidButton_Manager that the upgrade
    /// shop scene is active, and caches the three managers.
    /// </summary>
    void Awake()
	{
        m_Instance = this;

        AndroidButton_Manager.GetInstance().SetSceneState(COMMON.eSceneType.eShop_UpGrade);

        m_DataManager       = DataManager.Shard;
        m_SoundManager      = SoundManager.GetInstance();
        m_LanguageManager   = LanguageManager.GetInstance();
    }
    /// <summary>
    /// Managers are fetched again when the cached references are null. Every icon and bar is reset
    /// first; without this, the previous type's icon and filled bars would remain visible.
    /// </summary>
    public void Set_UpGrade(COMMON.eUpGradeType _upgradeType)
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }

        m_UpGradeType = _upgradeType;
        for(int i=0; i<m_Data_IconList.Count; i++)
        {
            m_Data_IconList[i].SetActive(false);
        }
        for (int j = 0; j < m_UpGradeBarList.Count; j++)
        {
            m_UpGradeBarList[j].sprite2D = m_UpGradeBar_Push;
            m_UpGradeBarList[j].color = Color.white;
            m_UpGradeBarShadowList[j].SetActive(false);
        }

        string sData = null;
        int maxCount = 0;

        // The matching button passes its own index. Its text index is always the icon index plus
        // one. For example, Gem_Appear shows icon 4 and uses keys ending in _5, such as
        // #Shop_UpGrade_Title_5.
        for (int j = 0; j < m_UpGrade_ButtonList.Count; j++)
        {
            if(m_UpGrade_ButtonList[j].m_UpGradeType != _upgradeType)
            {
                m_UpGrade_ButtonList[j].Set_Off();
            }
            else
            {
                switch ( _upgradeType )
                {
                    case COMMON.eUpGradeType.eUpGrade_MaxCount:
                        sData = Set_UpGradeInfo( j, 0, 1, "UpGrade_MaxCount" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_MaxCollision:
                        sData = Set_UpGradeInfo( j, 1, 2, "UpGrade_MaxCollision" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_GageSpeed:
                        sData = Set_UpGradeInfo( j, 2, 3, "UpGrade_GageSpeed" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_Ball_Appear:
                        sData = Set_UpGradeInfo( j, 3, 4, "UpGrade_Ball_Appear" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_Gem_Appear:
                        sData = Set_UpGradeInfo( j, 4, 5, "UpGrade_Gem_Appear" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_BombBlock_Appear:
                        sData = Set_UpGradeInfo( j, 5, 6, "UpGrade_BombBlock_Appear" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_Banana_Appear:
                        sData = Set_UpGradeInfo( j, 6, 7, "UpGrade_Banana_Appear" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_Pig_Appear:
                        sData = Set_UpGradeInfo( j, 7, 8, "UpGrade_Pig_Appear" );
                        break;
                    case COMMON.eUpGradeType.eUpGrade_Fever_Appear:
                        sData = Set_UpGradeInfo( j, 8, 9, "UpGrade_Fever_Appear" );
                        break;
                }
            }

            // MarkCheck runs on every button, whether it matched the chosen type or not.
            m_UpGrade_ButtonList[j].MarkCheck();
        }

        // Shadow labels copy the main labels only after Set_UpGradeInfo has filled them.
        m_TitleShadow.text        = m_Title.text;
        m_TextShadow.text         = m_Text.text;
        m_TextShadow_Sub.text     = m_Text_Sub.text;

        // sData stays null when no button matched or no level is stored, so no bars light. A
        // stored value of "3" turns bars 0, 1 and 2 to the Pop sprite in light blue and shows
        // their shadows.
        if (sData != null)
        {
            maxCount = int.Parse(sData);
        }
        for (int i = 0; i < maxCount; i++)
        {
            m_UpGradeBarList[i].sprite2D = m_UpGradeBar_Pop;
            m_UpGradeBarList[i].color = new Color(0.32941177f, 0.7490196f, 1f);
            m_UpGradeBarShadowList[i].SetActive(true);
        }
    }
    /// <summary>
    /// Fills the info panel for one type and returns the raw stored level string so the caller can
    /// light the bars. A missing value counts as level 0.
    /// </summary>
    string Set_UpGradeInfo(int _buttonIndex, int _iconIndex, int _textIndex, string _dataKey)
    {
        m_Data_IconList[_iconIndex].SetActive(true);
        m_Title.text    = m_LanguageManager.GetWord("#Shop_UpGrade_Title_" + _textIndex);
        m_Text.text     = m_LanguageManager.GetWord("#Shop_UpGrade_Text_" + _textIndex);
        m_Text_Sub.text = m_LanguageManager.GetWord("#Shop_UpGrade_TextSub_" + _textIndex);

        string sData = m_DataManager.Load_Data(_dataKey);
        m_UpGrade_ButtonList[_buttonIndex].Set_UpGradeBar();

        int upgradeCount = 0;
        if (sData != null)
        {
            upgradeCount = int.Parse(sData);
        }
        // Level 10 is the top level: the gem icon is hidden and "MAX" is shown at x 3.8. Any other
        // level shows the gem icon and, at x 10.2, the price at index equal to the current level,
        // which is the cost of the next level. For example, level 3 shows entry [3].
        if (upgradeCount == 10)
        {
            m_UpGrade_Icon.SetActive(false);
            m_UpGrade_Price.text = "MAX";
            m_UpGrade_PriceShadow.text = m_UpGrade_Price.text;
            m_UpGrade_Price.transform.localPosition = new Vector3(3.8f, 2.1f, 0f);
        }
        else
        {
            m_UpGrade_Icon.SetActive(true);
            m_UpGrade_Price.text = Get_PriceList(m_UpGradeType)[upgradeCount].m_Price.ToString();
            m_UpGrade_Price.transform.localPosition = new Vector3(10.2f, 2.1f, 0f);
        }
        m_UpGrade_PriceShadow.text = m_UpGrade_Price.text;

        return sData;
    }
    /// <summary>
    /// Maps each upgrade type to its price list on PriceManager.Shared. Any type not listed here
    /// returns null.
    /// </summary>
    IList<COMMON.st_UpGrade_Price> Get_PriceList(COMMON.eUpGradeType _upgradeType)
    {
        switch ( _upgradeType )
        {
            case COMMON.eUpGradeType.eUpGrade_MaxCount:
                return PriceManager.Shared.m_UpGrade_MaxCount_List;
            case COMMON.eUpGradeType.eUpGrade_MaxCollision:
                return PriceManager.Shared.m_UpGrade_MaxCollision_List;
            case COMMON.eUpGradeType.eUpGrade_GageSpeed:
                return PriceManager.Shared.m_UpGrade_GageSpeed_List;
            case COMMON.eUpGradeType.eUpGrade_Ball_Appear:
                return PriceManager.Shared.m_UpGrade_Ball_Appear_List;
            case COMMON.eUpGradeType.eUpGrade_Gem_Appear:
                return PriceManager.Shared.m_UpGrade_Gem_Appear_List;
            case COMMON.eUpGradeType.eUpGrade_BombBlock_Appear:
                return PriceManager.Shared.m_UpGrade_BombBlock_Appear_List;
            case COMMON.eUpGradeType.eUpGrade_Banana_Appear:
                return PriceManager.Shared.m_UpGrade_Banana_Appear_List;
            case COMMON.eUpGradeType.eUpGrade_Pig_Appear:
                return PriceManager.Shared.m_UpGrade_Pig_Appear_List;
            case COMMON.eUpGradeType.eUpGrade_Fever_Appear:
                return PriceManager.Shared.m_UpGrade_Fever_Appear_List;
        }
        return null;
    }
    /// <summary>
    /// Buys one level of the currently chosen type. If Buy_UpGradeData fails, because the level is
    /// at maximum or the gems were not spent, it returns early with no effect and no redraw.
    /// </summary>
    public void Buy_UpGrade()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }
        if(m_SoundManager == null)
        {
            m_SoundManager = SoundManager.GetInstance();
        }

        int upgradeCount = 0;

        switch ( m_UpGradeType )
        {
            case COMMON.eUpGradeType.eUpGrade_MaxCount:
                if (!Buy_UpGradeData("UpGrade_MaxCount", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_MaxCollision:
                if (!Buy_UpGradeData("UpGrade_MaxCollision", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_GageSpeed:
                if (!Buy_UpGradeData("UpGrade_GageSpeed", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_Ball_Appear:
                if (!Buy_UpGradeData("UpGrade_Ball_Appear", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_Gem_Appear:
                if (!Buy_UpGradeData("UpGrade_Gem_Appear", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_BombBlock_Appear:
                if (!Buy_UpGradeData("UpGrade_BombBlock_Appear", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_Banana_Appear:
                if (!Buy_UpGradeData("UpGrade_Banana_Appear", out upgradeCount)) return;
                break;
            case COMMON.eUpGradeType.eUpGrade_Pig_Appear:
                if (!Buy_UpGradeData("UpGrade_Pig_Appear", out upgradeCount)) return;
                break;

            case COMMON.eUpGradeType.eUpGrade_Fever_Appear:
                if (!Buy_UpGradeData("UpGrade_Fever_Appear", out upgradeCount)) return;
                break;
        }

        // On success, plays the upgrade effect for the new level. Set_UpGrade then redraws the
        // bars and shows the next price.
        m_UpGrade_EffectList.Set_UpGradeEffect(upgradeCount);
        Set_UpGrade(m_UpGradeType);
    }
    /// <summary>
    /// Reads the stored level. At a level above 9 it returns false and charges nothing, while a
    /// missing value counts as 0.
    /// </summary>
    bool Buy_UpGradeData(string _dataKey, out int _upgradeCount)
    {
        _upgradeCount = 0;

        string sData = m_DataManager.Load_Data(_dataKey);
        if (sData != null)
        {
            _upgradeCount = int.Parse(sData);
            if (_upgradeCount > 9)
            {
                return false;
            }
        }

        // Charges the price at index equal to the current level. If Use_Gem returns true, the
        // level goes up by one, is saved back as a string and a sound plays. For example, a stored
        // "4" charges list[4] and saves "5".
        if (Shop_MyGem_Controller.Shared.Use_Gem(Get_PriceList(m_UpGradeType)[_upgradeCount].m_Price))
        {
            _upgradeCount++;
            m_DataManager.Save_Data(_dataKey, _upgradeCount.ToString());
            m_SoundManager.Play_SE(COMMON.eSE.eSE_MiniGameBlockShow);
            return true;
        }

        // When Use_Gem refuses the payment, the level is left unchanged and the scene switches to
        // the gem shop.
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
        return false;
    }
    /// <summary>
    /// Returns to the main shop scene.
    /// </summary>
    public void Back_Scene()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop);
    }

    /// <summary>
    /// Opens the gem shop scene directly, the same scene reached after a failed payment.
    /// </summary>
    public void Scene_Shop_Gem()
    {
        UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
    }
}
