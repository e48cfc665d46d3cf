/*
 * Keeps one object alive across scene loads that loads two interstitial ads and shows one only on
 * every sixth request made while an ad is loaded. Both show methods advance a shared counter.
 * Awake builds the ads, and either close handler rebuilds both. Closing the exit ad also quits the
 * application.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
		private const string INTERSTATIAL_ANDROID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
		private const string INTERSTATIAL_IOS = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID";
		/// <summary>
		/// Number of counted requests per actual show: with 6, only the 6th, 12th, 18th and later
		/// multiples display an ad.
		/// </summary>
		private const int VIEWCOUNT = 6;

		private InterstitialAd interstitial;
		private InterstitialAd interstitialExit;

		/// <summary>
		/// Normal and exit requests advance this same cycle. A request made while the ad isn't
		/// loaded is not counted.
		/// </summary>
		private int countInter = 0;


		// Use this for initialization
		void Awake ()
		{
				// Keeps the ads and the counter when the retry and title buttons reload scenes
				// with Application.LoadLevel.
				DontDestroyOnLoad (gameObject);
				MakeInterstatial ();
		}

		/// <summary>
		/// Builds and loads both interstitials; called again after either closes, since a shown
		/// interstitial is not reused. The old ones are destroyed first.
		/// </summary>
		private void MakeInterstatial ()
		{
				// Both fields are assigned together below, so checking the first one tells whether
				// a previous pair exists.
				if (interstitial != null) {
						interstitial.Destroy ();
						interstitialExit.Destroy ();
				}
				interstitial = new InterstitialAd (INTERSTATIAL_ANDROID);
				interstitial.AdClosed += HandleInterstitialClosed;
				AdRequest request = new AdRequest.Builder ().Build ();
				interstitial.LoadAd (request);

				interstitialExit = new InterstitialAd (INTERSTATIAL_ANDROID);
				interstitialExit.AdClosed += HandleInterstitialExit;
				AdRequest requestExit = new AdRequest.Builder ().Build ();
				interstitialExit.LoadAd (requestExit);
		}

		public void ShowInterstatial ()
		{

				if (interstitial.IsLoaded ()) {
						countInter++;
			
						// Example: requests 1 to 5 only raise the count, and request 6 gives 6 % 6
						// == 0, so the ad is shown.
						if (countInter % VIEWCOUNT == 0)
								interstitial.Show ();
				}
		}

		public void ShowInterstatialExit ()
		{
		
				if (interstitialExit.IsLoaded ()) {
						countInter++;
			
						if (countInter % VIEWCOUNT == 0)
								interstitialExit.Show ();
				}
		}


		public void HandleInterstitialClosed (object sender, System.EventArgs args)
		{
				MakeInterstatial ();
		}

		public void HandleInterstitialExit (object sender, System.EventArgs args)
		{
				MakeInterstatial ();
				// The ads are rebuilt before quitting, so closing the exit ad always ends the
				// application.
				Application.Quit ();
		}

}
