namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface the publisher implements to complete a purchase using
    /// Google's native place order flow. This is used for offerings such as the 
    /// place order button formats for AdMob banners, which, when clicked,
    /// demonstrates a platform native place order flow.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Invoked by the Mobile Ads SDK to complete a purchase made with any 
        /// interaction with Google's 3rd party purchase surface (ie Google Play
        /// Store).
        /// 
        /// <para>
        /// This method is invoked after a successful
        /// place order has been made. Use this method to unlock features or
        /// to process results depending on the product offering provided.
        /// </para>
        /// </summary>
        /// <param name="result">An IInAppPurchaseResult instance.</param>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);


        /// <summary>
        /// Invoked by the Mobile Ads SDK to determine if a sku or purchase
        /// is valid. Return false for any skus or purchases that you do not
        /// sell. For example, in a game where a user is purchasing coins,
        /// return true for any skus representing coins packages. AdMob requires
        /// non-consumable skus to be verified serverside.
        /// </summary>
        /// <param name="sku">A purchase or sku to validate.</param>
        /// <returns></returns>
        bool IsValidPurchase(string sku);

        /// <summary>   
        /// Return the Base64-encoded RSA public key for your Android app.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
