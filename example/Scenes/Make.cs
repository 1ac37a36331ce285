using System;
using UnityEngine;

// Small helpers that the scene builders share: objects, components, labels, sprites and popups,
// built as a Unity scene file would hold them (fields set before Awake).
static class Make
{
    // A scene object (or a child of parent); inactive when active is false.
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        if (!active) go.SetActive(false);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    // A child object holding one component, returned.
    public static T Child<T>(string name, GameObject parent, bool active = true) where T : Component
        => Obj(name, parent, active).AddComponent<T>();

    public static Sprite Sprite(string name) => new Sprite(name, new Rect(0, 0, 64, 64));

    public static AudioClip Clip(string name, float length = 1f) => new AudioClip(name, length);

    public static UILabel Label(string name, GameObject parent, string text = "")
    {
        var l = Child<UILabel>(name, parent);
        l.text = text;
        return l;
    }

    public static UI2DSprite Sprite2D(string name, GameObject parent, bool active = true)
    {
        var s = Child<UI2DSprite>(name, parent, active);
        s.sprite2D = Sprite(name);
        return s;
    }

    // An animator whose events the host plays, as the clips' animation events would.
    public static Animator Animator(GameObject go, params (string trigger, string method, float delay)[] events)
    {
        var a = go.AddComponent<Animator>();
        foreach (var e in events) a.AddEvent(e.trigger, e.method, e.delay);
        return a;
    }

    // A popup: an inactive root holding the active script object with its animator.
    public static T Popup<T>(string rootName, string name, GameObject parent, bool destroy = false) where T : UI_Popup_Base
        => Popup<T>(Obj(rootName, parent, false), name, destroy);

    // A popup's script object under root, with its animator; the hide animation ends with Hide_Popup_End.
    public static T Popup<T>(GameObject root, string name, bool destroy) where T : UI_Popup_Base
    {
        var go = Obj(name, root);
        var p = go.AddComponent<T>();
        p.m_PopupAni = Animator(go, ("_isHide", "Hide_Popup_End", 0.3f));
        p.m_isDestroy = destroy;
        return p;
    }

    // The store's loading popup, under the names that UI_Popup_Base checks for, and its failure popup.
    public static (UI_Popup_BuyLoding loading, UI_Popup_BuyFailed failed) StorePopups(GameObject parent)
    {
        var loading = Popup<UI_Popup_BuyLoding>("Popup_InAppBuyLoding", "Popup_InAppBuyLoding_Object", parent);
        loading.m_Text = Label("Text", loading.gameObject);
        loading.m_LodingIcon = Sprite2D("LodingIcon", loading.gameObject).transform;
        loading.m_LodingShadow = Sprite2D("LodingShadow", loading.gameObject).transform;
        var failed = Popup<UI_Popup_BuyFailed>("Popup_BuyFailed", "Popup_BuyFailed_Object", parent);
        failed.m_Text = Label("Text", failed.gameObject);
        return (loading, failed);
    }

    // A localised label: its word is set by UI_Language_Text in Start.
    public static UILabel Word(string name, GameObject parent, string tag)
    {
        var l = Label(name, parent);
        var t = l.gameObject.AddComponent<UI_Language_Text>();
        t.m_LanguageTag = tag;
        t.m_Text = l;
        return l;
    }

    // The scene-change mask that every scene but the logo holds.
    public static UI_SceneChange SceneChange(GameObject parent)
    {
        var go = Obj("SceneChange", parent);
        go.AddComponent<UIPanel>().SetRect(0, 0, 2, 2);
        return go.AddComponent<UI_SceneChange>();
    }
}

// A button whose click opens a popup (an NGUI button's onClick aimed at UI_Popup_Base.Show_Popup
// in the inspector): `press OBJECT Show_Popup`.
class PopupButton : MonoBehaviour
{
    public UI_Popup_Base m_Popup;

    public void Show_Popup()
    {
        m_Popup.Show_Popup();
    }
}
