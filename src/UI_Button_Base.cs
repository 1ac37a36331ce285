/*
 * Gives a button a pressed look and a released look by swapping its sprite, moving an optional
 * icon and hiding or showing a shadow. The private m_isPush flag makes Set_Push and Set_Pop act
 * only on a real change, so repeated calls do nothing. The button sound plays on release only.
 */
using UnityEngine;
using UnityEngine.UI;
using COMMON;

public class UI_Button_Base : MonoBehaviour
{
    public UI2DSprite m_Button;
    public GameObject m_Shadow;
    public Transform m_Button_Icon;
    public float m_Icon_PushPos_Y;
    public Sprite m_Pop_Sprite;
    public Sprite m_Push_Sprite;

    Vector4 m_Border = Vector4.zero;
    private Vector3 m_Icon_PopPos = Vector3.zero;

    private bool m_isPush;

    private void OnDestroy()
    {
        m_Button = null;
        m_Shadow = null;
        m_Button_Icon = null;
        m_Pop_Sprite = null;
        m_Push_Sprite = null;
    }

    void Awake()
    {
        if(m_Button_Icon != null)
        {
            // The icon's starting local position is the rest position that Set_Pop returns to.
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }
    }

    public void Set_Push()
    {
        if (m_isPush == false)
        {
            m_Button.sprite2D = m_Push_Sprite;
            if (m_Button_Icon != null)
            {
                // The offset adds to the current position; the m_isPush guard keeps it from
                // stacking on repeated Set_Push calls.
                m_Button_Icon.localPosition = m_Button_Icon.localPosition + new Vector3(0, m_Icon_PushPos_Y);
            }
            m_Shadow.gameObject.SetActive(false);
            m_isPush = true;
        }
    }

    public void Set_Pop()
    {
        if (m_isPush == true)
        {
            m_Button.sprite2D = m_Pop_Sprite;
            if (m_Button_Icon != null)
            {
                m_Button_Icon.localPosition = m_Icon_PopPos;
            }
            m_Shadow.gameObject.SetActive(true);
            m_isPush = false;

            SoundManager.GetInstance().Play_SE(eSE.eSE_Button);
        }
    }
}
