namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumeration of known ways a purchase flow can be resolved.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The publisher failed to complete the purchase flow; ie does not have 
        /// enough resources to complete the flow.
        /// </summary>
        Failure,

        /// <summary>
        /// The publisher successfully completed the purchase flow.
        /// </summary>
        Success,

        /// <summary>
        ///  The purchase flow was cancelled, ie closes the user canceled the
        ///  purchase via back button, close webview, etc.
        /// </summary>
        Cancelled,

        /// <summary>
        ///  The purchase flow failed due to an invalid product (ie unknown SKU).
        /// </summary>
        InvalidProduct,
    }
}
