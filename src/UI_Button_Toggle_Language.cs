/*
 * Makes a toggle stand for one language. Start shows it on only if that language is current.
 * Touching an off toggle switches the language and reloads the title scene; touching one that is
 * already on does nothing.
 */
using COMMON;
using UnityEngine;

public class UI_Button_Toggle_Language : UI_Button_Toggle_Base
{
    public SystemLanguage m_Language;
    LanguageManager m_LanguageManager;
    
    private void OnDestory()
    {
        m_LanguageManager = null;
    }

    private void Start()
    {
        m_LanguageManager = LanguageManager.GetInstance();
        if (m_LanguageManager.GetLanguage() == m_Language)
        {
            Set_On();
        }
        else
        {
            Set_Off();
        }
    }

    public void Set_Touch()
    {
        if (m_isOn == false)
        {
            base.Set_Touch();
            m_LanguageManager.SetLanguage(m_Language);
            UI_SceneChange.Shared.Set_SceneChange(eSceneType.eTitle);
        }
    }
}
