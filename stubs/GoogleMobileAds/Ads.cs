// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ad network is here. Loading always
// succeeds at once; nothing is shown, but a banner or an interstitial that is shown prints one line.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public List<string> TestDevices = new List<string>();

		public class Builder
		{
			AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				request.TestDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build() { return request; }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	// Named by the plugin's own client interfaces in src/GoogleMobileAds.
	public class CustomNativeEventArgs : EventArgs
	{
	}

	public interface IInAppPurchaseResult
	{
	}

	public class BannerView
	{
		string adUnitId;
		bool loaded;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) { loaded = true; }

		public void Show()
		{
			if (loaded) Console.WriteLine("Ad: banner " + adUnitId + " shown");
		}

		public void Hide() { }

		public void Destroy() { loaded = false; }
	}

	public class InterstitialAd
	{
		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
#pragma warning disable 67
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
#pragma warning restore 67

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public bool IsLoaded() { return loaded; }

		public void Destroy() { loaded = false; }

		// An interstitial plays once; it has to be loaded again before the next show.
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Ad: interstitial " + adUnitId + " shown");
		}
	}
}
