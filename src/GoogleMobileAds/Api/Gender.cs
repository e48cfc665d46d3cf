namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a user's gender.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, the default of an unassigned Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
