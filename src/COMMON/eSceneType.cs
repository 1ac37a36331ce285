/*
 * Lists scenes, from eTitle at 0 through the shop screens up to eShop_Gem at 7.
 */
namespace COMMON
{
    public enum eSceneType
    {
        eTitle = 0,
        eInGame,
        eShop,
        eShop_Ball,
        eShop_Device,
        eShop_UpGrade,
        eShop_Item,
        eShop_Gem
    }
}
