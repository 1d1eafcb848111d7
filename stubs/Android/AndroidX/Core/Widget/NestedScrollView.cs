// Plain stand-in (stubs/) for AndroidX's nested scroll view: a frame that keeps its scroll position and tells its scroll listener of each change.
namespace AndroidX.Core.Widget
{
    public partial class NestedScrollView : global::Android.Widget.FrameLayout
    {
        public NestedScrollView(global::Android.Content.Context context) : base(context) { }

        public NestedScrollView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public NestedScrollView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public bool FillViewport { get; set; }

        /// <summary>The content is as tall as it wants (the view scrolls it); the scroll view takes the size it is given.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            foreach (var child in LaidOutChildren)
                MeasureChildWithMargins(child, widthMeasureSpec, 0, MeasureSpec.MakeMeasureSpec(0, global::Android.Views.MeasureSpecMode.Unspecified), 0);
        }

        public bool NestedScrollingEnabled { get; set; } = true;
    }
}
