namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Available native ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A native custom template ad type.
        /// </summary>
        CustomTemplate
    }
}
