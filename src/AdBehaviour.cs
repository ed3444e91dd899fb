using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banner and interstitial ads, kept across scenes; reached through the static _AdBehaviour.
/// </summary>
public class AdBehaviour : MonoBehaviour {

	public static AdBehaviour _AdBehaviour;

	public string BannerID;
	public string InterstitialID;

	BannerView banner;
	InterstitialAd interstitial;

	void Awake()
	{
		if (_AdBehaviour != null && _AdBehaviour != this) {
			Destroy (gameObject);
			return;
		}
		_AdBehaviour = this;
		DontDestroyOnLoad (gameObject);

		banner = new BannerView (BannerID, AdSize.SmartBanner, AdPosition.Bottom);
		banner.LoadAd (new AdRequest.Builder ().Build ());
		RequestInterstitial ();
	}

	void RequestInterstitial()
	{
		interstitial = new InterstitialAd (InterstitialID);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	// chance is a percent: 1 shows an ad on about one call in a hundred
	public void ShowInterstitial(float chance)
	{
		// The ad removal spray bought in the menu store stops every interstitial
		if (PlayerPrefs.HasKey ("AdRemovalSpray")) {
			return;
		}
		if (Random.Range (0f, 100f) < chance && interstitial.IsLoaded ()) {
			interstitial.Show ();
			RequestInterstitial ();
		}
	}

	public void HideBanner()
	{
		banner.Hide ();
	}
}
