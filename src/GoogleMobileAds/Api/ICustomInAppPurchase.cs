namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for Custom In App purchases.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The unique product ID for this in-app purchase. Same as the product ID
        /// in the purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Records the developer's resolution on how they handled the purchase.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
