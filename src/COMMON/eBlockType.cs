/*
 * Lists block shapes; the members after eBlock_Normal take the implicit values 1 to 4.
 */
namespace COMMON
{
    public enum eBlockType
    {
        eBlock_Normal = 0,

        eBlock_Left_L,
        eBlock_Right_L,
        eBlock_Normal_Middle,
        eBlock_Normal_Big,
    }
}
