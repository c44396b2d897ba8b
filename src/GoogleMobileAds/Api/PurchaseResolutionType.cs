namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes what the developer ended up doing about a purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// An error occurred..
        /// </summary>
        Failure,

        /// <summary>
        /// The purchase was successful.
        /// </summary>
        Success,

        /// <summary>
        /// The purchase was cancelled.
        /// </summary>
        Cancelled,

        /// <summary>
        /// The product ID wasn't a recognized in-app purchase.
        /// </summary>
        InvalidProduct
    }
}
