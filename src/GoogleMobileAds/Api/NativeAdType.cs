namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration representing native ad format types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        CustomTemplate,
    }
}
