// Plain Android stand-in (stubs/): a stack view, a view group of stacked children (nothing draws).
namespace Android.Widget
{
    public partial class StackView : Android.Views.ViewGroup
    {
        public StackView(Android.Content.Context context) : base(context) { }

        public StackView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
