/*
 * Lists in-app purchase states: four hint tiers, four magnetic tiers and no-ads, valued 0 through
 * 8.
 */
namespace COMMON
{
    public enum eInappState
    {
        eInapp_Hint_1,
        eInapp_Hint_2,
        eInapp_Hint_3, 
        eInapp_Hint_Infinite,
        eInapp_Magnetic_1,
        eInapp_Magnetic_2,
        eInapp_Magnetic_3,
        eInapp_Magnetic_Infinite,
        eInapp_NoAds,
    }
}
