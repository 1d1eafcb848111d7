// Plain Android stand-in (stubs/): a frame layout, a plain view group (its children get its own kind of layout params).
namespace Android.Widget
{
    public partial class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Android.Content.Context context) : base(context) { }

        public FrameLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public FrameLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FrameLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public FrameLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    
        protected override bool CheckLayoutParams(Android.Views.ViewGroup.LayoutParams p) => p is LayoutParams;

        protected override Android.Views.ViewGroup.LayoutParams GenerateLayoutParams(Android.Views.ViewGroup.LayoutParams p) => new LayoutParams(p);

        protected override Android.Views.ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent);

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, Android.Views.GravityFlags gravity) : base(width, height) { Gravity = gravity; }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            /// <summary>
            /// This is only kept. The stub's layout puts every child in the top left corner, where
            /// Android's FrameLayout places it by this gravity.
            /// </summary>
            public Android.Views.GravityFlags Gravity { get; set; } = (Android.Views.GravityFlags)(-1);
        }
    }
}
