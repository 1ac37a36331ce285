/*
 * Gender values with explicit ints; Unknown is 0 and is therefore the default.
 */
namespace GoogleMobileAds.Api {
    public enum Gender : int {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
