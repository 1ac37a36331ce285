/*
 * Handles one item button in the ball shop: its owned or unowned look, its price, its pressed
 * state and its shop mark. Awake caches DataManager, the three list singletons and
 * Shop_Item_Manager, marks the base banana, bomb and beam types as owned, and sets tint, icon and
 * price from the stored "Item_<type>_Buy" flag. Set_On presses the button and then saves the
 * selection for an owned type or opens the buy popup for an unowned one. It then tells the list
 * for its type range to switch, and that list releases the previous button through Set_Off.
 * Set_BuyItem redraws the button after a purchase.
 */
using UnityEngine;

public class Shop_Item_Button : MonoBehaviour
{
    public UI2DSprite           m_Button;
    public GameObject           m_Shadow;
    public Transform            m_Button_Icon;
    public UI2DSprite           m_Button_IconSprite;
    public UILabel              m_Price;

    /// <summary>
    /// Vertical offset added to the icon when pressed; Set_Off restores the saved resting position
    /// instead of subtracting it.
    /// </summary>
    public float                m_Icon_PushPos_Y;

    /// <summary>
    /// Chooses the list, price table and save key: eBall_Banana to eBall_Note is banana, eBall_Bomb
    /// to eBall_FootBall is bomb, and eBall_Beam to eBall_Beam_6 is beam.
    /// </summary>
    public global::COMMON.eBallType m_BallType = global::COMMON.eBallType.eBall_Non;

    public Sprite               m_Pop_Sprite;
    public Sprite               m_Push_Sprite;

    public GameObject           m_ShopMark;

    private bool                m_isBuy = false;
    /// <summary>
    /// Guards Set_On and Set_Off, so repeated calls do not move the icon or swap the sprite twice.
    /// </summary>
    private bool                m_isOn = false;
    
    private DataManager         m_DataManager;
    private Shop_Banana_List    m_Shop_Banana_List;
    private Shop_Bomb_List      m_Shop_Bomb_List;
    private Shop_Beam_List      m_Shop_Beam_List;
    private Shop_Item_Manager   m_Shop_Item_Manager;

    private Vector4             m_Border = Vector4.zero;
    /// <summary>
    /// Icon position while not pressed, captured after the owned or unowned layout is applied.
    /// </summary>
    private Vector3             m_Icon_PopPos = Vector3.zero;

    private void OnDestroy()
    {
        m_Button                    = null;
        m_Shadow                    = null;
        m_Button_Icon               = null;
        m_Button_IconSprite         = null;
        m_Price                     = null;
        m_Pop_Sprite                = null;
        m_Push_Sprite               = null;
        m_ShopMark                  = null;
        m_DataManager               = null;
        m_Shop_Banana_List          = null;
        m_Shop_Bomb_List            = null;
        m_Shop_Beam_List            = null;
        m_Shop_Item_Manager         = null;
    }
    void Awake()
    {
        // These Shared getters return null until their own Awake has run, which is why Set_On
        // fetches them again while they are still null.
        m_DataManager           = DataManager.Shard;
        m_Shop_Banana_List      = Shop_Banana_List.Shared;
        m_Shop_Bomb_List        = Shop_Bomb_List.Shared;
        m_Shop_Beam_List        = Shop_Beam_List.Shared;
        m_Shop_Item_Manager     = Shop_Item_Manager.Shared;

        // The base type of each group is written as owned on every Awake, so it never shows a
        // price.
        if (m_BallType == global::COMMON.eBallType.eBall_Banana ||
            m_BallType == global::COMMON.eBallType.eBall_Bomb ||
            m_BallType == global::COMMON.eBallType.eBall_Beam)
        {
            m_DataManager.Save_Data("Item_" + ((int)m_BallType).ToString() + "_Buy", "True");
            m_isBuy = true;
        }

        if (m_Button_Icon != null) m_Button_IconSprite = m_Button_Icon.GetComponent<UI2DSprite>();

        if (m_Price != null)
        {
            // Any stored value counts as owned; only a missing key shows the price.
            string str = m_DataManager.Load_Data("Item_" + ((int)m_BallType).ToString() + "_Buy");
            if (str != null)
            {
                m_Button.color = new Color(99f / 255f, 197f / 255f, 1f, 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 2.5f, 0f);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;
                m_Button_IconSprite.color = Color.white;
            }

            else
            {
                m_Button.color = new Color(1f, 156f / 255f, 156f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 4.5f, 0f);
                m_Price.gameObject.SetActive(true);

                if((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Banana && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Note)
                {
                    // The minus one maps the first type after each base to entry 0. Example: a
                    // type two past eBall_Banana reads m_BananaPrice_List[1].
                    m_Price.text = PriceManager.Shared.m_BananaPrice_List[(int)m_BallType - (int)global::COMMON.eBallType.eBall_Banana - 1].m_Price.ToString();
                }
                else if((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Bomb && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_FootBall)
                {
                    m_Price.text = PriceManager.Shared.m_BombPrice_List[(int)m_BallType - (int)global::COMMON.eBallType.eBall_Bomb - 1].m_Price.ToString();
                }
                else if((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Beam && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Beam_6)
                {
                    m_Price.text = PriceManager.Shared.m_BeamPrice_List[(int)m_BallType - (int)global::COMMON.eBallType.eBall_Beam - 1].m_Price.ToString();
                }
                
                // An unowned icon is drawn black.
                m_Button_IconSprite.color = Color.black;
                m_isBuy = false;
            }
        }

        if (m_Button_Icon != null)
            m_Icon_PopPos = m_Button_Icon.localPosition;

        // m_isOn can be true here only if Set_On ran before Awake; clearing it and calling Set_On
        // again redoes the press with the layout just applied.
        if (m_isOn)
        {
            m_isOn = false;
            Set_On();
        }

        // Shows the shop mark when PriceManager's check returns true for this type.
        if (PriceManager.Shared.Get_IsCheck_ItemType_Price(m_BallType))
        {
            if (m_ShopMark != null) m_ShopMark.SetActive(true);
        }
    }
    public void Set_ShopMark()
    {
        // Only hides the mark, once the check turns false; the mark is shown only in Awake.
        if (!PriceManager.Shared.Get_IsCheck_ItemType_Price(m_BallType))
        {
            if (m_ShopMark != null) m_ShopMark.SetActive(false);
        }
    }
    public void Set_BuyItem()
    {
        // Fetched again in case this runs before Awake has cached it.
        if (m_DataManager == null) m_DataManager = DataManager.Shard;

        if (m_Price != null)
        {
            string str = m_DataManager.Load_Data("Item_" + ((int)m_BallType).ToString() + "_Buy");
            if (str != null)
            {
                m_Button.color = new Color(132f / 255f, 223f / 255f, 253f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 2.5f, 0f);
                m_Price.gameObject.SetActive(false);
                m_isBuy = true;
                m_Button_IconSprite.color = Color.white;
            }

            else
            {
                m_Button.color = new Color(1f, 156f / 255f, 156f / 255f, 1f);
                m_Button_Icon.localPosition = new Vector3(0f, 4.5f, 0f);
                m_Button_IconSprite.color = Color.black;
                m_Price.gameObject.SetActive(true);
                m_isBuy = false;
            }
        }

        // Without a price label the icon was not moved above and may still be pushed, so the
        // resting position from Awake is kept.
        if (m_Button_Icon != null && m_Price != null)
            m_Icon_PopPos = m_Button_Icon.localPosition;

        // A pressed button is released to its new resting position and pressed again, so a type
        // bought while selected is saved as the selection and gets the owned tint.
        if (m_isOn)
        {
            m_isOn = false;
            if (m_Button_Icon != null)
                m_Button_Icon.localPosition = m_Icon_PopPos;
            Set_On();
        }
    }

    public void Set_On()
    {
        if (!m_isOn)
        {
            if (m_DataManager == null) m_DataManager = DataManager.Shard;
            if (m_Shop_Banana_List == null) m_Shop_Banana_List = Shop_Banana_List.Shared;
            if (m_Shop_Bomb_List == null) m_Shop_Bomb_List = Shop_Bomb_List.Shared;
            if (m_Shop_Beam_List == null) m_Shop_Beam_List = Shop_Beam_List.Shared;
            if (m_Shop_Item_Manager == null) m_Shop_Item_Manager = Shop_Item_Manager.Shared;

            m_Button.sprite2D = m_Push_Sprite;

            // Adds to the current position, so a second press without Set_Off would lift the icon
            // twice; the m_isOn check prevents that.
            if (m_Button_Icon != null)
                m_Button_Icon.localPosition = m_Button_Icon.localPosition + new Vector3(0, m_Icon_PushPos_Y, 0);

            m_Shadow.gameObject.SetActive(false);
            m_isOn = true;

            // Owned types are saved under their group's key, which the list's Start reads to
            // restore the choice.
            if (m_isBuy)
            {
                if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Banana && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Note)
                {
                    m_DataManager.Save_Data("Select_Banana", ((int)m_BallType).ToString());
                    // Runs before the list's Set_CurItemType, so it lights the icon of the type
                    // the list still holds. When the list already holds this type, as in its
                    // Start, Set_CurItemType does nothing and this icon stays lit.
                    m_Shop_Banana_List.Set_BuyIcon();
                }
                else if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Bomb && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_FootBall)
                {
                    m_DataManager.Save_Data("Select_Bomb", ((int)m_BallType).ToString());
                    m_Shop_Bomb_List.Set_BuyIcon();
                }
                else if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Beam && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Beam_6)
                {
                    m_DataManager.Save_Data("Select_Beam", ((int)m_BallType).ToString());
                    m_Shop_Beam_List.Set_BuyIcon();
                }

                m_Button.color = new Color(132f / 255f, 228f / 255f, 253f/255f, 1f);
            }

            else m_Shop_Item_Manager.Show_BuyPopup(m_BallType);

            // The list is told in both cases, so an unowned type still becomes the list's current
            // type and its labels are shown.
            if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Banana && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Note)
                m_Shop_Banana_List.Set_CurItemType(m_BallType, m_isBuy);
            else if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Bomb && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_FootBall)
                m_Shop_Bomb_List.Set_CurItemType(m_BallType, m_isBuy);
            else if ((int)m_BallType >= (int)global::COMMON.eBallType.eBall_Beam && (int)m_BallType <= (int)global::COMMON.eBallType.eBall_Beam_6)
                m_Shop_Beam_List.Set_CurItemType(m_BallType, m_isBuy);
        }
        else
        {
            // Pressing a selected unowned button again reopens the buy popup.
            if (!m_isBuy) m_Shop_Item_Manager.Show_BuyPopup(m_BallType);
        }
    }
    public void Set_Off()
    {
        if (m_isOn)
        {
            // Release restores the normal sprite, the resting icon position, the owned or unowned
            // tint and the shadow.
            m_Button.sprite2D = m_Pop_Sprite;

            if (m_Button_Icon != null)
                m_Button_Icon.localPosition = m_Icon_PopPos;

            if (m_isBuy)
            {
                m_Button.color = new Color(99f / 255f, 197f / 255f, 1f, 1f);
            }
            else
            {
                m_Button.color = new Color(1f, 156f / 255f, 156f / 255f, 1f);
            }

            m_Shadow.gameObject.SetActive(true);

            m_isOn = false;
        }
    }
}
