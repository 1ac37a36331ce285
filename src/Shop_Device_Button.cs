/*
 * Drives one device button in the device shop. On Awake it reads the saved "Device_<type>_Buy"
 * flag to colour the button, place its icon, and either hide the price label (owned) or show a
 * price or unlock condition (not owned). Set_On presses the button, saves the selection when the
 * device is owned, and reports to Device_List, whose Set_CurDeviceType calls Set_Off on the
 * previously pressed button. Set_BuyBall re-reads the owned flag, and Set_ShopMark can hide the
 * shop mark.
 */
using UnityEngine;

public class Shop_Device_Button : MonoBehaviour
{
    public COMMON.eDeviceType m_DeviceType;

    public UI2DSprite m_Button;
    public GameObject m_Shadow;

    public Transform m_Button_Icon;
    public UI2DSprite m_Button_IconSprite;

    public UILabel m_Price;

    /// <summary>
    /// Vertical offset added to the icon while the button is pressed; it is undone by restoring
    /// m_Icon_PopPos.
    /// </summary>
    public float m_Icon_PushPos_Y;

    public GameObject m_ShopMark;

    public Sprite m_Pop_Sprite;
    public Sprite m_Push_Sprite;

    Vector4 m_Border = Vector4.zero;

    /// <summary>
    /// The icon's resting position, captured after its owned or unowned placement, which Set_Off
    /// restores.
    /// </summary>
    Vector3 m_Icon_PopPos = Vector3.zero;

    bool m_isBuy;
    bool m_isOn;

    DataManager m_DataManager;
    Device_List m_Device_List;

    /// <summary>
    /// One-shot mute: when true, the next Set_On skips the click sound and clears the flag.
    /// </summary>
    public bool m_StartSound;

    void OnDestroy()
    {
        m_Button = null;
        m_Shadow = null;
        m_Button_Icon = null;
        m_Button_IconSprite = null;
        m_Price = null;
        m_ShopMark = null;
        m_Pop_Sprite = null;
        m_Push_Sprite = null;

        m_DataManager = null;
        m_Device_List = null;
    }

    // Use this for initialization
    void Awake()
    {
        m_DataManager = DataManager.Shard;
        m_Device_List = Device_List.Shared;

        // The type with integer value 0 is saved as bought on every Awake, so it counts as owned.
        if (m_DeviceType == 0)
        {
            m_DataManager.Save_Data("Device_" + (int)m_DeviceType + "_Buy", "True");
            m_isBuy = true;
        }

        if (m_Button_Icon != null)
        {
            m_Button_IconSprite = m_Button_Icon.GetComponent<UI2DSprite>();
        }

        if (m_Price != null)
        {
            // Any saved value counts as owned; type 3, for example, reads the key "Device_3_Buy".
            string strBuy = m_DataManager.Load_Data("Device_" + (int)m_DeviceType + "_Buy");

            if (strBuy != null)
            {
                m_Button.color = new Color(99f / 255f, 197f / 255f, 1f, 1f);
                m_Button_Icon.localPosition = new Vector3(0, 2.5f, 0);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;

                m_Button_IconSprite.color = Color.white;
            }
            else
            {
                m_Button.color = new Color(255f / 255f, 156f / 255f, 156f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0, 4.5f, 0);
                m_Price.gameObject.SetActive(true);

                // Some devices show an unlock condition instead of a price; the rest read their
                // price from PriceManager by the type's integer value.
                switch (m_DeviceType)
                {
                    case COMMON.eDeviceType.eDevice_DominoMarble:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Device_Domino");
                        break;
                    case COMMON.eDeviceType.eDevice_DeveloperHand:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n2000";
                        break;
                    case COMMON.eDeviceType.eDevice_PiratesCap:
                        // With nothing saved, it shows the full 1000.
                        int nCount = 1000;
                        string strCount = m_DataManager.Load_Data("UseBallCount");
                        if(strCount != null)
                        {
                            // Shows how many balls are left before 1000 are used, clamped at 0.
                            nCount = 1000 - int.Parse(strCount);
                        }
                        if(nCount <= 0)
                        {
                            nCount = 0;
                        }
                        m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Title_Ball") + "\n" + nCount;
                        break;
                    case COMMON.eDeviceType.eDevice_LightUp:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n1000";
                        break;
                    case COMMON.eDeviceType.eDevice_Armor:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#Level") + "\n15";
                        break;
                    default:
                        m_Price.text = PriceManager.Shared.m_DevicePrice_List[(int)m_DeviceType].m_Price.ToString();
                        break;
                }

                // An unowned icon is drawn in black.
                m_Button_IconSprite.color = Color.black;
                m_isBuy = false;
            }
        }

        if (m_Button_Icon != null)
        {
            // Taken after the placement above so Set_Off returns the icon to the matching height.
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }

        // If Set_On ran before this Awake, the placement above has undone its push offset, so the
        // flag is cleared and Set_On runs again silently to reapply the offset on top of the
        // position just captured.
        if (m_isOn == true)
        {
            m_isOn = false;

            m_StartSound = true;
            Set_On();
            m_StartSound = false;
        }

        // The mark is shown only here; Set_ShopMark can only hide it.
        if(PriceManager.Shared.Get_IsCheck_DeviceType_Price(m_DeviceType) && m_ShopMark != null)
        {
            m_ShopMark.SetActive(true);
        }
    }

    public void Set_ShopMark()
    {
        if (!PriceManager.Shared.Get_IsCheck_DeviceType_Price(m_DeviceType) &&
            m_ShopMark != null)
        {
            m_ShopMark.SetActive(false);
        }
    }

    /// <summary>
    /// Re-reads the owned flag and repaints the button. When the button is pressed, it returns the
    /// icon to rest and runs Set_On again, which saves the selection if the device is now owned and
    /// plays the click sound unless m_StartSound is set.
    /// </summary>
    public void Set_BuyBall()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        if (m_Price != null)
        {
            string strBuy = m_DataManager.Load_Data("Device_" + (int)m_DeviceType + "_Buy");

            if (strBuy != null)
            {
                m_Button.color = new Color(132f / 255f, 223f / 255f, 253f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0, 2.5f, 0);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;

                m_Button_IconSprite.color = Color.white;
            }
            else
            {
                m_Button.color = new Color(255f / 255f, 156f / 255f, 156f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0, 4.5f, 0);
                m_Price.gameObject.SetActive(true);
                m_Button_IconSprite.color = Color.black;
                m_isBuy = false;
            }
        }

        // Without a price label the icon was not moved above and may still be pushed, so the
        // resting position from Awake is kept.
        if (m_Button_Icon != null && m_Price != null)
        {
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }

        if (m_isOn == true)
        {
            m_isOn = false;

            if (m_Button_Icon != null)
            {
                m_Button_Icon.localPosition = m_Icon_PopPos;
            }

            Set_On();
        }
    }

    public void Set_On()
    {
        if (m_isOn == false)
        {
            m_Button.sprite2D = m_Push_Sprite;

            if (m_Button_Icon != null)
            {
                // The offset is added to the current position, so the m_isOn guard keeps it from
                // stacking.
                m_Button_Icon.localPosition = m_Button_Icon.localPosition + new Vector3(0, m_Icon_PushPos_Y, 0);
            }

            m_Shadow.gameObject.SetActive(false);

            m_isOn = true;

            if(m_isBuy)
            {
                if (m_DataManager == null)
                {
                    m_DataManager = DataManager.Shard;
                }

                // Only owned devices are saved as the selection that Device_List.Start restores;
                // an unowned one can be pressed to view it but is not saved.
                m_DataManager.Save_Data("Select_Device", ((int)m_DeviceType).ToString());
                
                m_Button.color = new Color(132f / 255f, 228f / 255f, 253f / 255f, 1f);
            }

            if (m_Device_List == null)
            {
                m_Device_List = Device_List.Shared;
            }

            // Device_List releases the previously pressed button from here.
            m_Device_List.Set_CurDeviceType(m_DeviceType, m_isBuy);

            if (m_StartSound == false)
            {
                SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Button);
            }
            m_StartSound = false;
        }
    }

    /// <summary>
    /// Releases the button by restoring the raised sprite, the icon's resting position, the owned
    /// or unowned colour and the shadow; does nothing if the button is not pressed.
    /// </summary>
    public void Set_Off()
    {
        if (m_isOn == true)
        {
            m_Button.sprite2D = m_Pop_Sprite;

            if (m_Button_Icon != null)
            {
                m_Button_Icon.localPosition = m_Icon_PopPos;
            }

            if (m_isBuy == true)
            {
                m_Button.color = new Color(99f / 255f, 197f / 255f, 1f, 1f);
            }
            else
            {
                m_Button.color = new Color(255f / 255f, 156f / 255f, 156f / 255f, 1f);
            }

            m_Shadow.gameObject.SetActive(true);

            m_isOn = false;
        }
    }
}
