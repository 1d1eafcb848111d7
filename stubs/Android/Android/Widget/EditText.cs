// Plain Android stand-in (stubs/): an editable text field.
namespace Android.Widget
{
    public partial class EditText : TextView
    {
        public EditText(Android.Content.Context context) : base(context) { }

        public EditText(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }
}
