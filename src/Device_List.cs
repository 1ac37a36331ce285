/*
 * Runs the device shop page: it pages through groups of device buttons with left and right arrows
 * and a "current/total" label, and shows the name, description and bonus of the device in focus.
 * Start restores the saved selection by opening its page and pressing its button silently. A
 * pressed Shop_Device_Button then calls Set_CurDeviceType, which releases the previous button,
 * hides its sample and refills the labels through Set_Button. Buttons and samples are looked up by
 * the device type's integer value, and other scripts reach the live instance through Shared, which
 * is set in Awake and cleared in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

public class Device_List : MonoBehaviour
{
    public GameObject m_LeftButton;
    public GameObject m_RightButton;

    /// <summary>
    /// Page objects in display order; page n is at index n - 1, and the arrows turn one page off
    /// and the next one on.
    /// </summary>
    public List<GameObject> m_DevicePage_List = new List<GameObject>();

    public UILabel m_PageNum_Label;
    public UILabel m_PageNum_LabelShadow;

    /// <summary>
    /// Indexed by the device type's integer value in Set_CurDeviceType and Set_Device, and by the
    /// saved selection in Start, so entry i must be the button for device type i.
    /// </summary>
    public List<Shop_Device_Button> m_DeviceButton_List = new List<Shop_Device_Button>();

    /// <summary>
    /// Preview objects indexed the same way as the buttons; a sample is shown only when its device
    /// is owned.
    /// </summary>
    public List<GameObject> m_DeviceSample_List = new List<GameObject>();

    public UILabel m_Name_Label;
    public UILabel m_NameShadow_Label;

    public UILabel m_Text_Label;
    public UILabel m_TextShadow_Label;

    public UILabel m_BonusCount_Label;
    public UILabel m_BonusCountShadow_Label;

    public Shop_Buy_Button m_Shop_Buy_Button;

    LanguageManager m_LanguageManager;

    /// <summary>
    /// Starts at eDevice_Non so the first selection has no previous button or sample to turn off.
    /// </summary>
    COMMON.eDeviceType m_CurDeviceType = COMMON.eDeviceType.eDevice_Non;

    static Device_List m_Instance = null;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers get null outside that span.
    /// </summary>
    public static Device_List Shared
    {
        get
        {
            return m_Instance;
        }
    }

    /// <summary>
    /// One-based page number; Left and Right keep it within 1 to the page count, but Set_Page takes
    /// whatever it is given.
    /// </summary>
    int m_curPage = 1;
    /// <summary>
    /// Reused for the page label, so each update clears and refills the same builder.
    /// </summary>
    System.Text.StringBuilder m_PageNum_String = new System.Text.StringBuilder();

    /// <summary>
    /// Empties the lists and drops every reference, including the static instance, so Shared
    /// returns null once this object is gone.
    /// </summary>
    void OnDestroy()
    {
        m_DevicePage_List.Clear();
        m_DevicePage_List = null;
        m_DeviceButton_List.Clear();
        m_DeviceButton_List = null;
        m_DeviceSample_List.Clear();
        m_DeviceSample_List = null;

        m_LeftButton = null;
        m_RightButton = null;

        m_PageNum_Label = null;
        m_PageNum_LabelShadow = null;

        m_Name_Label = null;
        m_NameShadow_Label = null;

        m_Text_Label = null;
        m_TextShadow_Label = null;

        m_BonusCount_Label = null;
        m_BonusCountShadow_Label = null;

        m_Shop_Buy_Button = null;

        m_PageNum_String = null;

        m_LanguageManager = null;

        m_Instance = null;
    }

    // Use this for initialization
    void Awake()
    {
        m_Instance = this;
        m_LanguageManager = LanguageManager.GetInstance();

        // m_curPage is still 1 from its initializer here, so the left arrow starts hidden.
        if (m_curPage == 1)
        {
            m_LeftButton.SetActive(false);
        }
        // With a single page the right arrow is hidden as well.
        if (m_curPage == m_DevicePage_List.Count)
        {
            m_RightButton.SetActive(false);
        }

        Set_PageText();
    }

    void Start()
    {
        int nSelect = 0;

        // Holds the integer device type saved by Shop_Device_Button.Set_On; with nothing saved,
        // entry 0 is selected.
        string strDevice = DataManager.Shard.Load_Data("Select_Device");
        if (strDevice != null)
        {
            // int.Parse throws if the saved text is not a whole number.
            nSelect = int.Parse(strDevice);
        }

        // nSelect / 6 is integer division done before the float cast, so the ceiling changes
        // nothing and the page index is the quotient; taking six buttons per page, selection 7
        // gives 1 and opens page 2, and selection 5 gives 0 and opens page 1.
        int nPage = Mathf.CeilToInt((float)(nSelect / 6));

        Set_Page(nPage + 1);

        // Setting m_StartSound mutes the click sound for this one press; Set_On clears the flag
        // and reports the type back through Set_CurDeviceType, which fills the labels.
        m_DeviceButton_List[nSelect].m_StartSound = true;
        m_DeviceButton_List[nSelect].Set_On();
    }

    /// <summary>
    /// Fills the name and description from the language table and the bonus from PriceManager's
    /// per-type array, then passes the type to the buy button. Any type without a case gets an
    /// empty name and description, and only eDevice_Non ends with a bonus of +0.
    /// </summary>
    public void Set_Button(COMMON.eDeviceType _deviceType)
    {
        // Fetched here too in case this runs before Awake has cached it.
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }

        // Each listed type maps to the numbered title and text keys 1 to 33, in case order.
        switch (_deviceType)
        {
            case COMMON.eDeviceType.eDevice_Normal:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_1");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_1");
                break;
            case COMMON.eDeviceType.eDevice_DominoMarble:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_2");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_2");
                break;
            case COMMON.eDeviceType.eDevice_Cannon:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_3");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_3");
                break;
            case COMMON.eDeviceType.eDevice_Fish:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_4");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_4");
                break;
            case COMMON.eDeviceType.eDevice_DeveloperHand:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_5");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_5");
                break;
            case COMMON.eDeviceType.eDevice_UFO:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_6");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_6");
                break;
            case COMMON.eDeviceType.eDevice_Wing:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_7");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_7");
                break;
            case COMMON.eDeviceType.eDevice_Book:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_8");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_8");
                break;
            case COMMON.eDeviceType.eDevice_CrescentMoon:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_9");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_9");
                break;
            case COMMON.eDeviceType.eDevice_UniconHeadBand:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_10");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_10");
                break;
            case COMMON.eDeviceType.eDevice_PiratesCap:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_11");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_11");
                break;
            case COMMON.eDeviceType.eDevice_Leaf_Umbrella:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_12");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_12");
                break;
            case COMMON.eDeviceType.eDevice_Umbrella:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_13");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_13");
                break;
            case COMMON.eDeviceType.eDevice_Cloud:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_14");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_14");
                break;
            case COMMON.eDeviceType.eDevice_DevilWing:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_15");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_15");
                break;
            case COMMON.eDeviceType.eDevice_LightningCloud:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_16");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_16");
                break;
            case COMMON.eDeviceType.eDevice_GamePad:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_17");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_17");
                break;
            case COMMON.eDeviceType.eDevice_LightUp:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_18");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_18");
                break;
            case COMMON.eDeviceType.eDevice_Clock:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_19");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_19");
                break;
            case COMMON.eDeviceType.eDevice_Light:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_20");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_20");
                break;
            case COMMON.eDeviceType.eDevice_Pinwheel:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_21");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_21");
                break;
            case COMMON.eDeviceType.eDevice_Battery:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_22");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_22");
                break;
            case COMMON.eDeviceType.eDevice_DrumStick:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_23");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_23");
                break;
            case COMMON.eDeviceType.eDevice_Armor:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_24");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_24");
                break;
            case COMMON.eDeviceType.eDevice_Stake:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_25");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_25");
                break;
            case COMMON.eDeviceType.eDevice_GoldKey:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_26");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_26");
                break;
            case COMMON.eDeviceType.eDevice_CassetteType:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_27");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_27");
                break;
            case COMMON.eDeviceType.eDevice_ILuvYou:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_28");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_28");
                break;
            case COMMON.eDeviceType.eDevice_FloppyDisk:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_29");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_29");
                break;
            case COMMON.eDeviceType.eDevice_Sun:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_30");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_30");
                break;
            case COMMON.eDeviceType.eDevice_Glasses:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_31");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_31");
                break;
            case COMMON.eDeviceType.eDevice_Dumbbell:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_32");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_32");
                break;
            case COMMON.eDeviceType.eDevice_Fedora:
                m_Name_Label.text = m_LanguageManager.GetWord("#Shop_Device_Title_33");
                m_Text_Label.text = m_LanguageManager.GetWord("#Shop_Device_Text_33");
                break;
            default:
                m_Name_Label.text = string.Empty;
                m_Text_Label.text = string.Empty;
                m_BonusCount_Label.text = "+" + 0;
                break;
        }

        // Shadow labels copy the final text, so they must be set after the switch.
        m_NameShadow_Label.text = m_Name_Label.text;
        m_TextShadow_Label.text = m_Text_Label.text;

        if (_deviceType != COMMON.eDeviceType.eDevice_Non)
        {
            // Indexed by the enum's integer value, so the bonus array needs an entry for every
            // type that reaches here; a bonus of 3 shows as "+3".
            m_BonusCount_Label.text = "+" + PriceManager.Shared.m_Device_BonusCount[(int)_deviceType];
        }
        else
        {
            m_BonusCount_Label.text = "+" + 0;
        }

        m_BonusCountShadow_Label.text = m_BonusCount_Label.text;

        // Only the name label's height depends on the language: English places it at y 2.8, and
        // every other language at y 1.
        if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.English)
        {
            m_Name_Label.transform.localPosition = new Vector3(0.8f, 2.8f, 0);
        }
        else
        {
            m_Name_Label.transform.localPosition = new Vector3(0.8f, 1f, 0);
        }
        
        m_Shop_Buy_Button.Set_BuyButton_Device(_deviceType);
    }

    void Set_PageText()
    {
        // Setting Length to 0 empties the builder so text from the last call is not kept; page 2
        // of 5 reads "2/5".
        m_PageNum_String.Length = 0;
        m_PageNum_String.Append(m_curPage);
        m_PageNum_String.Append("/");
        m_PageNum_String.Append(m_DevicePage_List.Count);
        m_PageNum_Label.text = m_PageNum_String.ToString();
        m_PageNum_LabelShadow.text = m_PageNum_Label.text;
    }

    /// <summary>
    /// Jumps straight to a page; _page must be between 1 and the page count, or the list index
    /// throws.
    /// </summary>
    public void Set_Page(int _page)
    {
        m_curPage = _page;

        // Only the first page is turned off before the target is turned on; for _page 1 the same
        // object is switched off and then on again, so it stays shown.
        m_DevicePage_List[0].SetActive(false);
        m_DevicePage_List[m_curPage-1].SetActive(true);

        // The right arrow is only ever hidden here, and the left arrow is shown past page 1.
        if (m_curPage == m_DevicePage_List.Count)
        {
            m_RightButton.SetActive(false);
        }
        if(m_curPage > 1 && !m_LeftButton.activeSelf)
        {
            m_LeftButton.SetActive(true);
        }

        Set_PageText();
    }

    /// <summary>
    /// Steps back one page unless already on page 1, moving the active page and updating both
    /// arrows.
    /// </summary>
    public void Left()
    {
        if(m_curPage > 1)
        {
            // From page 3 of 3: index 2 is hidden, m_curPage becomes 2 and index 1 is shown;
            // leaving the last page means the right arrow is needed again.
            m_DevicePage_List[m_curPage - 1].SetActive(false);
            m_curPage--;
            m_DevicePage_List[m_curPage - 1].SetActive(true);

            if(m_curPage == 1)
            {
                m_LeftButton.SetActive(false);
            }
            if (!m_RightButton.activeSelf)
            {
                m_RightButton.SetActive(true);
            }

            Set_PageText();
        }
    }

    /// <summary>
    /// Mirrors Left: steps forward unless already on the last page, hides the right arrow on
    /// reaching it, and shows the left arrow because the page is now past 1.
    /// </summary>
    public void Right()
    {
        if (m_curPage < m_DevicePage_List.Count)
        {
            m_DevicePage_List[m_curPage - 1].SetActive(false);
            m_curPage++;
            m_DevicePage_List[m_curPage - 1].SetActive(true);

            if (m_curPage == m_DevicePage_List.Count)
            {
                m_RightButton.SetActive(false);
            }
            if (!m_LeftButton.activeSelf)
            {
                m_LeftButton.SetActive(true);
            }

            Set_PageText();
        }
    }

    /// <summary>
    /// Called by a button when it is pressed, and does nothing when the type is already current, so
    /// pressing the same device twice changes nothing. Otherwise it releases the previous button
    /// and hides its sample, records the new type, shows its sample only if owned, and refreshes
    /// the labels.
    /// </summary>
    public void Set_CurDeviceType(COMMON.eDeviceType _curdeviceType, bool _isBuy )
    {
        if (m_CurDeviceType != _curdeviceType)
        {
            if (m_CurDeviceType != COMMON.eDeviceType.eDevice_Non)
            {
                // Set_Off ignores a button that is already released.
                m_DeviceButton_List[(int)m_CurDeviceType].Set_Off();
                m_DeviceSample_List[(int)m_CurDeviceType].SetActive(false);
            }

            m_CurDeviceType = _curdeviceType;

            if (_isBuy == true)
            {
                m_DeviceSample_List[(int)m_CurDeviceType].SetActive(true);
            }

            Set_Button(m_CurDeviceType);
        }
    }

    /// <summary>
    /// Applies a type without the change check and without releasing the previous button or hiding
    /// its sample. It re-reads this device's owned state through Set_BuyBall, lets every button
    /// hide its shop mark when PriceManager no longer flags it, and refreshes the labels.
    /// </summary>
    public void Set_Device(COMMON.eDeviceType _curdeviceType, bool _isBuy)
    {
        m_CurDeviceType = _curdeviceType;

        if (_isBuy == true)
        {
            m_DeviceSample_List[(int)m_CurDeviceType].SetActive(true);
        }

        // m_CurDeviceType already holds the new type here, so if Set_BuyBall presses the button
        // again, its call back into Set_CurDeviceType does nothing.
        m_DeviceButton_List[(int)m_CurDeviceType].Set_BuyBall();

        for (int i = 0; i < m_DeviceButton_List.Count; i++)
        {
            m_DeviceButton_List[i].Set_ShopMark();
        }

        Set_Button(m_CurDeviceType);
    }
}
