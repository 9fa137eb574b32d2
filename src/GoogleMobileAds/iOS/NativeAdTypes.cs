/*
 * Three flags marking which native ad kinds are enabled on iOS.
 */
namespace GoogleMobileAds.iOS
{
    public struct NativeAdTypes
    {
        public bool CustomTemplateAd;
        public bool AppInstallAd;
        public bool ContentAd;
    }
}
