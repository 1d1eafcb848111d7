// Plain Android stand-in (stubs/): a text field that offers completions (none here).
namespace Android.Widget
{
    public partial class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Android.Content.Context context) : base(context) { }

        public AutoCompleteTextView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
