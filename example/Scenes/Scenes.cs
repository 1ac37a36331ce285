using UnityEngine;

// The scenes of the build, each made by its builder under the name that the code loads.
static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Scene_Logo", Logo);
        Engine.RegisterScene("Scene_Title", Title);
        Engine.RegisterScene("Scene_InGame", InGame);
        Engine.RegisterScene("Scene_Shop", Shop);
        Engine.RegisterScene("Scene_Shop_Marble", ShopMarble);
        Engine.RegisterScene("Scene_Shop_Device", ShopDevice);
        Engine.RegisterScene("Scene_Shop_UpGrade", ShopUpGrade);
        Engine.RegisterScene("Scene_Shop_Item", ShopItem);
        Engine.RegisterScene("Scene_Shop_Gem", ShopGem);
    }
}
