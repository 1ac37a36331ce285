/*
 * Popup that shows one localized message: Set_BuyFailedText and Set_RestoreCompleteText each write
 * one word from LanguageManager into m_Text. Each setter fetches the manager itself if Start has
 * not run yet, so it works before the popup's first Start.
 */
using COMMON;
using UnityEngine;

public class UI_Popup_BuyFailed : UI_Popup_Base
{
    public UILabel m_Text;
    LanguageManager m_LanguageManager;

    private void OnDestroy()
    {
        m_Text = null;
        m_LanguageManager = null;
    }

    private void Start()
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
    }

    public void Set_BuyFailedText()
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
        m_Text.text = m_LanguageManager.GetWord("#BuyFailed_Text");
    }

    public void Set_RestoreCompleteText()
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
        m_Text.text = m_LanguageManager.GetWord("#RestoreComplete_Text");
    }
}
