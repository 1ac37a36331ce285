/*
 * Manages the bomb group of the ball shop: a row of item buttons, a matching row of owned icons,
 * and name and description labels, each with a shadow label. Start loads "Select_Bomb", presses
 * the saved button, shows its icon and writes the labels. Later presses come in through
 * Set_CurItemType, owned selections through Set_BuyIcon, and a finished purchase through Set_Item.
 * Indexes are the ball type minus eBall_Bomb, so entry 0 of both lists is the base bomb and both
 * lists need the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Bomb_List : MonoBehaviour {
    
    public List<Shop_Item_Button> m_BombButton_List = new List<Shop_Item_Button>();
    public List<GameObject> m_BombIcon_List = new List<GameObject>();

    public UILabel                  m_Name_Label;
    public UILabel                  m_NameShadow_Label;
    
    public UILabel                  m_Text_Label;
    public UILabel                  m_TextShadow_Label;

    public GameObject               m_BuyEffect;

    private COMMON.eBallType        m_CurBallType = COMMON.eBallType.eBall_Bomb;

    /// <summary>
    /// Set when this component wakes and cleared when it is destroyed; outside that window Shared
    /// returns null.
    /// </summary>
    private static Shop_Bomb_List m_Instance = null;
    public static Shop_Bomb_List Shared
    {
        get { return m_Instance; }
    }

    private void OnDestroy()
    {
        m_BombButton_List.Clear();
        m_BombButton_List           = null;
        m_BombIcon_List.Clear();
        m_BombIcon_List             = null;
        m_Name_Label                = null;
        m_NameShadow_Label          = null;
        m_Text_Label                = null;
        m_TextShadow_Label          = null;
        m_BuyEffect                 = null;

        m_Instance                  = null;
    }
    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        int SelectType = (int)COMMON.eBallType.eBall_Bomb;
        // A missing value leaves the default eBall_Bomb; stored text that does not parse as an
        // integer throws.
        string str = DataManager.Shard.Load_Data("Select_Bomb");
        if (str != null)
        {
            SelectType = int.Parse(str);
            m_CurBallType = (COMMON.eBallType)SelectType;
        }

        // Example: a saved type three past eBall_Bomb presses m_BombButton_List[3] and shows
        // m_BombIcon_List[3].
        m_BombButton_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Bomb].Set_On();
        m_BombIcon_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Bomb].SetActive(true);

        Set_Button(m_CurBallType);
    }

    /// <summary>
    /// Name and description come from Shop_Item_Manager's bomb lists at the same offset; the shadow
    /// labels copy them.
    /// </summary>
    public void Set_Button(COMMON.eBallType _ballType)
    {
        m_Name_Label.text = Shop_Item_Manager.Shared.m_Bomb_Title_List[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb];
        m_NameShadow_Label.text = m_Name_Label.text;

        m_Text_Label.text = Shop_Item_Manager.Shared.m_Bomb_Text_List[(int)_ballType - (int)COMMON.eBallType.eBall_Bomb];
        m_TextShadow_Label.text = m_Text_Label.text;
    }
    public void Set_CurItemType(COMMON.eBallType _curballType, bool _isBuy)
    {
        // Nothing happens when the type is already current; eBall_Non skips the release because it
        // has no entry.
        if (m_CurBallType != _curballType)
        {
            if (m_CurBallType != global::COMMON.eBallType.eBall_Non)
            {
                m_BombButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Bomb].Set_Off();
                m_BombIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Bomb].SetActive(false);
            }
            
            m_CurBallType = _curballType;
            
            // The icon is shown only for an owned type, while the labels change in every case.
            if (_isBuy)
            {
                m_BombIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Bomb].SetActive(true);
            }

            Set_Button(m_CurBallType);
        }
    }

    public void Set_Item(COMMON.eBallType _curballType, bool _isBuy)
    {
        m_CurBallType = _curballType;

        // After the button rereads its owned flag, marks in the banana, bomb and beam groups are
        // refreshed, as each follows PriceManager's check for its type.
        m_BombButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Bomb].Set_BuyItem();
        Shop_Banana_List.Shared.MarkCheck();
        MarkCheck();
        Shop_Beam_List.Shared.MarkCheck();
        Set_Button(m_CurBallType);
    }
    public void MarkCheck()
    {
        for (int i = 0; i < m_BombButton_List.Count; i++)
            m_BombButton_List[i].Set_ShopMark();
    }

    public void Show_BuyEffect()
    {
        // Deactivating then reactivating enables the effect again even when it has not finished.
        m_BuyEffect.SetActive(false);
        m_BuyEffect.SetActive(true);
    }
    public void Set_BuyIcon()
    {
        // Acts on the list's stored current type, so the lit icon is the one this list holds when
        // called.
        m_BombIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Bomb].SetActive(true);
    }
}
