/*
 * Names each sound effect with consecutive values, from 0 for eSE_Button up to 24 for eSE_Fever.
 * There are no gaps, so the members map one-to-one onto the indices 0 to 24.
 */
namespace COMMON
{
    public enum eSE
    {
        eSE_Button = 0,        
        eSE_Block_1,
        eSE_Block_2,
        eSE_Block_3,
        eSE_Block_4,
        eSE_Block_5,
        eSE_Bomb_1,
        eSE_Banana,        
        eSE_Chicken,        
        eSE_Pig,        
        eSE_Clear,
        eSE_MiniGameCoin,
        eSE_BallShoot,
        eSE_BlockUp,
        eSE_BlockBroken,
        eSE_UseBallItem,
        eSE_GameEndEffect,
        eSE_LevelUP,
        eSE_BlackHole,
        eSE_ShowBlackHole,
        eSE_GetMiniGameReward,
        eSE_ResultShow,
        eSE_MiniGameBlockShow,
        eSE_Dog,
        eSE_Fever,
    }
}
