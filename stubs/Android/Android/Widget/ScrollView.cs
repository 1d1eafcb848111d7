// Plain Android stand-in (stubs/): a scroll view holds its content; nothing scrolls.
namespace Android.Widget
{
    public partial class ScrollView : FrameLayout
    {
        public bool FillViewport { get; set; }

        /// <summary>The content is as tall as it wants (the view scrolls it); the scroll view takes the size it is given.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            foreach (var child in LaidOutChildren)
                MeasureChildWithMargins(child, widthMeasureSpec, 0, MeasureSpec.MakeMeasureSpec(0, global::Android.Views.MeasureSpecMode.Unspecified), 0);
        }

        public ScrollView(Android.Content.Context context) : base(context) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public ScrollView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }
}
