/*
 * Drives a popup whose visible root is its parent object. Show_Popup activates that parent, fires
 * the show trigger and pushes the popup onto AndroidButton_Manager's stack. Hide_Popup only pops
 * that stack. Pop_Hide_Popup fires the hide trigger and raises Common's popup-animation flag.
 * Hide_Popup_End clears both flags and then destroys or deactivates the parent.
 */
using UnityEngine;
using COMMON;

public class UI_Popup_Base : MonoBehaviour
{
    public Animator m_PopupAni;
    public bool m_isDestroy;

    bool _isAni;
    Common m_Common;

    private void OnDestroy()
    {
        m_PopupAni = null;
        m_Common = null;
    }

    public void Show_Popup()
    {
        this.transform.parent.gameObject.SetActive(true);
        m_PopupAni.SetTrigger("_isShow");

        AndroidButton_Manager.GetInstance().PushState(gameObject);
    }

    public void Hide_Popup()
    {
        // The loading popup itself always pops. Any other popup pops only when no active object
        // named Popup_InAppBuyLoding exists. _isAni stops repeat calls from popping twice until
        // Hide_Popup_End resets it.
        if (name.Equals("Popup_InAppBuyLoding_Object") == true)
        {
            if (_isAni == false)
            {
                _isAni = true;
                AndroidButton_Manager.GetInstance().PopState();
            }
        }
        else
        {
            if (GameObject.Find("Popup_InAppBuyLoding") == null)
            {
                if (_isAni == false)
                {
                    _isAni = true;
                    AndroidButton_Manager.GetInstance().PopState();
                }
            }
        }
    }

    public void Pop_Hide_Popup()
    {
        if(m_Common == null)
        {
            m_Common = Common.Shared;
        }

        m_Common.m_isPopupAni = true;
        m_PopupAni.SetTrigger("_isHide");
    }

    public void Hide_Popup_End()
    {
        if (m_Common == null)
        {
            m_Common = Common.Shared;
        }
        m_Common.m_isPopupAni = false;
        _isAni = false;
        if (m_isDestroy == true)
        {
            Destroy(transform.parent.gameObject);
        }
        else
        {
            this.transform.parent.gameObject.SetActive(false);
        }
    }
}
