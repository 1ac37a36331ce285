/*
 * Runs one upgrade option button: its selected state, its row of level bars and its notice marker.
 * Awake caches DataManager, saves the icon's rest position, applies a preset selection without
 * sound, lights the bars from saved data and shows the marker if PriceManager flags this type.
 * Set_On is the only path that tells UpGrade_Manager which type is selected; Set_Off only restores
 * the look. Set_UpGradeBar and MarkCheck can be called again later to refresh the bars and the
 * marker.
 */
using COMMON;
using System.Collections.Generic;
using UnityEngine;

public class UpGrade_Button : MonoBehaviour
{
    public eUpGradeType m_UpGradeType;
    public Sprite m_UpGradeBar_Pop;
    public Sprite m_UpGradeBar_Push;
    public UI2DSprite m_Button;
    public GameObject m_Shadow;

    public Transform m_Button_Icon;
    public float m_Icon_PushPos_Y;
    public Sprite m_Pop_Sprite;
    public Sprite m_Push_Sprite;

    public GameObject m_ShopMark;

    /// <summary>
    /// Selection state; setting it in the inspector makes the button start selected.
    /// </summary>
    public bool m_isOn;
    DataManager m_DataManager;
    public List<UI2DSprite> m_UpGradeBarList = new List<UI2DSprite>();
    public List<GameObject> m_UpGradeBarShadowList = new List<GameObject>();

    /// <summary>
    /// True only while Awake applies the preset selection, so Set_On skips the button sound then.
    /// </summary>
    bool m_StartSound;

    Vector4 m_Border = Vector4.zero;
    private Vector3 m_Icon_PopPos = Vector3.zero;

    private void OnDestroy()
    {
        m_UpGradeBarList.Clear();
        m_UpGradeBarList = null;
        m_UpGradeBarShadowList.Clear();
        m_UpGradeBarShadowList = null;
        m_UpGradeBar_Pop = null;
        m_UpGradeBar_Push = null;
        m_Button = null;
        m_Shadow = null;
        m_Button_Icon = null;
        m_Pop_Sprite = null;
        m_Push_Sprite = null;
        m_ShopMark = null;
        m_DataManager = null;
    }

    private void Awake()
    {
        m_DataManager = DataManager.Shard;

        if (m_Button_Icon != null)
        {
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }

        if (m_isOn == true)
        {
            // Set_On does nothing when m_isOn is already true, so the flag is cleared first for
            // the preset to take effect. This also reports the type to UpGrade_Manager during
            // Awake.
            m_isOn = false;
			m_StartSound = true;
            Set_On();
			m_StartSound = false;
        }

        Set_UpGradeBar();

        // The marker is only switched on here; MarkCheck is the step that can switch it off later.
        // Each type maps to its own PriceManager check, and a type not listed leaves the marker as
        // it is.
        if (m_UpGradeType == eUpGradeType.eUpGrade_MaxCount)
        {
            if(PriceManager.Shared.Get_IsCheck_UpGrade_MaxCount_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_MaxCollision)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_MaxCollision_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_GageSpeed)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_GageSpeed_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Ball_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Ball_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Gem_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Gem_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_BombBlock_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_BombBlock_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Banana_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Banana_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Pig_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Pig_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Fever_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Fever_Appear_Price() == true)
            {
                m_ShopMark.SetActive(true);
            }
        }
    }

    public void Set_On()
    {
        if (m_isOn == false)
        {
            m_Button.sprite2D = m_Push_Sprite;
            if (m_Button_Icon != null)
            {
                // The offset adds to the current icon position; the m_isOn guard stops it from
                // stacking, and Set_Off restores the saved rest position.
                m_Button_Icon.localPosition = m_Button_Icon.localPosition + new Vector3(0, m_Icon_PushPos_Y);
            }
            m_Shadow.gameObject.SetActive(false);
            m_isOn = true;
            // A selected button gets a warm tint with full red and about 0.65 green and blue;
            // Set_Off replaces it with a bluish tint.
            m_Button.color = new Color(1f, 0.64705884f, 0.64705884f);

            // Notifies UpGrade_Manager only on a real change from off to on, because the guard
            // above skips repeated calls.
            UpGrade_Manager.Shared.Set_UpGrade(m_UpGradeType);
            if (m_StartSound == false)
            {
                SoundManager.GetInstance().Play_SE(eSE.eSE_Button);
            }
        }
    }

    public void Set_Off()
    {
        // Does not notify UpGrade_Manager; deselection only changes the look. A button that has
        // never been on keeps its inspector colour, because only these two methods change it.
        if (m_isOn == true)
        {
            m_Button.sprite2D = m_Pop_Sprite;
            if (m_Button_Icon != null)
            {
                m_Button_Icon.localPosition = m_Icon_PopPos;
            }
            m_Shadow.gameObject.SetActive(true);
            m_Button.color = new Color(0.56078434f, 0.5803922f, 1f);
            m_isOn = false;
        }
    }

    public void Set_UpGradeBar()
    {
        // Fetches DataManager if Awake has not cached it, so this method can also run before
        // Awake.
        if(m_DataManager == null)
        {
            m_DataManager = DataManager.Shard;
        }

        // A missing save entry leaves _data null and gives zero lit bars; a non-numeric entry
        // makes int.Parse throw.
        string _data = null;
        int _UpGradeBarNum = 0;
        switch(m_UpGradeType)
        {
            case eUpGradeType.eUpGrade_MaxCount:
                {
                    _data = m_DataManager.Load_Data("UpGrade_MaxCount");
                }
                break;
            case eUpGradeType.eUpGrade_MaxCollision:
                {
                    _data = m_DataManager.Load_Data("UpGrade_MaxCollision");
                }
                break;
            case eUpGradeType.eUpGrade_GageSpeed:
                {
                    _data = m_DataManager.Load_Data("UpGrade_GageSpeed");
                }
                break;
            case eUpGradeType.eUpGrade_Ball_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_Ball_Appear");
                }
                break;
            case eUpGradeType.eUpGrade_Gem_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_Gem_Appear");
                }
                break;
            case eUpGradeType.eUpGrade_BombBlock_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_BombBlock_Appear");
                }
                break;
            case eUpGradeType.eUpGrade_Banana_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_Banana_Appear");
                }
                break;
            case eUpGradeType.eUpGrade_Pig_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_Pig_Appear");
                }
                break;
            case eUpGradeType.eUpGrade_Fever_Appear:
                {
                    _data = m_DataManager.Load_Data("UpGrade_Fever_Appear");
                }
                break;
        }

        if (_data != null)
        {
            _UpGradeBarNum = int.Parse(_data);
        }

        // Lights bars 0 through N-1 for saved level N; for example, 3 lights the first three. Bars
        // at N and above are left untouched, so a later call after a level rise lights new bars
        // but never dims any. Both lists need at least N entries, or the index throws.
        for (int i = 0; i < _UpGradeBarNum; ++i)
        {
            m_UpGradeBarList[i].sprite2D = m_UpGradeBar_Pop;
            // The lit colour is (84, 191, 255) out of 255.
            m_UpGradeBarList[i].color = new Color(84f / 255f, 191f / 255f, 1f);
            m_UpGradeBarShadowList[i].SetActive(true);
        }
    }

    public void MarkCheck()
    {
        // Mirrors the check in Awake with the opposite effect: it only hides the marker once the
        // check turns false, and never shows it again.
        if (m_UpGradeType == eUpGradeType.eUpGrade_MaxCount)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_MaxCount_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_MaxCollision)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_MaxCollision_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_GageSpeed)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_GageSpeed_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Ball_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Ball_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Gem_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Gem_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_BombBlock_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_BombBlock_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Banana_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Banana_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Pig_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Pig_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
        else if (m_UpGradeType == eUpGradeType.eUpGrade_Fever_Appear)
        {
            if (PriceManager.Shared.Get_IsCheck_UpGrade_Fever_Appear_Price() == false)
            {
                m_ShopMark.SetActive(false);
            }
        }
    }
}
