/*
 * Numbers each device kind, with eDevice_Normal at 0 and eDevice_Non set far above all the others.
 */
namespace COMMON
{
    public enum eDeviceType
    {
        eDevice_Normal = 0,
        eDevice_DominoMarble,
        eDevice_Cannon,
        eDevice_Fish,
        eDevice_DeveloperHand,




        #region
        /// <summary>
        /// These devices take implicit values that continue from eDevice_DeveloperHand at 4, so
        /// eDevice_UFO is 5 and eDevice_Fedora is 32. Inserting a member shifts every later value.
        /// </summary>
        eDevice_UFO,
        eDevice_Wing,
        eDevice_Book,
        eDevice_CrescentMoon,
        eDevice_UniconHeadBand,
        eDevice_PiratesCap,
        eDevice_Leaf_Umbrella,
        eDevice_Umbrella,
        eDevice_Cloud,
        eDevice_DevilWing,
        eDevice_LightningCloud,
        eDevice_GamePad,
        eDevice_LightUp,
        eDevice_Clock,
        eDevice_Light,
        eDevice_Pinwheel,
        eDevice_Battery,
        eDevice_DrumStick,
        eDevice_Armor,
        eDevice_Stake,
        eDevice_GoldKey,
        eDevice_CassetteType,
        eDevice_ILuvYou,
        eDevice_FloppyDisk,
        eDevice_Sun,
        eDevice_Glasses,
        eDevice_Dumbbell,
        eDevice_Fedora,
        #endregion








        eDevice_Non = 99999999,
    }
}
