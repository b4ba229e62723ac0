using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad type.
    /// </summary>
    public enum NativeAdType: int
    {
        /// <summary>
        /// Native ads created using Google AdMob's native ad templates.
        /// </summary>
        CustomTemplate
    }
}
