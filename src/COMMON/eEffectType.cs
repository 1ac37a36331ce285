/*
 * Holds a single effect kind, eBlock_Normal, at value 0.
 */
namespace COMMON
{
    public enum eEffectType
    {
        eBlock_Normal =0,
    }
}
