// Stand-in for Google Mobile Ads (the ad service): a plain interstitial with no network. Loading
// gives a blank ad at once, and a blank ad closes as soon as it is shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		/// <summary>Frees the ad; it shows nothing after.</summary>
		public void Destroy() { loaded = false; }

		/// <summary>Shows the loaded ad once; nothing when none is loaded.</summary>
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosing?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
