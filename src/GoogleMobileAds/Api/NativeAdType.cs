/*
 * Native ad kinds; CustomTemplate is the only member, so its value is 0.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    }
}
