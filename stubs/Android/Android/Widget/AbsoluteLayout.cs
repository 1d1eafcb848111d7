// Plain Android stand-in (stubs/): an absolute layout, the base of a web view.
namespace Android.Widget
{
    public partial class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout(Android.Content.Context context) : base(context) { }

        public AbsoluteLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
