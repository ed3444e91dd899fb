namespace GoogleMobileAds.Api
{
    /// <summary>
    /// App-side handler for purchases it processes itself.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        // Used when Unity invokes the public HandleInAppPurchase API to
        // initiate an in-app purchase. Called after we verify the purchase is valid.

        void ProcessInAppPurchase(ICustomInAppPurchase purchase);

    }
}
