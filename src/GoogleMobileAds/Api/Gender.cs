namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enumerates the kind of gender data an ad request can provide.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// First member, so a default Gender value is Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
