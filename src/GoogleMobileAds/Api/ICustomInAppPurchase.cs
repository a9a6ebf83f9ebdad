namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface representing a user's interaction with an advertiser's 
    /// custom-handled place order offering, such as a button with the
    /// text "Buy for $1.99."
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        ///  Gets the product id, which the publisher passed in to the constructor.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        ///  Records the result of the purchase flow. This helps Google optimize
        ///  cancel rates and handle conversion tracking appropriately.
        /// </summary>
        /// <param name="resolution"></param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
