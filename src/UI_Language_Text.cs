/*
 * Fills a label, and its optional shadow label, once at Start with the word LanguageManager
 * returns for m_LanguageTag. English gets layout changes: the main label moves up slightly and, if
 * enabled, gets fixed character spacing.
 */
using UnityEngine;
using COMMON;

public class UI_Language_Text : MonoBehaviour
{
    public string m_LanguageTag;
    public UILabel m_Text;
    public UILabel m_TextShadow;

    LanguageManager m_LanguageManager;

    public bool m_isSpacingCheck;
    public bool m_isCheckY = true;
    public Vector2 m_English_Spacing = Vector2.zero;

    private void OnDestroy()
    {
        m_LanguageTag = null;
        m_Text = null;
        m_TextShadow = null;
        m_LanguageManager = null;
    }

    // Use this for initialization
    void Start()
    {
        m_LanguageManager = LanguageManager.GetInstance();
        m_Text.text = m_LanguageManager.GetWord(m_LanguageTag);
        if (m_TextShadow != null)
        {
            m_TextShadow.text = m_Text.text;
        }

        if (m_LanguageManager.GetLanguage() == SystemLanguage.English)
        {
            if (m_isCheckY == true)
            {
                m_Text.transform.localPosition += new Vector3(0, 1.8f, 0f);
            }
            // m_TextShadow is used here without a null check, so it must be assigned whenever
            // m_isSpacingCheck is on. The spacing values are truncated to int, so 2.7 becomes 2.
            if (m_isSpacingCheck == true)
            {
                m_Text.spacingX = (int)m_English_Spacing.x;
                m_Text.spacingY = (int)m_English_Spacing.y;
                m_TextShadow.spacingX = m_Text.spacingX;
                m_TextShadow.spacingY = m_Text.spacingY;
            }
        }
    }
}
