/*
 * Native ad kinds; only a custom template type is defined, with value zero.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
