// Plain Android stand-in (stubs/): a text view keeps its text.
namespace Android.Widget
{
    public partial class TextView : Android.Views.View
    {
        public TextView(Android.Content.Context context) : base(context) { }

        public string Text { get; set; }
    }
}
