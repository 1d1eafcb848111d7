// Plain stand-in (stubs/) for Google's flexbox layout: a view group that keeps its flex settings; nothing lays out.
namespace Google.Android.Flexbox
{
    public enum FlexWrap { NoWrap = 0, Wrap = 1, WrapReverse = 2 }

    public partial class FlexboxLayout : global::Android.Views.ViewGroup
    {
        public FlexboxLayout(global::Android.Content.Context context) : base(context) { }

        public FlexboxLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// This stub ignores defStyleAttr, unlike the flexbox library, which passes it on to its
        /// base view group.
        /// </summary>
        public FlexboxLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public FlexWrap FlexWrap { get; set; }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(global::Android.Views.ViewGroup.LayoutParams source) : base(source) { }
        }
    }
}
