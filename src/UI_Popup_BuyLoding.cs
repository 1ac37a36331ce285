/*
 * Loading popup with localized text and a spinner. The two setters pick the shop or the restore
 * wording, fetching LanguageManager lazily so they work before Start. While the object is enabled,
 * a coroutine turns the icon, and the shadow copies the icon's angle so the two stay aligned.
 */
using COMMON;
using System.Collections;
using UnityEngine;

public class UI_Popup_BuyLoding : UI_Popup_Base
{
    public UILabel m_Text;
    public Transform m_LodingIcon;
    public Transform m_LodingShadow;

    LanguageManager m_LanguageManager;

    private void OnDestroy()
    {
        m_Text = null;
        m_LodingIcon = null;
        m_LodingShadow = null;
        m_LanguageManager = null;
    }

    private void Start()
    {
        if(m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
    }

    public void Set_BuyLodingText()
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
        m_Text.text = m_LanguageManager.GetWord("#ShopLoding_Text");
    }

    public void Set_RestoreLodingText()
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }
        m_Text.text = m_LanguageManager.GetWord("#RestoreLoding_Text");
    }

    private void OnEnable()
    {
        // Stopping first keeps a second copy from running if the object is enabled again. Stopping
        // by name only affects coroutines started by name, as here.
        StopCoroutine("LodingLoop");
        StartCoroutine("LodingLoop");
    }

    private void OnDisable()
    {
        StopCoroutine("LodingLoop");
    }

    IEnumerator LodingLoop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.01f);
            m_LodingIcon.localEulerAngles += new Vector3(0, 0, 5f);
            m_LodingShadow.localEulerAngles = m_LodingIcon.localEulerAngles;
        }
    }

}
