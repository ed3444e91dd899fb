using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Purchase the app handles itself and reports back through RecordResolution.
    /// </summary>
    public interface ICustomInAppPurchase {

        // Returns the in-app purchase's product ID.
        string ProductId { get; }
	
        // Records whether an in-app purchase has successfully been resolved (or has not).
        void RecordResolution(PurchaseResolutionType resolution);

    }
}
