namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines an interface for Unity to communicate to the underlying Google Mobile Ads SDK for
    /// creating BannerView objects.
    /// </summary>
    interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// The ad unit ID, size and position are set only here; no other member takes them.
        /// </summary>
        void CreateBannerView(string adUnitId, GoogleMobileAds.Api.AdSize adSize,
                              GoogleMobileAds.Api.AdPosition position);

        void LoadAd(GoogleMobileAds.Api.AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
