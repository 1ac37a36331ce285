/*
 * Drives the banana group of the ball shop: a row of Shop_Item_Button entries, a matching row of
 * owned-icon objects, and name and description labels with shadow copies. Start restores the saved
 * choice from "Select_Banana", presses that button and fills the labels. After that, a pressed
 * button calls Set_CurItemType, an owned choice calls Set_BuyIcon, and Set_Item redraws a button
 * after a purchase. Both lists are indexed by ball type minus eBall_Banana, so element 0 is the
 * base type and the two lists must line up entry for entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Banana_List : MonoBehaviour {

    public List<Shop_Item_Button>   m_BananaButton_List = new List<Shop_Item_Button>();
    public List<GameObject>         m_BananaIcon_List   = new List<GameObject>();

    public UILabel                  m_Name_Label;
    public UILabel                  m_NameShadow_Label;

    public UILabel                  m_Text_Label;
    public UILabel                  m_TextShadow_Label;

    public GameObject               m_BuyEffect;

    private global::COMMON.eBallType m_CurBallType = global::COMMON.eBallType.eBall_Banana;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Shared is null before this component wakes and
    /// after it is destroyed.
    /// </summary>
    private static Shop_Banana_List m_Instance = null;
    public static Shop_Banana_List Shared
    {
        get { return m_Instance; }
    }

    private void OnDestroy()
    {
        m_BananaButton_List.Clear();
        m_BananaButton_List         = null;
        m_BananaIcon_List.Clear();
        m_BananaIcon_List           = null;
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
        int SelectType = (int)COMMON.eBallType.eBall_Banana;
        // With no saved value the field keeps its default of eBall_Banana; a stored value that is
        // not an integer makes int.Parse throw.
        string str = DataManager.Shard.Load_Data("Select_Banana");
        if (str != null)
        {
            SelectType = int.Parse(str);
            m_CurBallType = (global::COMMON.eBallType)SelectType;
        }

        // Example: a saved type two past eBall_Banana presses m_BananaButton_List[2] and shows
        // m_BananaIcon_List[2].
        m_BananaButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].Set_On();
        m_BananaIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].SetActive(true);

        Set_Button(m_CurBallType);
    }

    /// <summary>
    /// Reads the name and description from Shop_Item_Manager's lists with the same offset, and
    /// mirrors each into its shadow label.
    /// </summary>
    public void Set_Button(global::COMMON.eBallType _ballType)
    {
        m_Name_Label.text = Shop_Item_Manager.Shared.m_Banana_Title_List[(int)_ballType - (int)global::COMMON.eBallType.eBall_Banana];
        m_NameShadow_Label.text = m_Name_Label.text;

        m_Text_Label.text = Shop_Item_Manager.Shared.m_Banana_Text_List[(int)_ballType - (int)global::COMMON.eBallType.eBall_Banana];
        m_TextShadow_Label.text = m_Text_Label.text;
    }
    public void Set_CurItemType(global::COMMON.eBallType _curballType, bool _isBuy)
    {
        // Choosing the type already held changes nothing; eBall_Non is skipped because it has no
        // button or icon to release.
        if (m_CurBallType != _curballType)
        {
            if (m_CurBallType != global::COMMON.eBallType.eBall_Non)
            {
                m_BananaButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].Set_Off();
                m_BananaIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].SetActive(false);
            }

            m_CurBallType = _curballType;

            // Unowned types get no icon, but the labels still switch so the player can read about
            // them.
            if (_isBuy)
            {
                m_BananaIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].SetActive(true);
            }

            Set_Button(m_CurBallType);
        }
    }

    public void Set_Item(global::COMMON.eBallType _curballType, bool _isBuy)
    {
        m_CurBallType = _curballType;

        // Rereads the stored owned flag on the button, then refreshes shop marks across all three
        // groups, because each mark depends on PriceManager's check for its own type.
        m_BananaButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].Set_BuyItem();
        MarkCheck();
        Shop_Bomb_List.Shared.MarkCheck();
        Shop_Beam_List.Shared.MarkCheck();
        Set_Button(m_CurBallType);
    }
    public void MarkCheck()
    {
        for (int i = 0; i < m_BananaButton_List.Count; i++)
            m_BananaButton_List[i].Set_ShopMark();
    }

    public void Show_BuyEffect()
    {
        // Turning the effect off and then on enables it afresh even when it is still active.
        m_BuyEffect.SetActive(false);
        m_BuyEffect.SetActive(true);
    }
    public void Set_BuyIcon()
    {
        // Uses the stored current type rather than an argument, so it lights whichever type this
        // list holds at the moment of the call.
        m_BananaIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Banana].SetActive(true);
    }
}
