namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The gender of the user.
    /// </summary>
    public enum Gender: int
    {
        /// <summary>
        /// Unknown is 0, so an unset field or default(Gender) reads as Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
