/*
 * Enum of native ad kinds; only a custom template kind exists.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
