using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Audio;
using COMMON;

// Scene_Logo (the persistent managers and the logo) and Scene_Title (title menu, option, exit,
// loading and result popups).
static partial class Scenes
{
    // Scene_Logo: loaded once. The managers come first, in the order their Awake/Start need each
    // other; they all keep themselves with DontDestroyOnLoad. The logo's animation plays the jingle
    // and then opens the title.
    static void Logo()
    {
        // SoundManager: one clip per eSE value, in enum order; a pool of effect sources; the
        // looping music source and its three songs.
        var sound = Make.Add<SoundManager>(Make.Obj("SoundManager"));
        foreach (eSE se in Enum.GetValues(typeof(eSE)))
            sound.m_SE_AudioClipList.Add(Make.Clip(se.ToString(), 0.5f));
        for (int i = 0; i < 8; i++)
            sound.m_SE_AudioSourceList.Add(Make.Child<AudioSource>("SE_Source_" + i, sound.gameObject));
        sound.m_Mixer = new AudioMixer();
        sound.m_BGM_AudioSource = Make.Child<AudioSource>("BGM_Source", sound.gameObject);
        sound.m_BGM_AudioSource.loop = true;
        sound.m_MainMenuBGM = Make.Clip("MainMenuBGM", 60f);
        sound.m_InGameBGM = Make.Clip("InGameBGM", 60f);
        sound.m_FeverBGM = Make.Clip("FeverBGM", 30f);

        Make.Add<AndroidButton_Manager>(Make.Obj("AndroidButton_Manager"));
        Make.Add<AdsManager>(Make.Obj("AdsManager"));
        Make.Add<IAPManager>(Make.Obj("IAPManager"));
        Make.Add<GameCenterManager>(Make.Obj("GameCenterManager"));
        Make.Add<PriceManager>(Make.Obj("PriceManager"));

        var language = Make.Add<LanguageManager>(Make.Obj("LanguageManager"));
        language.m_CountryList.Add(LogoCountry(SystemLanguage.English, "English.txt"));
        language.m_CountryList.Add(LogoCountry(SystemLanguage.Korean, "Korean.txt"));

        var logo = Make.Obj("Logo");
        Make.Add<Logo>(logo);
        Make.Animator(logo, (null, "Show_Sound", 0.2f), (null, "Set_TitleScene", 1f));
    }

    static Country LogoCountry(SystemLanguage language, string file) => new Country
    {
        CountryLanguage = language,
        TXTFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Words", file))),
        ImageList = new List<ImageWord>(),
    };

    // Scene_Title. Buttons (press OBJECT METHOD):
    //   Title_Manager Play | Scene_Shop | Show_OptionPopup | Show_ExitPopup | App_Exit | Show_Ranking
    //     | Show_Achivements | Show_StarLink | Restore
    //   Toggle_BGM Set_Touch, Toggle_SoundEffect Set_Touch, Toggle_Language_English Set_Touch,
    //   Toggle_Language_Korean Set_Touch, Popup_Option_Object Hide_Popup (option popup)
    //   Popup_Exit_Object Hide_Popup, Popup_BuyFailed_Object Hide_Popup
    static void Title()
    {
        var root = Make.Obj("UI_Root");
        Make.SceneChange(root);

        var manager = Make.Add<Title_Manager>(Make.Obj("Title_Manager", root));
        var go = manager.gameObject;
        Make.Word("Label_Play", go, "#Title_Play");
        Make.Word("Label_Shop", go, "#Title_Shop");
        manager.m_ShopMark = Make.Obj("ShopMark", go, false);

        // Option popup: music, effects and the two language buttons.
        var option = Make.Popup<UI_Popup_Base>("Popup_Option", "Popup_Option_Object", root);
        Make.Word("Label_Option", option.gameObject, "#Title_Option");
        Make.Word("Label_BGM", option.gameObject, "#Option_BGM");
        TitleToggle<UI_Button_Toggle_BGM>("Toggle_BGM", option.gameObject);
        Make.Word("Label_SoundEffect", option.gameObject, "#Option_SoundEffect");
        TitleToggle<UI_Button_Toggle_SoundEffect>("Toggle_SoundEffect", option.gameObject);
        Make.Word("Label_Language", option.gameObject, "#Option_Language");
        TitleToggle<UI_Button_Toggle_Language>("Toggle_Language_English", option.gameObject).m_Language = SystemLanguage.English;
        TitleToggle<UI_Button_Toggle_Language>("Toggle_Language_Korean", option.gameObject).m_Language = SystemLanguage.Korean;
        manager.m_OptionPopup_Android = option;

        // Exit popup (Title_Manager reads its parent's active state).
        var exit = Make.Popup<UI_Popup_Base>("Popup_Exit", "Popup_Exit_Object", root);
        Make.Word("Label_Exit", exit.gameObject, "#Title_Exit");
        manager.m_ExitPopup = exit;

        (manager.m_UI_Popup_BuyLoding, manager.m_UI_Popup_BuyFailed) = Make.StorePopups(root);
    }

    // A two-state option button: its sprite, shadow and icon.
    static T TitleToggle<T>(string name, GameObject parent) where T : UI_Button_Toggle_Base
    {
        var t = Make.Child<T>(name, parent);
        t.m_Button = Make.Add<UI2DSprite>(t.gameObject);
        t.m_Shadow = Make.Obj("Shadow", t.gameObject);
        t.m_Button_Icon = Make.Sprite2D("Icon", t.gameObject).transform;
        t.m_Icon_PushPos_Y = -4f;
        t.m_Pop_Sprite = Make.Sprite(name + "_Pop");
        t.m_Push_Sprite = Make.Sprite(name + "_Push");
        t.m_Button.sprite2D = t.m_Pop_Sprite;
        return t;
    }
}
