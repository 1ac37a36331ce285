/*
 * Builds the marble shop and the device shop, which share one layout. Each scene gets a manager,
 * the gem counter and the scene-change object, then a list component whose page browser and buy
 * button come from ShopSubMakePages. One slot per type follows, placed six to a page, each with a
 * hidden preview sample. ShopSubMakeSlot supplies the parts every slot script receives, and these
 * helpers also serve the upgrade and item shops. When a builder runs inside Engine.Load, Awake is
 * held back until the builder returns and then runs object by object in creation order, so each
 * list is made before its buttons.
 */
using UnityEngine;
using COMMON;

// Scene_Shop_Marble and Scene_Shop_Device: 6 pages x 6 slots, one slot per ball / device type,
// the preview samples, the buy button and the gem counter. Shared sub-shop helpers live here too.
static partial class Scenes
{
    // The parts of one shop slot (ball, device or item button), as the slot scripts want them.
    struct ShopSubSlot
    {
        /// <summary>
        /// The struct holds only references, so the copies that ShopSubMakeSlot returns still name
        /// the same scene objects.
        /// </summary>
        public GameObject go; public UI2DSprite button; public GameObject shadow;
        public Transform icon; public UILabel price; public GameObject mark;
    }

    static ShopSubSlot ShopSubMakeSlot(string name, GameObject parent)
    {
        var s = new ShopSubSlot { go = Make.Obj(name, parent) };
        s.button = Make.Add<UI2DSprite>(s.go);
        s.shadow = Make.Obj("Shadow", s.go);
        s.icon = Make.Sprite2D("Icon", s.go).transform;      // GetComponent<UI2DSprite> on the icon
        s.price = Make.Label("Price", s.go);
        s.mark = Make.Obj("ShopMark", s.go, false);          // starts inactive
        return s;
    }

    // The gem counter of every sub-shop (Shop_MyGem_Controller.Shared).
    static Shop_MyGem_Controller ShopSubGem(GameObject parent)
    {
        // Each scene gets one counter, made under the given parent, and its two labels are
        // children of the counter object.
        var g = Make.Child<Shop_MyGem_Controller>("Shop_MyGem", parent);
        g.m_GemText = Make.Label("GemText", g.gameObject);
        g.m_GemShadowText = Make.Label("GemShadowText", g.gameObject);
        return g;
    }

    // The page browser shared by Marble_List and Device_List: arrows, labels, 6 pages (page 0
    // active), `count` slots six to a page, and the buy button with its effect beside it.
    class ShopSubPages
    {
        public GameObject left, right, buyEffect;
        public UILabel page, pageShadow, name, nameShadow, text, textShadow, bonus, bonusShadow;
        /// <summary>
        /// The array has exactly six pages, and ShopSubMakePages fills every entry.
        /// </summary>
        public GameObject[] pages = new GameObject[6];
        public Shop_Buy_Button buy;
    }

    static ShopSubPages ShopSubMakePages(GameObject list, string prefix, GameObject root)
    {
        var p = new ShopSubPages();
        p.left = Make.Obj(prefix + "_LeftArrow", list);
        p.right = Make.Obj(prefix + "_RightArrow", list);
        p.page = Make.Label("PageNum", list); p.pageShadow = Make.Label("PageNumShadow", list);
        p.name = Make.Label("Name", list); p.nameShadow = Make.Label("NameShadow", list);
        p.text = Make.Label("Text", list); p.textShadow = Make.Label("TextShadow", list);
        p.bonus = Make.Label("BonusCount", list); p.bonusShadow = Make.Label("BonusCountShadow", list);
        // Pages are named Marble_Page_1 to _6 (or Device_...), and only the first is created
        // active (i == 0), so the browser opens on page one.
        for (int i = 0; i < 6; i++) p.pages[i] = Make.Obj(prefix + "_Page_" + (i + 1), list, i == 0);

        // The buy button hangs off the scene root, not the list, and uses the Button_Pop and
        // Button_Push sprites. Its effect object is created separately beside it and handed to
        // both the button and the returned pages.
        var b = Make.Child<Shop_Buy_Button>("Shop_Buy_Button", root);
        b.m_Button = Make.Add<UI2DSprite>(b.gameObject);
        b.m_Shadow = Make.Obj("Shadow", b.gameObject);
        b.m_Pop_Sprite = Make.Sprite("Button_Pop"); b.m_Push_Sprite = Make.Sprite("Button_Push");
        b.m_Icon = Make.Sprite2D("GemIcon", b.gameObject);
        b.m_IconShadow = Make.Sprite2D("GemIconShadow", b.gameObject);
        b.m_Price = Make.Label("Price", b.gameObject);
        b.m_PriceShadow = Make.Label("PriceShadow", b.gameObject);
        p.buyEffect = Make.Obj(prefix + "_BuyEffect", root, false);   // not a child of the button
        b.m_BuyEffect = p.buyEffect;
        p.buy = b;
        return p;
    }

    static void ShopMarble()
    {
        var root = Make.Obj("UI_Root");
        Make.Add<Shop_Marble_Manager>(Make.Obj("Shop_Marble_Manager", root));
        ShopSubGem(root);
        Make.SceneChange(root);

        var list = Make.Child<Marble_List>("Marble_List", root);
        var p = ShopSubMakePages(list.gameObject, "Marble", root);
        list.m_LeftButton = p.left; list.m_RightButton = p.right;
        list.m_PageNum_Label = p.page; list.m_PageNum_LabelShadow = p.pageShadow;
        list.m_Name_Label = p.name; list.m_NameShadow_Label = p.nameShadow;
        list.m_Text_Label = p.text; list.m_TextShadow_Label = p.textShadow;
        list.m_BonusCount_Label = p.bonus; list.m_BonusCountShadow_Label = p.bonusShadow;
        list.m_Shop_Buy_Button = p.buy;
        list.m_MarblePage_List.AddRange(p.pages);

        Sprite pop = Make.Sprite("Slot_Pop"), push = Make.Sprite("Slot_Push");
        var samples = Make.Obj("Marble_Samples", root);
        // The loop runs from 0 to the value of eBall_GoldCoin, and slot i goes on page i / 6. For
        // example, slot 13 goes on pages[2], the third page, so six pages hold at most 36 slots.
        for (int i = 0; i <= (int)eBallType.eBall_GoldCoin; i++)
        {
            var s = ShopSubMakeSlot("Marble_Button_" + i, p.pages[i / 6]);
            var btn = Make.Add<Shop_Ball_Button>(s.go);
            // The cast treats slot i as ball type value i. Button i, sample i and list position i
            // therefore all stand for the same type only when the type values start at 0.
            btn.m_BallType = (eBallType)i;
            btn.m_Button = s.button; btn.m_Shadow = s.shadow; btn.m_Button_Icon = s.icon;
            btn.m_Price = s.price; btn.m_ShopMark = s.mark;
            btn.m_Pop_Sprite = pop; btn.m_Push_Sprite = push;
            list.m_MarbleButton_List.Add(btn);

            // Each slot has a matching inactive sample at the same index in m_MarbleSample_List,
            // with its own Shop_Ball, body and circle collider.
            var sample = Make.Obj("Marble_Sample_" + i, samples, false);
            var ball = Make.Add<Shop_Ball>(sample);
            ball.m_Ball_Rigidbody2D = Make.Add<Rigidbody2D>(sample);
            Make.Add<CircleCollider2D>(sample);
            list.m_MarbleSample_List.Add(sample);
        }

        // The sample box: walls and floor the preview ball bounces on.
        foreach (var (name, tag) in new[] { ("Marble_Wall_Left", "Left_Wall"), ("Marble_Wall_Right", "Right_Wall"), ("Marble_Floor", "Die") })
        {
            var w = Make.Obj(name, samples);
            // The floor's tag is Die, not a wall tag. Each piece gets a BoxCollider2D and sits
            // under Marble_Samples alongside the samples.
            w.tag = tag;
            Make.Add<BoxCollider2D>(w);
        }
    }

    static void ShopDevice()
    {
        var root = Make.Obj("UI_Root");
        Make.Add<Shop_Device_Manager>(Make.Obj("Shop_Device_Manager", root));
        ShopSubGem(root);
        Make.SceneChange(root);

        // Device_List before its buttons: Shop_Device_Button.Awake reads Device_List.Shared.
        var list = Make.Child<Device_List>("Device_List", root);
        var p = ShopSubMakePages(list.gameObject, "Device", root);
        list.m_LeftButton = p.left; list.m_RightButton = p.right;
        list.m_PageNum_Label = p.page; list.m_PageNum_LabelShadow = p.pageShadow;
        list.m_Name_Label = p.name; list.m_NameShadow_Label = p.nameShadow;
        list.m_Text_Label = p.text; list.m_TextShadow_Label = p.textShadow;
        list.m_BonusCount_Label = p.bonus; list.m_BonusCountShadow_Label = p.bonusShadow;
        list.m_Shop_Buy_Button = p.buy;
        list.m_DevicePage_List.AddRange(p.pages);

        Sprite pop = Make.Sprite("Slot_Pop"), push = Make.Sprite("Slot_Push");
        var samples = Make.Obj("Device_Samples", root);
        // Paging works as in the marble shop, from 0 to eDevice_Fedora. Device samples are bare
        // inactive objects with no components.
        for (int i = 0; i <= (int)eDeviceType.eDevice_Fedora; i++)
        {
            var s = ShopSubMakeSlot("Device_Button_" + i, p.pages[i / 6]);
            var btn = Make.Add<Shop_Device_Button>(s.go);
            btn.m_DeviceType = (eDeviceType)i;
            btn.m_Button = s.button; btn.m_Shadow = s.shadow; btn.m_Button_Icon = s.icon;
            btn.m_Price = s.price; btn.m_ShopMark = s.mark;
            btn.m_Pop_Sprite = pop; btn.m_Push_Sprite = push;
            list.m_DeviceButton_List.Add(btn);
            list.m_DeviceSample_List.Add(Make.Obj("Device_Sample_" + i, samples, false));
        }
    }
}
