// Plain Android stand-in (stubs/): a frame layout, a plain view group.
namespace Android.Widget
{
    public partial class FrameLayout : Android.Views.ViewGroup
    {
        public FrameLayout(Android.Content.Context context) : base(context) { }
    }
}
