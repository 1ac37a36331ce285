using UnityEngine;

// Scene_Shop (the shop menu with its five "something affordable" marks) and Scene_Shop_Gem (gem
// packs, free gems by video, the double-coin offer and the store popups).
static partial class Scenes
{
    // Scene_Shop. Buttons: Shop_Manager Back_Scene | Scene_Shop_Marble | Scene_Shop_Device
    //   | Scene_UpGrade | Scene_Shop_Item | Scene_Shop_Gem
    static void Shop()
    {
        var root = Make.Obj("UI_Root");
        Make.SceneChange(root);

        var manager = Make.Add<Shop_Manager>(Make.Obj("Shop_Manager", root));
        var go = manager.gameObject;
        manager.m_MarbleMark = Make.Obj("MarbleMark", go, false);
        manager.m_DeviceMark = Make.Obj("DeviceMark", go, false);
        manager.m_UpGradeMark = Make.Obj("UpGradeMark", go, false);
        manager.m_ItemMark = Make.Obj("ItemMark", go, false);
        manager.m_GemMark = Make.Obj("GemMark", go, false);
    }

    // Scene_Shop_Gem. Buttons:
    //   Shop_Gem_Manager Scene_Shop | Set_FreeGem_Video | Get_Gem_1 .. Get_Gem_6 | Get_DoubleCoin
    //   Button_FreeGem Set_Push / Set_Pop (press look of the free button)
    //   Button_DoubleCoin Show_Popup (opens the double-coin popup; hidden once double coin is owned)
    //   Popup_DoubleCoin_Object Hide_Popup, Popup_BuyFailed_Object Hide_Popup
    static void ShopGem()
    {
        var root = Make.Obj("UI_Root");
        Make.SceneChange(root);

        ShopSubGem(root);

        var manager = Make.Add<Shop_Gem_Manager>(Make.Obj("Shop_Gem_Manager", root));

        // The free-gem button: press look (FreeGem), its count label, mark and effect.
        var free = Make.Child<FreeGem>("Button_FreeGem", root);
        free.m_Button = Make.Add<UI2DSprite>(free.gameObject);
        free.m_Pop_Sprite = Make.Sprite("Button_FreeGem_Pop");
        free.m_Push_Sprite = Make.Sprite("Button_FreeGem_Push");
        free.m_Button.sprite2D = free.m_Pop_Sprite;
        free.m_Shadow = Make.Obj("Shadow", free.gameObject);
        free.m_Button_Icon = Make.Sprite2D("Icon", free.gameObject).transform;
        free.m_Icon_PushPos_Y = -4f;
        manager.m_FreeText = Make.Label("FreeText", free.gameObject);
        manager.m_FreeTextShadow = Make.Label("FreeTextShadow", free.gameObject);
        manager.m_ShopFreeMark = Make.Obj("FreeMark", free.gameObject, false);
        manager.m_FreeEffect = Make.Obj("FreeEffect", root, false);

        // The effects of the six gem packs (their buttons are Shop_Gem_Manager Get_Gem_N).
        for (int i = 1; i <= 6; i++)
            manager.m_GemBuyEffectList.Add(Make.Obj("GemBuyEffect_" + i, root, false));

        // The double-coin offer: the button that opens the popup (hidden once owned) and the
        // effect shown beside it after the purchase.
        var doublePopup = Make.Popup<UI_Popup_Base>("Popup_DoubleCoin", "Popup_DoubleCoin_Object", root);
        manager.m_DoubleCoinPopup = doublePopup;
        var offer = Make.Child<PopupButton>("Button_DoubleCoin", root);
        offer.m_Popup = doublePopup;
        manager.m_InfiniteDoubleGem = offer.gameObject;
        manager.m_InfiniteDoubleGem_Effect = Make.Obj("InfiniteDoubleGem_Effect", root, false);

        (manager.m_UI_Popup_BuyLoding, manager.m_UI_Popup_BuyFailed) = Make.StorePopups(root);
    }
}
