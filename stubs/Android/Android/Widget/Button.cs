// Plain Android stand-in (stubs/): buttons, text views that are tapped.
namespace Android.Widget
{
    public partial class Button : TextView
    {
        public Button(Android.Content.Context context) : base(context) { }

        public Button(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Android.Content.Context context) : base(context) { }
    }

    public partial class CompoundButton : Button
    {
        public CompoundButton(Android.Content.Context context) : base(context) { }

        /// <summary>
        /// Setting this calls no change listener here, unlike Android.
        /// </summary>
        public bool Checked { get; set; }

        public void Toggle() => Checked = !Checked;
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Android.Content.Context context) : base(context) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Android.Content.Context context) : base(context) { }
    }
}
