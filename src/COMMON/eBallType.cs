/*
 * Numbers every ball kind the game uses in one enum: plain balls count up from 0, item balls sit
 * in the 1000 and 1100 blocks, beam balls start at 1200, and eBall_Non is set far above all of
 * them.
 */
namespace COMMON
{
    public enum eBallType
    {
        #region 일반 볼
        eBall_Normal = 0,
        eBall_DominoMarble,
        eBall_Bronze,
        eBall_Silver,
        eBall_Gold,
        eBall_Twin,
        eBall_Rainbow,
        eBall_Star,
        eBall_Bubble,
        eBall_Cloud,
        eBall_Blue,
        eBall_Eye,
        eBall_Fire,
        eBall_Snow,
        eBall_Leaf,
        eBall_Finger,
        eBall_Heart,
        eBall_Key,
        eBall_Clover,
        eBall_Drum,
        eBall_Wheel,
        eBall_Soccerball,
        eBall_Baseball,
        eBall_basketball,
        eBall_Rabbit,
        eBall_Chipmunk,
        eBall_Monkey,
        eBall_Dog,
        eBall_Cat,
        eBall_Panda,
        eBall_BronzeCoin,
        eBall_SilverCoin,
        /// <summary>
        /// Plain balls take implicit values, so eBall_GoldCoin ends up as 32. Adding a member above
        /// it shifts every later value, and anything that stores these as numbers would then read a
        /// different ball.
        /// </summary>
        eBall_GoldCoin,
        #endregion

        #region 아이템 볼
        eBall_Banana = 1000,
        eBall_Boomerang = 1001,
        eBall_Apple = 1002,
        eBall_Chicken = 1003,
        eBall_WaterMelon = 1004,
        eBall_MagicCap = 1005,
        eBall_Note = 1006,


        eBall_Bomb = 1100,
        eBall_Balloon = 1101,
        eBall_Box = 1102,
        eBall_Dynamite = 1103,
        eBall_BearHand = 1104,
        eBall_DogSkull = 1105,
        eBall_FootBall = 1106,



        #endregion
        #region 특수볼
        eBall_Beam = 1200,
        eBall_Beam_2 = 1201,
        eBall_Beam_3 = 1202,
        eBall_Beam_4 = 1203,
        eBall_Beam_5 = 1204,
        eBall_Beam_6 = 1205,

        #endregion


        eBall_Non = 99999999,

    }
}
