// Plain Android stand-in (stubs/): a scroll view holds its content; nothing scrolls.
namespace Android.Widget
{
    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Android.Content.Context context) : base(context) { }
    }
}
