/*
 * Text view that applies the app's Montserrat fonts at dip sizes, ends overflowing text with an
 * ellipsis and starts in a dark gray default color. The constructors combine SetFont,
 * SetSingleLine and SetTextColor in different ways. SetTextColor is overridden so that TextColor
 * holds the last color set through it.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKLabel : SSTextView
    {
        /// <summary>
        /// Starts at the default gray before any constructor body runs. Only the Color overload of
        /// SetTextColor updates it.
        /// </summary>
        public Android.Graphics.Color TextColor { get; private set; } = GetDefaultColor();

        private MontserratFontWeight fontWeight;

        /// <summary>
        /// This plain constructor applies no font, color or ellipsis.
        /// </summary>
        public FDKLabel(Context context) : base(context)
        {
        }

        public FDKLabel(Context context, Typeface font) : base(context)
        {
            this.Ellipsize = TextUtils.TruncateAt.End;
            SetTextColor(GetDefaultColor());
            SetTypeface(font, TypefaceStyle.Normal);
        }

        public FDKLabel(Context context, bool multiline) : base(context)
        {
            // A multiline value of true allows wrapping; false forces a single line that is cut
            // with an ellipsis at the end.
            SetSingleLine(!multiline);
            this.Ellipsize = TextUtils.TruncateAt.End;
            SetTextColor(GetDefaultColor());
        }

        public FDKLabel(Context context, MontserratFontWeight weight, float size) : base(context)
        {
            SetFont(weight, size);
            SetTextColor(GetDefaultColor());
        }

        /// <summary>
        /// Chains to the weight-and-size constructor, then adds the line mode and the end ellipsis.
        /// </summary>
        public FDKLabel(Context context, MontserratFontWeight weight, float size, bool multiline) : this(context, weight,
            size)
        {
            SetFont(weight, size);
            SetSingleLine(!multiline);
            this.Ellipsize = TextUtils.TruncateAt.End;
            SetTextColor(GetDefaultColor());
        }
        
        public FDKLabel(Context context, MontserratFontWeight weight, float size, bool italic, bool multiline) : this(context, weight, size)
        {
            // Reapplies the font with the italic flag, replacing the typeface set by the chained
            // constructor.
            SetFont(weight, size, italic);
            SetSingleLine(!multiline);
            this.Ellipsize = TextUtils.TruncateAt.End;
            SetTextColor(GetDefaultColor());
        }

        public FDKLabel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public FDKLabel(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public FDKLabel(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public FDKLabel(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs,
            defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Records the color before passing it on, so TextColor matches what is shown.
        /// </summary>
        public override void SetTextColor(Color color)
        {
            TextColor = color;
            base.SetTextColor(color);
        }

        public void SetFont(MontserratFontWeight weight, float size)
        {
            SetFont(weight, size, false);
        }

        public void SetFont(MontserratFontWeight weight, float size, bool italic)
        {
            // Size is in dip, so 15 scales with screen density. The style is always Normal because
            // weight and italic come from the font that AppResources.GetFont returns.
            SetTextSize(ComplexUnitType.Dip, size);
            SetTypeface(AppResources.GetFont(weight, italic), TypefaceStyle.Normal);
        }

        public static Android.Graphics.Color GetDefaultColor()
        {
            // Dark gray, RGB 70, 70, 70.
            return new Android.Graphics.Color(70, 70, 70);
        }
        
        private TypefaceStyle GetTypefaceStyle()
        {
            return TypefaceStyle.Normal;
        }
    }
}
