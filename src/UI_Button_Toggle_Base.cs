/*
 * Holds a two-state toggle button and its look. On shows the push sprite, moves the optional icon
 * by m_Icon_PushPos_Y from its rest position and hides the shadow; off restores all three. Unlike
 * UI_Button_Base, Set_On and Set_Off apply their look every time they are called. Set_TouchColor
 * is a separate step that subclasses call after they change state.
 */
using COMMON;
using UnityEngine;

public class UI_Button_Toggle_Base : MonoBehaviour
{
    public UI2DSprite m_Button;
    public GameObject m_Shadow;

    public Transform m_Button_Icon;
    public float m_Icon_PushPos_Y;
    public Sprite m_Pop_Sprite;
    public Sprite m_Push_Sprite;
    public bool m_isOn;

    Vector4 m_Border = Vector4.zero;
    private Vector3 m_Icon_PopPos = Vector3.zero;

    private void OnDestroy()
    {
        m_Button = null;
        m_Shadow = null;
        m_Button_Icon = null;
        m_Pop_Sprite = null;
        m_Push_Sprite = null;
    }

    private void Awake()
    {
        if (m_Button_Icon != null)
        {
            m_Icon_PopPos = m_Button_Icon.localPosition;
        }
        // A toggle marked on in the inspector gets its on look at Awake, after the rest position
        // has been saved.
        if (m_isOn == true)
        {
            Set_On();
        }
    }

    public virtual void Set_Touch()
    {
        if (m_isOn == true)
        {
            Set_Off();
        }
        else
        {
            Set_On();
        }
    }

    public void Set_On()
    {
        m_Button.sprite2D = m_Push_Sprite;
        if (m_Button_Icon != null)
        {
            // The offset is from the resting position, so a second Set_On leaves the icon where it
            // is.
            m_Button_Icon.localPosition = m_Icon_PopPos + new Vector3(0, m_Icon_PushPos_Y);
        }
        m_Shadow.gameObject.SetActive(false);
        m_isOn = true;
    }

    public void Set_Off()
    {
        m_Button.sprite2D = m_Pop_Sprite;
        if (m_Button_Icon != null)
        {
            m_Button_Icon.localPosition = m_Icon_PopPos;
        }
        m_Shadow.gameObject.SetActive(true);
        m_isOn = false;
    }

    public void Set_TouchColor()
    {
        // On darkens the sprite by scaling each colour channel to about 0.65; off leaves it
        // untinted.
        if(m_isOn == true)
        {
            m_Button.color = new Color(0.64705884f, 0.64705884f, 0.64705884f, 1f);
        }
        else
        {
            m_Button.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
