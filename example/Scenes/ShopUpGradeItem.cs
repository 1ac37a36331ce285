/*
 * Builds the upgrade shop and the item shop on the same pattern as the other sub-shops: gem
 * counter and scene change first, then the manager, then the buttons that look it up in Awake. The
 * upgrade shop has one row of manager bars and nine buttons, each with its own ten bars from
 * ShopSubBars. The item shop has a buy popup and three lists. The local Group function fills each
 * list with labels, hidden icons, one slot per ball type and a buy effect.
 */
using System.Collections.Generic;
using UnityEngine;
using COMMON;

// Scene_Shop_UpGrade (UpGrade_Manager, 9 UpGrade_Button with 10 bars each, 10 effects) and
// Scene_Shop_Item (Shop_Item_Manager with its buy popup, and the banana / bomb / beam lists).
static partial class Scenes
{
    // Ten bars with their shadows (shadows start hidden: they show the lit levels).
    static void ShopSubBars(GameObject parent, Sprite unlit, List<UI2DSprite> bars, List<GameObject> shadows)
    {
        // Every bar starts with the sprite passed as unlit, which both callers give as
        // UpGradeBar_Push. Bars and shadows are appended in step, so index i in both lists is the
        // same level.
        for (int i = 0; i < 10; i++)
        {
            var bar = Make.Child<UI2DSprite>("Bar_" + i, parent);
            bar.sprite2D = unlit;
            bars.Add(bar);
            shadows.Add(Make.Obj("BarShadow_" + i, parent, false));
        }
    }

    static void ShopUpGrade()
    {
        var root = Make.Obj("UI_Root");
        ShopSubGem(root);
        Make.SceneChange(root);

        // Created before the buttons: the preselected button's Awake calls UpGrade_Manager.Shared.
        var m = Make.Child<UpGrade_Manager>("UpGrade_Manager", root);
        var go = m.gameObject;
        m.m_Title = Make.Label("Title", go); m.m_TitleShadow = Make.Label("TitleShadow", go);
        m.m_Text = Make.Label("Text", go); m.m_TextShadow = Make.Label("TextShadow", go);
        m.m_Text_Sub = Make.Label("TextSub", go); m.m_TextShadow_Sub = Make.Label("TextShadowSub", go);
        Sprite barPop = Make.Sprite("UpGradeBar_Pop"), barPush = Make.Sprite("UpGradeBar_Push");
        m.m_UpGradeBar_Pop = barPop; m.m_UpGradeBar_Push = barPush;
        ShopSubBars(go, barPush, m.m_UpGradeBarList, m.m_UpGradeBarShadowList);
        m.m_UpGrade_Icon = Make.Obj("UpGrade_GemIcon", go);
        m.m_UpGrade_Price = Make.Label("UpGrade_Price", go);
        m.m_UpGrade_PriceShadow = Make.Label("UpGrade_PriceShadow", go);
        // Nine hidden icons are made, the same count as the upgrade buttons below.
        for (int i = 0; i < 9; i++) m.m_Data_IconList.Add(Make.Obj("UpGrade_Icon_" + i, go, false));

        var fx = Make.Child<UpGrade_EffectList>("UpGrade_EffectList", root);
        // Effects are named from 1 to 10 but stored from index 0, so UpGrade_Effect_1 is
        // m_EffectList[0].
        for (int i = 0; i < 10; i++) fx.m_EffectList.Add(Make.Obj("UpGrade_Effect_" + (i + 1), fx.gameObject, false));
        m.m_UpGrade_EffectList = fx;

        Sprite pop = Make.Sprite("Slot_Pop"), push = Make.Sprite("Slot_Push");
        for (int i = 0; i < 9; i++)
        {
            // Buttons hang off the scene root, not the manager, which reaches them only through
            // m_UpGrade_ButtonList. There, button i holds eUpGradeType value i.
            var b = Make.Child<UpGrade_Button>("UpGrade_Button_" + i, root);
            b.m_UpGradeType = (eUpGradeType)i;
            b.m_Button = Make.Add<UI2DSprite>(b.gameObject);
            b.m_Shadow = Make.Obj("Shadow", b.gameObject);
            b.m_Button_Icon = Make.Sprite2D("Icon", b.gameObject).transform;
            b.m_Pop_Sprite = pop; b.m_Push_Sprite = push;
            b.m_UpGradeBar_Pop = barPop; b.m_UpGradeBar_Push = barPush;
            b.m_ShopMark = Make.Obj("ShopMark", b.gameObject, false);
            ShopSubBars(b.gameObject, barPush, b.m_UpGradeBarList, b.m_UpGradeBarShadowList);
            b.m_isOn = i == 0;                      // the upgrade shown when the scene opens
            m.m_UpGrade_ButtonList.Add(b);
        }
    }

    static void ShopItem()
    {
        var root = Make.Obj("UI_Root");
        ShopSubGem(root);
        Make.SceneChange(root);

        // Manager and lists before the buttons: Shop_Item_Button.Awake caches their Shared.
        var m = Make.Child<Shop_Item_Manager>("Shop_Item_Manager", root);
        var pop = Make.Popup<Shop_Item_BuyPopup>("Popup_ItemBuy", "Popup_ItemBuy_Object", root);
        var pg = pop.gameObject;
        pop.m_Title = Make.Label("Title", pg); pop.m_TitleShadow = Make.Label("TitleShadow", pg);
        pop.m_Text = Make.Label("Text", pg); pop.m_TextShadow = Make.Label("TextShadow", pg);
        pop.m_Price = Make.Label("Price", pg); pop.m_PriceShadow = Make.Label("PriceShadow", pg);
        // The popup icons are all hidden at creation: six banana, six bomb and five beam icons,
        // each set numbered from 1.
        for (int i = 0; i < 6; i++) pop.m_BananaList.Add(Make.Obj("BananaIcon_" + (i + 1), pg, false));
        for (int i = 0; i < 6; i++) pop.m_BombList.Add(Make.Obj("BombIcon_" + (i + 1), pg, false));
        for (int i = 0; i < 5; i++) pop.m_BeamList.Add(Make.Obj("BeamIcon_" + (i + 1), pg, false));
        m.m_Buy_Popup = pop;

        var banana = Make.Child<Shop_Banana_List>("Shop_Banana_List", root);
        var bomb = Make.Child<Shop_Bomb_List>("Shop_Bomb_List", root);
        var beam = Make.Child<Shop_Beam_List>("Shop_Beam_List", root);

        // One list's labels, icons, effect and buttons; returns (buttons, icons) to hand over.
        Sprite sPop = Make.Sprite("Slot_Pop"), sPush = Make.Sprite("Slot_Push");
        (List<Shop_Item_Button>, List<GameObject>, UILabel[], GameObject) Group(GameObject list, string prefix, eBallType first, int count)
        {
            // The array order fixes the indexes the callers read: 0 is Name, 1 NameShadow, 2 Text
            // and 3 TextShadow.
            var labels = new[] { Make.Label("Name", list), Make.Label("NameShadow", list), Make.Label("Text", list), Make.Label("TextShadow", list) };
            // The buy effect is parented to the scene root, not the list, as in ShopSubMakePages.
            var effect = Make.Obj(prefix + "_BuyEffect", root, false);
            var icons = new List<GameObject>();
            var buttons = new List<Shop_Item_Button>();
            for (int i = 0; i < count; i++)
            {
                // Icon i and button i are made in the same pass, so the two lists line up by
                // index.
                icons.Add(Make.Obj(prefix + "_Icon_" + i, list, false));
                var s = ShopSubMakeSlot(prefix + "_Button_" + i, list);
                var b = Make.Add<Shop_Item_Button>(s.go);
                // Each button's type is the first type plus its index. The banana list covers
                // eBall_Banana and the six values after it, bomb the seven values from eBall_Bomb,
                // and beam the six from eBall_Beam.
                b.m_BallType = first + i;
                b.m_Button = s.button; b.m_Shadow = s.shadow; b.m_Button_Icon = s.icon;
                b.m_Price = s.price; b.m_ShopMark = s.mark;
                b.m_Pop_Sprite = sPop; b.m_Push_Sprite = sPush;
                buttons.Add(b);
            }
            return (buttons, icons, labels, effect);
        }

        // The deconstruction order matches Group's return order: buttons, icons, labels, effect.
        var (bb, bi, bl, be) = Group(banana.gameObject, "Banana", eBallType.eBall_Banana, 7);
        banana.m_BananaButton_List = bb; banana.m_BananaIcon_List = bi; banana.m_BuyEffect = be;
        banana.m_Name_Label = bl[0]; banana.m_NameShadow_Label = bl[1]; banana.m_Text_Label = bl[2]; banana.m_TextShadow_Label = bl[3];

        var (ob, oi, ol, oe) = Group(bomb.gameObject, "Bomb", eBallType.eBall_Bomb, 7);
        bomb.m_BombButton_List = ob; bomb.m_BombIcon_List = oi; bomb.m_BuyEffect = oe;
        bomb.m_Name_Label = ol[0]; bomb.m_NameShadow_Label = ol[1]; bomb.m_Text_Label = ol[2]; bomb.m_TextShadow_Label = ol[3];

        var (eb, ei, el, ee) = Group(beam.gameObject, "Beam", eBallType.eBall_Beam, 6);
        beam.m_BeamButton_List = eb; beam.m_BeamIcon_List = ei; beam.m_BuyEffect = ee;
        beam.m_Name_Label = el[0]; beam.m_NameShadow_Label = el[1]; beam.m_Text_Label = el[2]; beam.m_TextShadow_Label = el[3];
    }
}
