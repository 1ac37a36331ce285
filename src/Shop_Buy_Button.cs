/*
 * Shows and handles the purchase button for the chosen ball or device. Set_BuyButton or
 * Set_BuyButton_Device records the type, hides the button when saved data marks it bought or it is
 * the default, and otherwise lays out the price label either as a localized unlock condition or as
 * a number from PriceManager. Buy_Marble and Buy_Device then act on that recorded type: the
 * DominoMarble entry opens a store link and unlocks at once, condition types do nothing, and the
 * rest spend gems for the number on the label or open the gem shop.
 */
using UnityEngine;

public class Shop_Buy_Button : UI_Button_Base
{
    public UI2DSprite m_Icon = null;
    public UI2DSprite m_IconShadow = null;
    public UILabel m_Price = null;
    public UILabel m_PriceShadow = null;
    public GameObject m_BuyEffect = null;

    /// <summary>
    /// Set by Set_BuyButton and read by Buy_Marble; stays the default ball until Set_BuyButton
    /// runs.
    /// </summary>
    private COMMON.eBallType m_BallType = COMMON.eBallType.eBall_Normal;
    /// <summary>
    /// The device counterpart, set by Set_BuyButton_Device and read by Buy_Device.
    /// </summary>
    private COMMON.eDeviceType m_DeviceType = COMMON.eDeviceType.eDevice_Normal;
    /// <summary>
    /// Fetched from DataManager.Shard by each public method when null, so any of them can run
    /// first.
    /// </summary>
    private DataManager m_DataManager = null;

    void OnDestroy()
    {
        m_Icon = null;
        m_IconShadow = null;
        m_Price = null;
        m_PriceShadow = null;
        m_BuyEffect = null;
        m_DataManager = null;
    }

    /// <summary>
    /// Records the ball type even when the button ends up hidden, so a later Buy_Marble acts on
    /// this type.
    /// </summary>
    public void Set_BuyButton(COMMON.eBallType _ballType)
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        m_BallType = _ballType;
        // Same key form as the shop ball buttons use; any non-null result counts as bought.
        string vBuyCheck = m_DataManager.Load_Data("Marble_" + (((int)_ballType)).ToString() + "_Buy");
        // The default ball is hidden even without a saved flag.
        if (vBuyCheck != null || _ballType == COMMON.eBallType.eBall_Normal)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Shown again here because an earlier call may have hidden the button for a bought
            // type.
            gameObject.SetActive(true);
            // The condition branches differ only in their text: each hides the price icon and uses
            // a two-line layout 286 wide with line spacing -25, against 185 and -36 for numeric
            // prices.
            if (_ballType == COMMON.eBallType.eBall_DominoMarble)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Localized text that is not numeric, so Buy_Marble returns for this type before
                // parsing the label.
                m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Ball_Domino");
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                // The text and its shadow get the same effect offset of 3; numeric prices use 4.
                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                // Only the main label is moved here; the shadow label keeps its own position.
                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                // For Chinese the label is raised 1.8 more, ending at y 1.7.
                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_ballType == COMMON.eBallType.eBall_Twin)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Twin shows a best score condition of 500 on its second line.
                m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n500";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_ballType == COMMON.eBallType.eBall_Heart)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Heart shows a level condition of 10.
                m_Price.text = LanguageManager.GetInstance().GetWord("#Level") + "\n10";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_ballType == COMMON.eBallType.eBall_Clover)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // The label shows remaining lucky coins out of 50: with none saved it reads 50,
                // with 20 saved it reads 30, and counts above 50 show 0. Non-numeric saved text
                // makes int.Parse throw.
                int t_Count = 50;
                string t_CountString = m_DataManager.Load_Data("LuckyCoinCount");
                if (t_CountString != null)
                {
                    t_Count = 50 - int.Parse(t_CountString);
                }

                if (t_Count <= 0)
                {
                    t_Count = 0;
                }

                m_Price.text = LanguageManager.GetInstance().GetWord("#LuckyCoin") + "\n" + t_Count.ToString();
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_ballType == COMMON.eBallType.eBall_Dog)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Dog's condition is a best score of 3000.
                m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n3000";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else
            {
                // Every other unbought, non-default type takes this numeric layout; the number
                // comes from the price list at the type's numeric index, and Buy_Marble parses it
                // back as the gem cost.
                m_Icon.enabled = true;
                m_IconShadow.enabled = m_Icon.enabled;

                m_Price.text = PriceManager.Shared.m_MarblePrice_List[(int)m_BallType].m_Price.ToString();
                m_PriceShadow.text = m_Price.text;

                // Line spacing -36 and effect offset 4 apply only to numeric prices.
                m_Price.spacingX = 0;
                m_Price.spacingY = -36;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(4f, 4f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 185;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                // The narrower numeric label sits at x 28, to the right of the condition layout's
                // 18.9, and gets no Chinese offset.
                m_Price.transform.localPosition = new Vector3(28f, 3.8f, 0f);
            }
        }
    }

    /// <summary>
    /// Acts on the type last given to Set_BuyButton, so that call has to come first for the label
    /// and the type to match.
    /// </summary>
    public void Buy_Marble()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        if (m_BallType == COMMON.eBallType.eBall_DominoMarble)
        {
            //DominoMarble
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dominomarble");

            // The DominoMarble entry is marked bought, added to Marble_List and selected right
            // after the link opens, with no gem check.
            m_DataManager.Save_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy", "True");
            Marble_List.Shared.Set_Ball(m_BallType,true);
            m_DataManager.Save_Data("Select_Marble", ((int)m_BallType).ToString());

            // Turning the effect off first makes its enable happen again, restarting it even if it
            // is still showing from an earlier buy.
            m_BuyEffect.SetActive(false);
            m_BuyEffect.SetActive(true);
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
            return;
        }

        // The condition types return without doing anything; their labels hold text that int.Parse
        // below would reject.
        if(m_BallType == COMMON.eBallType.eBall_Twin)
        {
            return;
        }

        if(m_BallType == COMMON.eBallType.eBall_Heart)
        {
            return;
        }

        if(m_BallType == COMMON.eBallType.eBall_Clover)
        {
            return;
        }

        if(m_BallType == COMMON.eBallType.eBall_Dog)
        {
            return;
        }

        // The gem cost is read back from the label text, which the numeric branch of Set_BuyButton
        // filled from PriceManager; purchase goes ahead only when Use_Gem returns true.
        if (Shop_MyGem_Controller.Shared.Use_Gem(int.Parse(m_Price.text)))
        {
            m_DataManager.Save_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy", "True");
            Marble_List.Shared.Set_Ball(m_BallType,true);
            m_DataManager.Save_Data("Select_Marble", ((int)m_BallType).ToString());

            m_BuyEffect.SetActive(false);
            m_BuyEffect.SetActive(true);
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
        }
        else
        {
            // When Use_Gem returns false, nothing is saved and the gem shop scene opens instead.
            UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
            return;
        }
    }

    /// <summary>
    /// Mirrors Set_BuyButton for devices, with Device_ keys, m_DeviceType and its own set of
    /// condition types.
    /// </summary>
    public void Set_BuyButton_Device(COMMON.eDeviceType _deviceType)
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        m_DeviceType = _deviceType;
        // For example, a device whose value is 2 is read from Device_2_Buy.
        string vBuyCheck = m_DataManager.Load_Data("Device_" + (((int)_deviceType)).ToString() + "_Buy");
        if (vBuyCheck != null || _deviceType == COMMON.eDeviceType.eDevice_Normal)
        {
            gameObject.SetActive(false);
        }
        else
        {
            // Activated before layout, so a button hidden for an earlier type is shown again.
            gameObject.SetActive(true);
            if (_deviceType == COMMON.eDeviceType.eDevice_DominoMarble)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Uses a device text key rather than the ball one.
                m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Device_Domino");
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    // The same Chinese raise to y 1.7 as in the ball layouts.
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_deviceType == COMMON.eDeviceType.eDevice_DeveloperHand)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // DeveloperHand's condition is a best score of 2000.
                m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n2000";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_deviceType == COMMON.eDeviceType.eDevice_PiratesCap)
            {
                // Each device condition branch hides the icon and uses the same two-line layout as
                // the ball ones.
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Like the Clover count, this starts at its goal: with no saved ball count the label
                // shows 1000. With 250 saved it shows 750.
                int t_Count = 1000;
                // Counts above 1000 are clamped to 0 below; non-numeric saved text makes int.Parse
                // throw.
                string t_CountString = m_DataManager.Load_Data("UseBallCount");
                if (t_CountString != null)
                {
                    t_Count = 1000 - int.Parse(t_CountString);
                }

                if (t_Count <= 0)
                {
                    t_Count = 0;
                }

                // The first line uses the ball shop title text rather than a condition word.
                m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Title_Ball") + "\n" + t_Count.ToString();
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_deviceType == COMMON.eDeviceType.eDevice_LightUp)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // LightUp's condition is a best score of 1000.
                m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n1000";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else if (_deviceType == COMMON.eDeviceType.eDevice_Armor)
            {
                m_Icon.enabled = false;
                m_IconShadow.enabled = m_Icon.enabled;

                // Armor's condition is level 15.
                m_Price.text = LanguageManager.GetInstance().GetWord("#Level") + "\n15";
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -25;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(3f, 3f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 286;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(18.9f, -0.1f, 0f);

                if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.Chinese)
                {
                    m_Price.transform.localPosition += new Vector3(0f, 1.8f, 0f);
                }
            }
            else
            {
                // Every other unbought device shows its numeric gem price with the icon in the
                // narrower layout.
                m_Icon.enabled = true;
                m_IconShadow.enabled = m_Icon.enabled;

                // Indexed by the device's numeric value in the device price list, which must hold
                // an entry there.
                m_Price.text = PriceManager.Shared.m_DevicePrice_List[(int)m_DeviceType].m_Price.ToString();
                m_PriceShadow.text = m_Price.text;

                m_Price.spacingX = 0;
                m_Price.spacingY = -36;
                m_PriceShadow.spacingX = m_Price.spacingX;
                m_PriceShadow.spacingY = m_Price.spacingY;

                m_Price.effectDistance = new Vector2(4f, 4f);
                m_PriceShadow.effectDistance = m_Price.effectDistance;

                m_Price.width = 185;
                m_Price.height = 83;
                m_PriceShadow.width = m_Price.width;
                m_PriceShadow.height = m_Price.height;

                m_Price.transform.localPosition = new Vector3(28f, 3.8f, 0f);
            }
        }
    }

    /// <summary>
    /// Acts on the type from the last Set_BuyButton_Device call and follows the same three paths as
    /// Buy_Marble, but saves under Device_ keys and updates Device_List.
    /// </summary>
    public void Buy_Device()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        if (m_DeviceType == COMMON.eDeviceType.eDevice_DominoMarble)
        {
            //DominoMarble
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.dominomarble");
            // Marked bought, added to Device_List and selected right after the link opens, without
            // spending gems.
            m_DataManager.Save_Data("Device_" + (((int)m_DeviceType)).ToString() + "_Buy", "True");
            Device_List.Shared.Set_Device(m_DeviceType,true);
            m_DataManager.Save_Data("Select_Device", ((int)m_DeviceType).ToString());

            m_BuyEffect.SetActive(false);
            m_BuyEffect.SetActive(true);
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
            return;
        }

        // The four device condition types return here, keeping their text labels away from
        // int.Parse.
        if(m_DeviceType == COMMON.eDeviceType.eDevice_DeveloperHand)
        {
            return;
        }

        if(m_DeviceType == COMMON.eDeviceType.eDevice_PiratesCap)
        {
            return;
        }

        if(m_DeviceType == COMMON.eDeviceType.eDevice_LightUp)
        {
            return;
        }

        if(m_DeviceType == COMMON.eDeviceType.eDevice_Armor)
        {
            return;
        }

        // Spends the number shown on the label; for the types that reach here, the numeric branch
        // of Set_BuyButton_Device is what leaves a parseable label.
        if (Shop_MyGem_Controller.Shared.Use_Gem(int.Parse(m_Price.text)))
        {
            m_DataManager.Save_Data("Device_" + (((int)m_DeviceType)).ToString() + "_Buy", "True");
            Device_List.Shared.Set_Device(m_DeviceType,true);
            m_DataManager.Save_Data("Select_Device", ((int)m_DeviceType).ToString());
            // Off then on replays the effect, as in Buy_Marble.
            m_BuyEffect.SetActive(false);
            m_BuyEffect.SetActive(true);
            SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
        }
        else
        {
            // Nothing is saved when Use_Gem returns false; the gem shop opens instead.
            UI_SceneChange.Shared.Set_SceneChange(COMMON.eSceneType.eShop_Gem);
            return;
        }
    }
}
