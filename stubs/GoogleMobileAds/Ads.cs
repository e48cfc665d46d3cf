// Stand-in for the Google Mobile Ads plug-in: no ad service here. Loads and shows are printed, and the
// player closes a shown interstitial at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd (AdRequest request) => Console.WriteLine ("banner ad loaded: " + adUnitId + " at " + position);
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public event EventHandler AdClosed;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			loaded = true;
			Console.WriteLine ("interstitial ad loaded: " + adUnitId);
		}

		public bool IsLoaded () => loaded;

		public void Destroy () => loaded = false;

		public void Show ()
		{
			Console.WriteLine ("interstitial ad shown: " + adUnitId);
			loaded = false;
			AdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
