// Plain Android stand-in (stubs/): a scroll view holds its content; nothing scrolls.
namespace Android.Widget
{
    public partial class ScrollView : FrameLayout
    {
        public bool FillViewport { get; set; }

        public ScrollView(Android.Content.Context context) : base(context) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public ScrollView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ScrollView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
    }
}
