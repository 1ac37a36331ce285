/*
 * Fills an achievement reward popup with the icon, name and description of one unlocked ball or
 * device, and plays a reward sound. Set_Item looks up localized texts through LanguageManager and
 * copies each one to its shadow label. When the popup is destroyed, it asks the active
 * InGame_Result object to check for the next reward. Rewards therefore appear one popup after
 * another.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGame_PopupAchivements : UI_Popup_Base
{
    public UILabel m_Title = null;
    public UILabel m_TitleShadow = null;
    public UILabel m_BallName = null;
    public UILabel m_BallNameShadow = null;
    public UI2DSprite m_Icon = null;
    public UI2DSprite m_IconShadow = null;
    public UILabel m_Text = null;
    public UILabel m_TextShadow = null;

    /// <summary>
    /// Indices 0 to 3 are the twin, heart, clover and dog ball icons, and 4 to 7 are the developer
    /// hand, pirates cap, light up and armor device icons, so eight sprites are needed.
    /// </summary>
    public List<Sprite> m_ItemSpriteList = new List<Sprite>();

    LanguageManager m_LanguageManager = null;

    private void OnDestroy()
    {
        m_Title = null;
        m_TitleShadow = null;
        m_BallName = null;
        m_BallNameShadow = null;
        m_Icon = null;
        m_IconShadow = null;
        m_Text = null;
        m_TextShadow = null;
        m_ItemSpriteList.Clear();
        m_ItemSpriteList = null;
        m_LanguageManager = null;

        // Chains to the next reward check, which may spawn the following popup.
        Close();
    }

    public void Set_Item(COMMON.eBallType _ballType, COMMON.eDeviceType _deviceType)
    {
        if (m_LanguageManager == null)
        {
            m_LanguageManager = LanguageManager.GetInstance();
        }

        SoundManager.GetInstance().Play_SE(COMMON.eSE.eSE_GetMiniGameReward);
        
        // Ball branches run first and device branches second, so when both types are set the
        // device overwrites the ball's icon and texts. The callers shown pass eBall_Non or
        // eDevice_Non for the unused side.
        if (_ballType == COMMON.eBallType.eBall_Twin)
        {
            m_Icon.sprite2D = m_ItemSpriteList[0];
            m_Icon.width = (int)m_ItemSpriteList[0].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[0].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Ball_Title_6");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Ball_Twin");
            m_TextShadow.text = m_Text.text;
        }
        else if (_ballType == COMMON.eBallType.eBall_Heart)
        {
            m_Icon.sprite2D = m_ItemSpriteList[1];
            m_Icon.width = (int)m_ItemSpriteList[1].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[1].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Ball_Title_17");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Ball_Heart");
            m_TextShadow.text = m_Text.text;
        }
        else if (_ballType == COMMON.eBallType.eBall_Clover)
        {
            m_Icon.sprite2D = m_ItemSpriteList[2];
            m_Icon.width = (int)m_ItemSpriteList[2].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[2].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Ball_Title_19");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Ball_Clover");
            m_TextShadow.text = m_Text.text;
        }
        else if (_ballType == COMMON.eBallType.eBall_Dog)
        {
            m_Icon.sprite2D = m_ItemSpriteList[3];
            m_Icon.width = (int)m_ItemSpriteList[3].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[3].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Ball_Title_28");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Ball_Dog");
            m_TextShadow.text = m_Text.text;
        }

        if (_deviceType == COMMON.eDeviceType.eDevice_DeveloperHand)
        {
            m_Icon.sprite2D = m_ItemSpriteList[4];
            m_Icon.width = (int)m_ItemSpriteList[4].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[4].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Device_Title_5");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Device_DeveloperHand");
            m_TextShadow.text = m_Text.text;
        }
        else if (_deviceType == COMMON.eDeviceType.eDevice_PiratesCap)
        {
            m_Icon.sprite2D = m_ItemSpriteList[5];
            m_Icon.width = (int)m_ItemSpriteList[5].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[5].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Device_Title_11");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Device_PiratesCap");
            m_TextShadow.text = m_Text.text;
        }
        else if (_deviceType == COMMON.eDeviceType.eDevice_LightUp)
        {
            m_Icon.sprite2D = m_ItemSpriteList[6];
            m_Icon.width = (int)m_ItemSpriteList[6].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[6].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Device_Title_18");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Device_LightUp");
            m_TextShadow.text = m_Text.text;
        }
        else if (_deviceType == COMMON.eDeviceType.eDevice_Armor)
        {
            m_Icon.sprite2D = m_ItemSpriteList[7];
            m_Icon.width = (int)m_ItemSpriteList[7].textureRect.width;
            m_Icon.height = (int)m_ItemSpriteList[7].textureRect.height;

            m_BallName.text = m_LanguageManager.GetWord("#Shop_Device_Title_24");
            m_BallNameShadow.text = m_BallName.text;
            m_Text.text = m_LanguageManager.GetWord("#Achivements_Device_Armor");
            m_TextShadow.text = m_Text.text;
        }

        // The shadow icon mirrors whatever the branches chose; when both types are Non, it takes
        // the icon's existing sprite.
        m_IconShadow.sprite2D = m_Icon.sprite2D;
        m_IconShadow.width = m_Icon.width;
        m_IconShadow.height = m_Icon.height;

        // The offset is added to the current position, not assigned, so each Set_Item call on the
        // same popup lifts both labels by another 1.8 units in English.
        if (LanguageManager.GetInstance().GetLanguage() == SystemLanguage.English)
        {
            m_BallName.transform.localPosition += new Vector3(0.0f, 1.8f, 0.0f);
            m_Text.transform.localPosition += new Vector3(0.0f, 1.8f, 0.0f);
        }

    }

    /// <summary>
    /// GameObject.Find only sees active objects, so nothing happens when no active object named
    /// InGame_Result exists.
    /// </summary>
    public void Close()
    {
        GameObject _InGame_Result = GameObject.Find("InGame_Result");
        if (_InGame_Result != null)
        {
            _InGame_Result.GetComponent<InGame_Result>().Show_AchivementsReward_Popup();
        }
    }
}
