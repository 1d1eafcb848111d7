/*
 * Static factory for TextViews that needs no layout-params type. The short overloads fill in null
 * text, black, size 12 or left alignment, and all of them end in the five-argument Create. That
 * method sets text, gravity, colour and a dip size but no layout params. A separate overload also
 * places the view with RelativeLayout margins and sizes text in sp.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
    public static class TextViewFactory
    {
        public static TextView Create(Context context)
        {
            // Defaults for the bare overload: no text, black, size 12 and left alignment.
            return Create(context, null, Color.Black, 12, GravityFlags.Left);
        }

        public static TextView Create(Context context, int fontSize)
        {
            // Black text; alignment comes from the four-argument overload, which adds left
            // gravity.
            return Create(context, null, Color.Black, fontSize);
        }

        public static TextView Create(Context context, Color textColor, int fontSize)
        {
            return Create(context, null, textColor, fontSize);
        }

        public static TextView Create(Context context, string text, Color textColor, int fontSize)
        {
            return Create(context, text, textColor, fontSize, GravityFlags.Left);
        }

        public static TextView Create(Context context, Color textColor, int fontSize, GravityFlags textAlignment)
        {
            return Create(context, null, textColor, fontSize, textAlignment);
        }

        public static TextView Create(Context context, string text, Color textColor, int fontSize, GravityFlags textAlignment)
        {
            // Layout params stay unset, so the parent view decides the size when the view is
            // added.
            TextView tv = new TextView(context)
            {
                Text = text,
                Gravity = textAlignment
            };

            tv.SetTextColor(textColor);
            tv.SetTextSize(Android.Util.ComplexUnitType.Dip, fontSize);

            return tv;
        }


        /// <summary>
        /// Creates a TextView and returns it
        /// </summary>
        /// <param name="context">Context of the TextView</param>
        /// <param name="text">Text of the TextView</param>
        /// <param name="x">Left</param>
        /// <param name="y">Top</param>
        /// <param name="width">LayoutParameters Width</param>
        /// <param name="color">Text Color</param>
        /// <param name="fontSize">Font Size</param>
        /// <param name="bold">Use Bold Font</param>
        /// <param name="textAlignment">Text Alignment</param>
        /// <param name="shadow">Not used</param>
        /// <returns>TextView</returns>
        public static TextView Create(Context context, string text,
            int x, int y, int width,
            Color color, int fontSize, bool bold, GravityFlags textAlignment,
            bool shadow)
        {
            TextView tv = new TextView(context);
            tv.Text = text;
            tv.Gravity = textAlignment;
            tv.SetTextColor(color);
            // Sp units grow with the user's font-size setting, unlike the dip used by the other
            // overloads.
            tv.SetTextSize(Android.Util.ComplexUnitType.Sp, fontSize);
            // x and y become the left and top margins, and the height wraps the content. Width may
            // be pixels or the MatchParent or WrapContent constant.
            tv.LayoutParameters = new RelativeLayout.LayoutParams(width, ViewGroup.LayoutParams.WrapContent) { LeftMargin = x, TopMargin = y };


            if (bold)
            {
                tv.SetTypeface(null, TypefaceStyle.Bold);
            }


            return tv;
        }

    }

}
