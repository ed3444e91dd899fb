// Stand-in for the Google Mobile Ads plugin (ad-service stand-in): there is no ad network, an ad
// request always loads and a shown ad prints one line.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize SmartBanner = new AdSize(-1, -2);
		public int Width, Height;
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeTemplateAd { }

	// An interstitial shows once per load, as the plugin's does; it closes at once.
	public class InterstitialAd
	{
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Host.Print("[ad] interstitial shown");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() => loaded = false;
	}

	// A banner appears once loaded; Show/Hide print only when that changes what is on screen.
	public class BannerView
	{
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) => Show();

		public void Show()
		{
			if (!shown) Host.Print("[ad] banner shown");
			shown = true;
		}

		public void Hide()
		{
			if (shown) Host.Print("[ad] banner hidden");
			shown = false;
		}

		public void Destroy() => shown = false;
	}
}
