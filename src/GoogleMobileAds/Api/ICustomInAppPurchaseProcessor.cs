namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface publishers implement if they wish to handle place order
    /// events with <see cref="GoogleMobileAds.Api.INativeExpressAdView"/>
    /// or <see cref="GoogleMobileAds.Api.INativeExpressAdView"/> or 
    /// <see cref="GoogleMobileAds.Api.ICustomNativeTemplateAd"/>.
    ///
    /// <para>This allows publishers to create their own purchase flow while using
    /// the Mobile Ads SDK's native place order abilities.</para>
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked by the Mobile Ads SDK when a user has interacted with any of
        /// Google's 3rd party surfaces (ie: Google Play Store).
        /// </summary>
        /// <param name="purchase"></param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
