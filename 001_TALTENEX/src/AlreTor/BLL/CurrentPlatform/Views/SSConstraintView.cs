namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The constraint views' short unit helper, for `using static`: 10.px() is 10 dips in pixels.
    /// </summary>
    public static class SSConstraintView
    {
        public static int px(this int dips) => dips.Px();
    }
}
