/*
 * Builds TextViews whose layout-params class comes from the generic argument, through the base
 * GetLayoutParams. Overloads take either explicit position, size, colour and font values or a
 * TextStyleSettings. Text size is always in dip. The shorter overloads fill in defaults and pass
 * on to the fuller ones.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Text;

namespace AlreTor.BLL.CurrentPlatform.Factories;

public partial class TextViewFactory<TLayoutParams> : UIFactory<TLayoutParams>
{
    public TextView Create(Context context, string text, int x, int y, int width, Color color, int fontSize, bool bold, GravityFlags textAlignment)
    {
        bool shadow = color != Color.Black;
        return Create(context, text, x, y, width, color, fontSize, bold, textAlignment, shadow);
    }

    /// <summary>
    /// No text is set here. Layout params get zero width, zero height and zero margins.
    /// </summary>
    public TextView Create(Context context, TextStyleSettings textStyle, GravityFlags textAlignment)
    {
        TextView tv = new TextView(context)
        {
            Gravity = textAlignment
        };

        tv.SetTextColor(textStyle.Color);
        tv.SetTextSize(Android.Util.ComplexUnitType.Dip, textStyle.Size);

        // GetLayoutParams returns null when TLayoutParams is not a Frame, Relative or Linear type,
        // so this check keeps the view's own params in that case.
        if (GetLayoutParams(0, 0, 0, 0) != null)
        {
            tv.LayoutParameters = GetLayoutParams(0, 0, 0, 0);
        }

        if (textStyle.Bold)
        {
            tv.SetTypeface(null, TypefaceStyle.Bold);
        }

        return tv;
    }

    public TextView Create(Context context, string text, int x, int y, int width, Color color, int fontSize, bool bold, GravityFlags textAlignment, bool shadow)
    {
        if (width == ViewGroup.LayoutParams.MatchParent) width = -1;
        if (width == ViewGroup.LayoutParams.WrapContent) width = -2;

        TextView tv = new TextView(context);
        tv.Text = text;
        tv.Gravity = textAlignment;
        tv.SetTextColor(color);
        tv.SetTextSize(Android.Util.ComplexUnitType.Dip, fontSize);

        // Any exception while building the layout params is ignored, and the TextView is returned
        // without them.
        try
        {
            // x and y become left and top margins, and the height always wraps the content.
            tv.LayoutParameters = GetLayoutParams(x, y, width, ViewGroup.LayoutParams.WrapContent);
        }
        catch (Exception) { }

        if (bold)
        {
            tv.SetTypeface(null, TypefaceStyle.Bold);
        }

        return tv;
    }

    public TextView Create(Context context, string text, int x, int y, int width, int height, Color color, int fontSize, bool bold, GravityFlags textAlignment, bool shadow)
    {
        if (width == ViewGroup.LayoutParams.MatchParent) width = -1;
        if (width == ViewGroup.LayoutParams.WrapContent) width = -2;
        if (height == ViewGroup.LayoutParams.MatchParent) height = -1;
        if (height == ViewGroup.LayoutParams.WrapContent) height = -2;

        TextView tv = new TextView(context);
        tv.Text = text;
        tv.Gravity = textAlignment;
        tv.SetTextColor(color);
        tv.SetTextSize(Android.Util.ComplexUnitType.Dip, fontSize);
        // Unlike the width-only overload, this one is not guarded, so an unsupported TLayoutParams
        // sets the params to null.
        tv.LayoutParameters = GetLayoutParams(x, y, width, height);

        if (bold)
        {
            tv.SetTypeface(null, TypefaceStyle.Bold);
        }

        return tv;
    }




    private void AddShadow(TextView tv) {
        tv.SetShadowLayer(0, 1, 1, new Color(0, 0, 0, 127));
    }

    public TextView CreateMultiline(Context context, TextStyleSettings textStyle, GravityFlags textAlignment)
    {

        TextView tv = Create(context, textStyle, textAlignment);
        // Turning single-line off lets the styled text wrap onto more lines.
        tv.SetSingleLine(false);

        return tv;


    }




    public TextView Create(Context context, string text, int x, int y, int width, int height, Color color, int fontSize, bool adjustTextSizeToFit)
    {
        // Uses plain left-aligned text without bold.
        TextView tv = Create(context, text, x, y, width, height, color, fontSize, false, GravityFlags.Left, false);
        if (adjustTextSizeToFit)
        {
            // The flag only forces a single line; the text size stays at fontSize.
            tv.SetSingleLine(true);
        }
        return tv;
    }
}
