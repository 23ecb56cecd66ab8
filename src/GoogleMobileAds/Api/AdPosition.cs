namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Screen anchor for a banner; AdMob_Handler uses Bottom. Each member's number is set
    /// explicitly.
    /// </summary>
    public enum AdPosition
    {
        /// Positioned at the top of the screen and centered.
        Top = 0,
        /// Positioned at the bottom of the screen and centered.
        Bottom = 1,
        /// Positioned at the top left of the screen.
        TopLeft = 2,
        /// Positioned at the top right of the screen.
        TopRight = 3,
        /// Positioned at the bottom left of the screen.
        BottomLeft = 4,
        /// Positioned at the bottom right of the screen.
        BottomRight = 5
    }
}
