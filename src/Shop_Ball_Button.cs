/*
 * Shows one ball type in the shop as a press-and-release button tied to saved purchase and
 * selection data. Start reads the bought flag under a key built from the type, sets the tint, icon
 * height and price or unlock text, and records the released icon position. Set_On presses the
 * button, saving the choice when bought and telling Marble_List, and Set_Off releases it. BuyCheck
 * and Set_BuyBall re-read the flag after a purchase.
 */
using UnityEngine;

public class Shop_Ball_Button : MonoBehaviour
{
    public COMMON.eBallType m_BallType = COMMON.eBallType.eBall_Normal;
    public UI2DSprite m_Button = null;
    public GameObject m_Shadow = null;
    public Transform m_Button_Icon = null;
    public UI2DSprite m_Button_IconSprite = null;
    public UILabel m_Price = null;
    public float m_Icon_PushPos_Y = 0f;
    public Sprite m_Pop_Sprite = null;
    public Sprite m_Push_Sprite = null;
    public GameObject m_ShopMark = null;

    private Vector4 m_Border = Vector4.zero;
    /// <summary>
    /// Icon position with the button released; Set_Off returns the icon here, while Set_On pushes
    /// from wherever the icon currently is.
    /// </summary>
    private Vector3 m_Icon_PopPos = Vector3.zero;
    private bool m_isBuy = false;
    private bool m_isOn = false;
    private DataManager m_DataManager = null;
    /// <summary>
    /// Set_On resets this to false at the end of each press, so setting it silences only the next
    /// one.
    /// </summary>
    public bool m_StartSound = false;

    void OnDestroy()
    {
        m_Button = null;
        m_Shadow = null;
        m_Button_Icon = null;
        m_Button_IconSprite = null;
        m_Price = null;
        m_Pop_Sprite = null;
        m_Push_Sprite = null;
        m_ShopMark = null;
        m_DataManager = null;
    }

    // Use this for initialization
    void Start()
    {
        m_DataManager = DataManager.Shard;
        // The default ball is recorded as bought on every Start, so later reads of its key find it
        // bought.
        if (m_BallType == COMMON.eBallType.eBall_Normal)
        {
            // Keys join the type's numeric value, so a type with value 4 uses Marble_4_Buy;
            // Shop_Buy_Button reads the same key form.
            m_DataManager.Save_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy", "True");
            m_isBuy = true;
        }
        
        if (m_Button_Icon != null)
        {
            m_Button_IconSprite = m_Button_Icon.gameObject.GetComponent<UI2DSprite>();
        }
        
        // Without a price label none of the tint, icon height or label is set here, and m_isBuy
        // keeps its value from above: true only for the default ball.
        if (m_Price != null)
        {
            string vBuyCheck = m_DataManager.Load_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy");
            // Any non-null value counts as bought; the stored text itself is not checked.
            if (vBuyCheck != null)
            {
                m_Button.color = new Color(99f / 255f, 197f / 255f, 1f, 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 2.5f, 0f);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;
                m_Button_IconSprite.color = Color.white;
            }
            else
            {
                m_Button.color = new Color(1f, (156f / 255f), (156f / 255f), 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 4.5f, 0f);
                m_Price.gameObject.SetActive(true);
                // Unlock-by-condition types show a localized condition with a threshold instead of
                // a number from PriceManager.
                switch (m_BallType)
                {
                    case COMMON.eBallType.eBall_DominoMarble:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#Shop_Ball_Domino");
                        break;
                    case COMMON.eBallType.eBall_Twin:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n500";
                        break;
                    case COMMON.eBallType.eBall_Heart:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#Level") + "\n10";
                        break;
                    case COMMON.eBallType.eBall_Clover:
                        int t_Count = 50;
                        string t_CountString = m_DataManager.Load_Data("LuckyCoinCount");
                        if(t_CountString != null)
                        {
                            // Shows how many lucky coins remain of 50: 12 saved gives 38, and 60
                            // saved gives -10, which is clamped to 0 below. Non-numeric saved text
                            // makes int.Parse throw.
                            t_Count = 50 - int.Parse(t_CountString);
                        }
                        
                        if(t_Count <= 0)
                        {
                            t_Count = 0;
                        }
                        m_Price.text = LanguageManager.GetInstance().GetWord("#LuckyCoin") + "\n" + t_Count.ToString();
                        break;
                    case COMMON.eBallType.eBall_Dog:
                        m_Price.text = LanguageManager.GetInstance().GetWord("#BestScore") + "\n3000";
                        break;
                    default:
                        m_Price.text = PriceManager.Shared.m_MarblePrice_List[(int)m_BallType].m_Price.ToString();
                        break;
                }
                
                m_Button_IconSprite.color = Color.black;
                m_isBuy = false;
            }
        }

        if (m_Button_Icon != null)
        {
            // Taken after the bought or unbought height is applied and before any press, so it is
            // the released position.
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }

        // m_isOn is true here only if Set_On ran earlier; the flag is cleared and Set_On is
        // reapplied silently, so the press uses the icon height and m_isBuy set above.
        if (m_isOn)
        {
            m_isOn = false;
            m_StartSound = true;
            Set_On();
            m_StartSound = false;
        }

        // The mark is shown when PriceManager's check for this type returns true; Set_ShopMark is
        // the only method here that hides it again.
        if (PriceManager.Shared.Get_IsCheck_BallType_Price(m_BallType) && (m_ShopMark != null))
        {
            m_ShopMark.SetActive(true);
        }
    }

    /// <summary>
    /// Only ever sets m_isBuy to true and changes no visuals; Set_BuyBall does both.
    /// </summary>
    public void BuyCheck()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        string vBuyCheck = m_DataManager.Load_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy");
        if (vBuyCheck != null)
        {
            m_isBuy = true;
        }
    }

    public void Set_ShopMark()
    {
        // Hides the mark once the check turns false; this method never shows it.
        if (PriceManager.Shared.Get_IsCheck_BallType_Price(m_BallType) == false && m_ShopMark != null)
        {
            m_ShopMark.SetActive(false);
        }
    }

    /// <summary>
    /// Redraws the button from the saved flag like Start, but without setting the label text.
    /// </summary>
    public void Set_BuyBall()
    {
        if (m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        if (m_Price != null)
        {
            string vBuyCheck = m_DataManager.Load_Data("Marble_" + (((int)m_BallType)).ToString() + "_Buy");
            if (vBuyCheck != null)
            {
                m_Button.color = new Color((132f / 255f), (223f / 255f), (253f / 255f), 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 2.5f, 0f);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;
                m_Button_IconSprite.color = Color.white;
            }
            else
            {
                m_Button.color = new Color(1f, (156f / 255f), (156f / 255f), 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 4.5f, 0f);
                m_Price.gameObject.SetActive(true);
                m_Button_IconSprite.color = Color.black;
                m_isBuy = false;
            }
        }

        // Without a price label the icon was not moved above and may still be pushed, so the
        // raised position from Start is kept.
        if (m_Button_Icon != null && m_Price != null)
        {
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }

        if (m_isOn)
        {
            // Set_On does nothing while m_isOn is true, so the flag is cleared first, and it
            // pushes the icon from its raised position.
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
            if (m_DataManager == null)
            {
                m_DataManager = DataManager.Shard;
            }

            m_Button.sprite2D = m_Push_Sprite;
            if (m_Button_Icon != null)
            {
                // The offset adds to the current position; the m_isOn guard keeps a second call
                // from adding it again.
                m_Button_Icon.localPosition = m_Button_Icon.localPosition + new Vector3(0, m_Icon_PushPos_Y, 0);
            }
            m_Shadow.gameObject.SetActive(false);
            
            m_isOn = true;

            if (m_isBuy)
            {
                m_DataManager.Save_Data("Select_Marble", ((int)m_BallType).ToString());
                m_Button.color = new Color((132f / 255f), (228f / 255f), (253f / 255f), 1f);
            }
            Marble_List.Shared.Set_CurBallType(m_BallType,m_isBuy);
            // The button sound is skipped while m_StartSound is set for a silent selection.
            if (m_StartSound == false)
            {
                SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_Button);
            }
            m_StartSound = false;
        }

    }

    public void Set_Off()
    {
        if (m_isOn)
        {
            m_Button.sprite2D = m_Pop_Sprite;
            if (m_Button_Icon != null)
            {
                // Restores the stored position instead of subtracting the push offset, so repeated
                // presses and releases don't drift.
                m_Button_Icon.localPosition = m_Icon_PopPos;
            }

            if (m_isBuy)
            {
                m_Button.color = new Color((99f / 255f), (197f / 255f), 1f, 1f);
            }
            else
            {
                m_Button.color = new Color(1f, (156f / 255f), (156f / 255f), 1f);
            }
            m_Shadow.gameObject.SetActive(true);
            m_isOn = false;
        }
    }
}
