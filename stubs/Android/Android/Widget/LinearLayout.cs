// Plain Android stand-in (stubs/): a linear layout keeps its orientation.
namespace Android.Widget
{
    public partial class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context) : base(context) { }

        public LinearLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public Orientation Orientation { get; set; }

        public Android.Views.GravityFlags Gravity { get; private set; }

        public void SetGravity(Android.Views.GravityFlags gravity) => Gravity = gravity;

        const Android.Views.GravityFlags HorizontalGravityMask = (Android.Views.GravityFlags)0x800007;

        public void SetHorizontalGravity(Android.Views.GravityFlags horizontalGravity)
            => Gravity = (Gravity & ~HorizontalGravityMask) | (horizontalGravity & HorizontalGravityMask);

        public ShowDividers ShowDividers { get; set; }

        public Android.Graphics.Drawables.Drawable DividerDrawable { get; private set; }

        public void SetDividerDrawable(Android.Graphics.Drawables.Drawable divider) => DividerDrawable = divider;

        public float WeightSum { get; set; }

        public bool BaselineAligned { get; set; } = true;

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            public float Weight { get; set; }

            public Android.Views.GravityFlags Gravity { get; set; } = (Android.Views.GravityFlags)(-1);
        }
    }

    [System.Flags]
    public enum ShowDividers
    {
        None = 0,
        Beginning = 1,
        Middle = 2,
        End = 4,
    }
}
