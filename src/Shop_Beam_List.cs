/*
 * Runs the beam group of the ball shop, pairing a row of item buttons with a row of owned-icon
 * objects and keeping name and description labels, plus their shadows, in step with the chosen
 * beam. On Start it reads "Select_Beam", presses the matching button, lights its icon and fills
 * the labels. Buttons then report presses through Set_CurItemType and owned picks through
 * Set_BuyIcon, and Set_Item redraws a button once it is bought. Each list position is the ball
 * type minus eBall_Beam, so both lists must follow the same order starting with the base type.
 */
using UnityEngine;
using System.Collections.Generic;

public class Shop_Beam_List : MonoBehaviour
{
    public List<Shop_Item_Button> m_BeamButton_List = new List<Shop_Item_Button>();
    public List<GameObject> m_BeamIcon_List = new List<GameObject>();

    public UILabel                  m_Name_Label;
    public UILabel                  m_NameShadow_Label;

    public UILabel                  m_Text_Label;
    public UILabel                  m_TextShadow_Label;

    public GameObject               m_BuyEffect;

    private COMMON.eBallType        m_CurBallType = COMMON.eBallType.eBall_Beam;

    /// <summary>
    /// Assigned in Awake and reset in OnDestroy; callers get null outside that lifetime.
    /// </summary>
    private static Shop_Beam_List m_Instance = null;
    public static Shop_Beam_List Shared
    {
        get { return m_Instance; }
    }

    private void OnDestroy()
    {
        m_BeamButton_List.Clear();
        m_BeamButton_List           = null;
        m_BeamIcon_List.Clear();
        m_BeamIcon_List             = null;
        m_Name_Label                = null;
        m_NameShadow_Label          = null;
        m_Text_Label                = null;
        m_TextShadow_Label          = null;
        m_BuyEffect                 = null;

        m_Instance = null;
    }
    void Awake()
    {
        m_Instance = this;
    }

    void Start()
    {
        int SelectType = (int)COMMON.eBallType.eBall_Beam;
        // When nothing is saved the default eBall_Beam stays; non-integer saved text makes
        // int.Parse throw.
        string str = DataManager.Shard.Load_Data("Select_Beam");
        if (str != null)
        {
            SelectType = int.Parse(str);
            m_CurBallType = (COMMON.eBallType)SelectType;
        }

        // Example: a saved type one past eBall_Beam presses m_BeamButton_List[1] and shows
        // m_BeamIcon_List[1].
        m_BeamButton_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Beam].Set_On();
        m_BeamIcon_List[(int)m_CurBallType - (int)COMMON.eBallType.eBall_Beam].SetActive(true);

        Set_Button(m_CurBallType);
    }

    /// <summary>
    /// Fetches title and description from Shop_Item_Manager with the same offset and copies each
    /// into its shadow label.
    /// </summary>
    public void Set_Button(COMMON.eBallType _ballType)
    {
        m_Name_Label.text = Shop_Item_Manager.Shared.m_Beam_Title_List[(int)_ballType - (int)COMMON.eBallType.eBall_Beam];
        m_NameShadow_Label.text = m_Name_Label.text;

        m_Text_Label.text = Shop_Item_Manager.Shared.m_Beam_Text_List[(int)_ballType - (int)COMMON.eBallType.eBall_Beam];
        m_TextShadow_Label.text = m_Text_Label.text;
    }
    public void Set_CurItemType(COMMON.eBallType _curballType, bool _isBuy)
    {
        // A repeat of the current type is ignored; eBall_Non has nothing to release, so that step
        // is skipped.
        if (m_CurBallType != _curballType)
        {
            if (m_CurBallType != global::COMMON.eBallType.eBall_Non)
            {
                m_BeamButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Beam].Set_Off();
                m_BeamIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Beam].SetActive(false);
            }
            
            m_CurBallType = _curballType;
            // Only an owned type lights its icon; the labels are updated whether it is owned or
            // not.
            if (_isBuy)
            {
                m_BeamIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Beam].SetActive(true);
            }

            Set_Button(m_CurBallType);
        }
    }

    public void Set_Item(COMMON.eBallType _curballType, bool _isBuy)
    {
        m_CurBallType = _curballType;

        // Refreshes the bought button from storage, then the shop marks in all three groups, since
        // each mark follows PriceManager's check for its own type.
        m_BeamButton_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Beam].Set_BuyItem();
        Shop_Banana_List.Shared.MarkCheck();
        Shop_Bomb_List.Shared.MarkCheck();
        MarkCheck();
        Set_Button(m_CurBallType);
    }
    public void MarkCheck()
    {
        for (int i = 0; i < m_BeamButton_List.Count; i++)
            m_BeamButton_List[i].Set_ShopMark();
    }

    public void Show_BuyEffect()
    {
        // Off then on makes the effect start over even if it is already active.
        m_BuyEffect.SetActive(false);
        m_BuyEffect.SetActive(true);
    }
    public void Set_BuyIcon()
    {
        // Lights the icon for the type this list currently holds, not for a passed-in type.
        m_BeamIcon_List[(int)m_CurBallType - (int)global::COMMON.eBallType.eBall_Beam].SetActive(true);
    }
}
