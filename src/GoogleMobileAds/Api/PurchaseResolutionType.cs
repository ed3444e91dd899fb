using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// InvalidProduct has no explicit value, so it follows Cancelled and equals 3.
    /// </summary>
    public enum PurchaseResolutionType
    {
        // Used when the purchase failed.
        Failure = 0,

            // Used when the purchase succeeded.
        Success = 1,

            // Used when the purchase has been cancelled by the purchaser.
        Cancelled = 2,

            // Used when the product ID failed validation.
        InvalidProduct    
    }
}
