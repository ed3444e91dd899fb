/*
 * Event arguments that carry a CustomNativeTemplateAd to handlers; the constructor sets nativeAd,
 * and only this class can reassign it.
 */
using GoogleMobileAds.Common;
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeTemplateAd nativeAd { get; private set; }

        public CustomNativeEventArgs(CustomNativeTemplateAd ad)
        {
            this.nativeAd = ad;
        }
    }
}
