// Plain Android stand-in (stubs/): an editable text field: typing sets its text (through its
// input filters) and moves the cursor to the end. Like the platform's theme, it starts with a cursor
// drawable and an underline background.
namespace Android.Widget
{
    public partial class EditText : TextView
    {
        public Android.Graphics.Drawables.Drawable TextCursorDrawable { get; set; } = new Android.Graphics.Drawables.GradientDrawable();

        public int Length() => Text?.Length ?? 0;

        public EditText(Android.Content.Context context) : base(context) => Background = new Android.Graphics.Drawables.GradientDrawable();

        public EditText(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) => Background = new Android.Graphics.Drawables.GradientDrawable();

        public int SelectionStart { get; private set; }

        public int SelectionEnd { get; private set; }

        public void SetSelection(int index)
        {
            SelectionStart = index;
            SelectionEnd = index;
        }

        public void SetSelection(int start, int stop)
        {
            SelectionStart = start;
            SelectionEnd = stop;
        }

        public void SelectAll() => SetSelection(0, Text.Length);

        public Android.Text.IEditable EditableText => new Android.Text.SpannableStringBuilder(TextFormatted);
    }
}
