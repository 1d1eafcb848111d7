// Plain Android stand-in (stubs/): an activity's or dialog's window.
namespace Android.Views
{
    public partial class Window : Java.Lang.Object
    {
        public SoftInput SoftInputMode { get; private set; }

        /// <summary>
        /// This is kept apart from Attributes here, so Attributes.SoftInputMode stays unchanged;
        /// Android's SetSoftInputMode writes it into the attributes.
        /// </summary>
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;

        /// <summary>The window's top view.</summary>
        public View DecorView { get; } = new Android.Widget.FrameLayout(Android.App.Application.Context);

        public Android.Graphics.Drawables.Drawable BackgroundDrawable { get; private set; }

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) => BackgroundDrawable = drawable;

        /// <summary>The window's layout attributes; the dim, gravity, size and flags below are theirs.</summary>
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();

        public float DimAmount { get => Attributes.DimAmount; private set => Attributes.DimAmount = value; }

        public void SetDimAmount(float amount) => DimAmount = amount;

        public GravityFlags Gravity { get => Attributes.Gravity; private set => Attributes.Gravity = value; }

        public void SetGravity(GravityFlags gravity) => Gravity = gravity;

        public int LayoutWidth => Attributes.Width;

        public int LayoutHeight => Attributes.Height;

        public void SetLayout(int width, int height)
        {
            Attributes.Width = width;
            Attributes.Height = height;
        }

        public WindowManagerFlags Flags { get => Attributes.Flags; private set => Attributes.Flags = value; }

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

    public partial class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) { }

        public WindowManagerFlags Flags { get; set; }

        public float DimAmount { get; set; }

        public GravityFlags Gravity { get; set; }

        public int WindowAnimations { get; set; }

        public int X { get; set; }

        public int Y { get; set; }

        public SoftInput SoftInputMode { get; set; }
    }
}
