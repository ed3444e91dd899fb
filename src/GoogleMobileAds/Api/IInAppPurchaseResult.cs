namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A completed purchase; FinishPurchase is called only after it has been recorded.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        // Returns the in-app purchase's product ID.
        string ProductId { get; }

        // Marks an in-app purchase as complete with Google once the in-app purchase has been recorded.
        void FinishPurchase();
    }
}
