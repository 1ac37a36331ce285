/*
 * Numbers each block variant. Five basic families go up in steps of ten, special boxes start at
 * 1000, item blocks use the 1100 and 1200 blocks, and object blocks with extra behaviour use the
 * 4000 and 5000 ranges.
 */
namespace COMMON
{
    public enum eBlockDetailType
    {
        #region 기본벽돌
        /// <summary>
        /// Each basic family owns one decade and uses five levels of it; for example,
        /// eBlock_Glass_3 is 22. That leaves five free slots per family before the next decade
        /// begins.
        /// </summary>
        eBlock_Normal = 0,
        eBlock_Normal_2,
        eBlock_Normal_3,
        eBlock_Normal_4,
        eBlock_Normal_5,
        #endregion
        #region 하트벽돌
        eBlock_Heart = 10,
        eBlock_Heart_2,
        eBlock_Heart_3,
        eBlock_Heart_4,
        eBlock_Heart_5,
        #endregion
        #region 유리벽돌
        eBlock_Glass = 20,
        eBlock_Glass_2,
        eBlock_Glass_3,
        eBlock_Glass_4,
        eBlock_Glass_5,
        #endregion
        #region 쇠벽돌
        eBlock_Iron = 30,
        eBlock_Iron_2,
        eBlock_Iron_3,
        eBlock_Iron_4,
        eBlock_Iron_5,
        #endregion
        #region 보석벽돌
        eBlock_Jewel = 40,
        eBlock_Jewel_2,
        eBlock_Jewel_3,
        eBlock_Jewel_4,
        eBlock_Jewel_5,
        #endregion
        #region 특수블럭
        eBlock_Bomb = 1000,
        eBlock_SilverBox = 1001,
        eBlock_GoldBox = 1002,

        #endregion
        #region 아이템블럭
        #region 바나나
        /// <summary>
        /// Every item block sits exactly 100 above the eBallType item of the same name. For
        /// example, eBlock_Item_Apple is 1102 while eBall_Apple is 1002, and eBlock_Item_Bomb is
        /// 1200 while eBall_Bomb is 1100.
        /// </summary>
        eBlock_Item_Banana = 1100,      
        eBlock_Item_Boomerang = 1101,
        eBlock_Item_Apple = 1102,
        eBlock_Item_Chicken = 1103,
        eBlock_Item_WaterMelon = 1104,
        eBlock_Item_MagicCap = 1105,
        eBlock_Item_Note = 1106,
        #endregion
        #region 폭탄
        eBlock_Item_Bomb = 1200,
        eBlock_Item_Balloon = 1201,
        eBlock_Item_Box = 1202,
        eBlock_Item_Dynamite = 1203,
        eBlock_Item_BearHand = 1204,
        eBlock_Item_DogSkull = 1205,
        eBlock_Item_FootBall = 1206,
        #endregion
        #endregion
        #region 상당히 복잡한 자신의 체력에 따라, 패턴을 바꾸거나, 주위에 영향을 끼치거나, 자신이 갖고 있는 패턴에 따라 방식이 바뀌는 등, 차별화를 두기 위해, 자신의 추가 패턴을 가지고 있는 것들
        #region 상당히 없는 능력
        eBlock_Object_BallSpeedUp = 4000,
        eBlock_Object_BlockLife_1 = 4001,
        eBlock_Object_PowerBall = 4002,
        #endregion
        #region 상당히 마이너스
        /// <summary>
        /// Negative object blocks start a new thousand at 5000 and then count up by one, ending
        /// with eBlock_Object_Lightning at 5007.
        /// </summary>
        eBlock_Object_BlackHole = 5000,

        eBlock_Object_BlockUp_1 = 5001,
        eBlock_Object_BlockUp_3 = 5002,
        eBlock_Object_BallSpeedDown = 5003,


        eBlock_Object_BlockLife_9 = 5004,
        eBlock_Object_ScreenDust = 5005,
        eBlock_Object_DirectionRevers = 5006,
        eBlock_Object_Lightning = 5007,
        #endregion

        #endregion
        eBlock_Non = 99999999,
    }
}
