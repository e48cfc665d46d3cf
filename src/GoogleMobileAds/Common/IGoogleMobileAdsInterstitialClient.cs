namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface for Unity to communicate to the underlying Google Mobile Ads SDK for
    /// creating InterstitialAd objects.
    /// </summary>
    interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        /// <summary>
        /// Lets callers confirm an ad has loaded before calling ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
