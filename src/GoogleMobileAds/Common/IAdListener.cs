namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Defines a listener available to receive AdMob ad state change notifications.
    /// </summary>
    interface IAdListener
    {
        /// <summary>
        /// Called when an ad request loaded an ad.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        /// <param name="message">The error message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an interstitial ad is shown to the user.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when an interstitial ad is closing.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an interstitial ad is closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when click through causes the user to leave the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
