namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad position for the standard banner.
    /// </summary>
    public enum AdPosition { Top, Bottom }
}
