namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A set of gender values.
    /// </summary>
    public enum Gender
    {
        /// Gender is unknown.
        Unknown = 0,
        /// Male gender.
        Male = 1,
        /// Female gender.
        Female = 2,
    }
}
