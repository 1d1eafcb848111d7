// Plain stand-in (stubs/) for AndroidX: the app-compat toolbar and widgets, views that keep what is set on them.
namespace AndroidX.AppCompat.Widget
{
    public partial class Toolbar : Android.Views.ViewGroup
    {
        public Toolbar(Android.Content.Context context) : base(context) { }

        public string Title { get; set; }
    }

    public partial class AppCompatTextView : Android.Widget.TextView
    {
        public AppCompatTextView(Android.Content.Context context) : base(context) { }

        public AppCompatTextView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public partial class AppCompatImageView : Android.Widget.ImageView
    {
        public AppCompatImageView(Android.Content.Context context) : base(context) { }
    }

    public partial class AppCompatEditText : Android.Widget.EditText
    {
        public AppCompatEditText(Android.Content.Context context) : base(context) { }
    }
}
