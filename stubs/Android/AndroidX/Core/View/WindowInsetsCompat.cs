// Plain stand-in (stubs/) for AndroidX's window insets: the stand-in device has no system bars, cutouts or on-screen keyboard, so every inset is zero and no inset type is visible.
namespace AndroidX.Core.View
{
    public partial class WindowInsetsCompat : Java.Lang.Object
    {
        public static WindowInsetsCompat ToWindowInsetsCompat(global::Android.Views.WindowInsets insets) => new WindowInsetsCompat();

        public bool IsVisible(int typeMask) => false;

        public AndroidX.Core.Graphics.Insets GetInsets(int typeMask) => AndroidX.Core.Graphics.Insets.None;

        public int SystemWindowInsetLeft => 0;
        public int SystemWindowInsetTop => 0;
        public int SystemWindowInsetRight => 0;
        public int SystemWindowInsetBottom => 0;

        public partial class Type : Java.Lang.Object
        {
            public static int StatusBars() => 1;
            public static int NavigationBars() => 2;
            public static int CaptionBar() => 4;
            public static int Ime() => 8;
            public static int SystemGestures() => 16;
            public static int MandatorySystemGestures() => 32;
            public static int TappableElement() => 64;
            public static int DisplayCutout() => 128;
            public static int SystemBars() => StatusBars() | NavigationBars() | CaptionBar();
        }
    }
}
