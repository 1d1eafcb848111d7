// Plain Android stand-in (stubs/): an activity's or dialog's window.
namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        public SoftInput SoftInputMode { get; private set; }

        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        /// <summary>The window's top view.</summary>
        public View DecorView { get; } = new Android.Widget.FrameLayout(Android.App.Application.Context);

        public Android.Graphics.Drawables.Drawable BackgroundDrawable { get; private set; }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) => BackgroundDrawable = drawable;

        public float DimAmount { get; private set; }

        public void SetDimAmount(float amount) => DimAmount = amount;

        public GravityFlags Gravity { get; private set; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public int LayoutWidth { get; private set; } = -1;

        public int LayoutHeight { get; private set; } = -1;

        public void SetLayout(int width, int height)
        {
            LayoutWidth = width;
            LayoutHeight = height;
        }

        public WindowManagerFlags Flags { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);

        public Android.Graphics.Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Android.Graphics.Color color) => StatusBarColor = color;

        public Android.Graphics.Color NavigationBarColor { get; private set; }

        public bool DecorFitsSystemWindows { get; set; } = true;

        public bool LightStatusBars { get; set; }

        public void SetNavigationBarColor(Android.Graphics.Color color) => NavigationBarColor = color;
    }
}
