// Plain Android stand-in (stubs/): a text view keeps its text and the paint it measures it with.
namespace Android.Widget
{
    public partial class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }

        public TextView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public string Text { get; set; }

        public Android.Text.TextPaint Paint { get; } = new Android.Text.TextPaint();
    }
}
