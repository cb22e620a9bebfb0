using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using System;

/// <summary>
/// Loads one interstitial at start; the static ad is shared by all callers.
/// </summary>
public class AdmobSvc:MonoBehaviour{
	public AdmobSvc(){}

	// Use this for initialization
	void Start () {
		requestAdmobInterstitial ();	
	}
	
	private static InterstitialAd interstitial;
	/// <summary>
	/// Each call destroys and replaces the shared ad and hooks all handlers again on the new one.
	/// </summary>
	public static void requestAdmobInterstitial() {
		string unitID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

		if(interstitial != null)
			interstitial.Destroy();
		interstitial = new InterstitialAd(unitID);
		// Register for ad events.
		interstitial.AdLoaded += HandleInterstitialLoaded;
		interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.AdOpened += HandleInterstitialOpened;
		interstitial.AdClosing += HandleInterstitialClosing;
		interstitial.AdClosed += HandleInterstitialClosed;
		interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
		// Load an interstitial ad.
		interstitial.LoadAd(createAdRequest());
	}
	
	// Returns an ad request.
	private static AdRequest createAdRequest() {
		return new AdRequest.Builder().Build();
		}
	
	public static void showAdmobInterstitial() {
		// Nothing is shown until loading has finished.
		if(interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
	public static void HandleInterstitialLoaded(object sender, EventArgs args)
		{
		}
		
		public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
		}
		
		public static void HandleInterstitialOpened(object sender, EventArgs args)
		{
		}
		
		private static void HandleInterstitialClosing(object sender, EventArgs args)
		{
		}
		
		public static void HandleInterstitialClosed(object sender, EventArgs args)
		{
		}
		
		public static void HandleInterstitialLeftApplication(object sender, EventArgs args)
		{
		}
		
}
