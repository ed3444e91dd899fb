using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the kind of native ad the app would like to receive.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only native ad kind this enum offers.
        /// </summary>
        CustomTemplate
    }
}
