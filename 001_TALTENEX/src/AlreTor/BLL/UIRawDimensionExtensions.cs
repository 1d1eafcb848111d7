namespace AlreTor.BLL
{
    public static class UIRawDimensionExtensions
    {
        /// <summary>
        /// The inverse of UIDimension: a size in the platform's view unit (pixels on Android) as
        /// device-independent units (CurrentPlatform's Dp), e.g. a share of the screen width for a
        /// configuration that takes dips.
        /// </summary>
        public static int UIRawDimension(this int value) => CurrentPlatform.NumberExtensions.Dp(value);
    }
}
