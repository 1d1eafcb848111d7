// Plain stand-in (stubs/) for Material's text field: a layout around an edit text that keeps its hint, error and end icon.
namespace Google.Android.Material.TextField
{
    public partial class TextInputLayout : global::Android.Widget.LinearLayout
    {
        public int BoxStrokeWidth { get; set; }

        public int BoxStrokeWidthFocused { get; set; }

        public int BoxBackgroundColor { get; set; }

        public float[] BoxCornerRadii { get; private set; } = new float[4];

        public void SetBoxCornerRadii(float boxCornerRadiusTopStart, float boxCornerRadiusTopEnd, float boxCornerRadiusBottomStart, float boxCornerRadiusBottomEnd)
            => BoxCornerRadii = new[] { boxCornerRadiusTopStart, boxCornerRadiusTopEnd, boxCornerRadiusBottomStart, boxCornerRadiusBottomEnd };

        public global::Android.Graphics.Drawables.Drawable EndIconDrawable { get; set; }

        public bool EndIconVisible { get; set; } = true;

        public global::Android.Graphics.Typeface Typeface { get; set; }

        public global::Android.Content.Res.ColorStateList DefaultHintTextColor { get; set; }

        public const int EndIconNone = 0;
        public const int EndIconPasswordToggle = 1;
        public const int EndIconClearText = 2;

        public TextInputLayout(global::Android.Content.Context context) : base(context) { }

        public TextInputLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// The style attribute is dropped here, unlike Material, which applies it.
        /// </summary>
        public TextInputLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public int EndIconMode { get; set; }

        public string Hint { get; set; }

        /// <summary>
        /// Only stored here; Material also shows the error below the field.
        /// </summary>
        public string Error { get; set; }

        public bool HintEnabled { get; set; } = true;

        public global::Android.Widget.EditText EditText
        {
            get
            {
                for (int i = 0; i < ChildCount; i++)
                    if (FindEditText(GetChildAt(i)) is global::Android.Widget.EditText e)
                        return e;
                return null;
            }
        }

        static global::Android.Widget.EditText FindEditText(global::Android.Views.View v)
        {
            if (v is global::Android.Widget.EditText e)
                return e;
            if (v is global::Android.Views.ViewGroup g)
                for (int i = 0; i < g.ChildCount; i++)
                    if (FindEditText(g.GetChildAt(i)) is global::Android.Widget.EditText f)
                        return f;
            return null;
        }
    }

    public partial class TextInputEditText : global::Android.Widget.EditText
    {
        public TextInputEditText(global::Android.Content.Context context) : base(context) { }

        public TextInputEditText(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// The style attribute is dropped here too.
        /// </summary>
        public TextInputEditText(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        /// <summary>Its own hint, else the hint of the text input layout it is in (while that shows hints).</summary>
        public override string Hint
        {
            // Its own hint wins here; Material's field returns the layout's hint first while the
            // layout provides hints, and its own hint only otherwise.
            get
            {
                if (base.Hint != null)
                    return base.Hint;
                for (var p = Parent as global::Android.Views.View; p != null; p = p.Parent as global::Android.Views.View)
                    if (p is TextInputLayout layout)
                        return layout.HintEnabled ? layout.Hint : null;
                return null;
            }
            set => base.Hint = value;
        }
    }
}
