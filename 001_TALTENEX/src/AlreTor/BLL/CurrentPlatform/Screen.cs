using AlreTor.BLL.CurrentPlatform.Helpers;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// The screen's size in device pixels, read from the display on every access.
    /// </summary>
    public static class Screen
    {
        public static int Width => DisplayHelper.SharedInstance.ScreenSize.Width;

        public static int Height => DisplayHelper.SharedInstance.ScreenSize.Height;

        public static int HalfWidth => Width / 2;

        public static int HalfHeight => Height / 2;
    }
}
