/*
 * Shortcut and chainable setters for Android TextViews: typeface style, links, line spacing,
 * single or multiple lines, per-side padding, visibility with text, rounded backgrounds and
 * reading the text size back. Each padding setter reads the current padding, replaces one side and
 * returns the view for chaining; the vertical and horizontal forms combine two of them. The
 * rounded background setters pair a ShapeFactory drawable with clipping to its outline.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Method;
using Android.Text.Util;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Helpers;
using API = Android.Widget;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class TextViewExtensions
    {
        /// <summary>
        /// Sets the textview font to bold
        /// </summary>
        public static void MakeBold(this API.TextView tv)
        {
            // A null typeface applies the style to the default font family, so a custom font set
            // earlier is replaced; the same holds for the three style setters below.
            tv.SetTypeface(null, TypefaceStyle.Bold);
        }

        /// <summary>
        /// Sets the textview font to normal
        /// </summary>
        public static void MakeNormal(this API.TextView tv)
        {
            tv.SetTypeface(null, TypefaceStyle.Normal);
        }

        /// <summary>
        /// Sets the textview font to italics
        /// </summary>
        public static void MakeItalic(this API.TextView tv)
        {
            tv.SetTypeface(null, TypefaceStyle.Italic);
        }

        /// <summary>
        /// Sets the textview font to both bold and italic
        /// </summary>
        public static void MakeBoldItalic(this API.TextView tv)
        {
            tv.SetTypeface(null, TypefaceStyle.BoldItalic);
        }

        public static void LinksEnabled(this API.TextView tv, bool enabled, MatchOptions autoLinkMask)
        {
            // The link mask and LinkMovementMethod are set whatever enabled is; enabled only
            // controls LinksClickable.
            tv.AutoLinkMask = autoLinkMask;
            tv.LinksClickable = enabled;
            tv.MovementMethod = LinkMovementMethod.Instance;
        }

        public static void SetLineSpacingMultiplier(this API.TextView tv, float multiplier)
        {
            // Extra spacing is 0 and the multiplier scales line height, so 1.5 gives lines one and
            // a half times as tall.
            tv.SetLineSpacing(0, multiplier);
        }

        public static void VisibleOrGone(this API.TextView tv)
        {
            // The view is Gone, taking no layout space, when HasVisibleCharacters reports false;
            // otherwise it is Visible.
            tv.Visibility = tv.Text.HasVisibleCharacters() ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
        }

        public static void SetTypeface(this API.TextView tv, Android.Graphics.Typeface tf)
        {
            // Style 0 is normal, so only the typeface's own style shows.
            tv.SetTypeface(tf, 0);
        }

        public static void SetTypeface(this API.TextView tv, Android.Graphics.Typeface tf, float rawSize)
        {
            tv.SetTypeface(tf, 0);
            // rawSize is read as sp, so it follows the user's font scale.
            tv.SetTextSize(Android.Util.ComplexUnitType.Sp, rawSize);
        }

        public static void SetMultiline(this API.TextView tv, bool multiline)
        {
            // The view is single-line exactly when multiline is false.
            tv.SetSingleLine(!multiline);
        }

        public static void SetMultiline(this API.TextView tv, bool multiline, int maxLines)
        {
            tv.SetSingleLine(!multiline);
            // Turning multiline off forces one line whatever maxLines is.
            tv.SetMaxLines(multiline ? maxLines : 1);
        }

        public static void SetMultilineTailTruncated(this API.TextView tv, bool multiline, int maxLines, TextUtils.TruncateAt truncation)
        {
            tv.SetSingleLine(!multiline);
            tv.SetMaxLines(multiline ? maxLines : 1);
            // Ellipsize decides where text cut off by the line limit shows an ellipsis.
            tv.Ellipsize = truncation;
        }

        public static void SetMultilineTailTruncated(this API.TextView tv, bool multiline, int maxLines)
        {
            tv.SetSingleLine(!multiline);
            tv.SetMaxLines(multiline ? maxLines : 1);
            tv.Ellipsize = TextUtils.TruncateAt.End;
        }

        public static API.TextView SetPadding(this API.TextView tv, int padding)
        {
            tv.SetPadding(padding, padding, padding, padding);
            return tv;
        }

        public static API.TextView SetPaddingLeft(this API.TextView tv, int padding)
        {
            // Only the left side changes; the other three sides are read back from the view.
            tv.SetPadding(padding, tv.PaddingTop, tv.PaddingRight, tv.PaddingBottom);
            return tv;
        }

        public static API.TextView SetPaddingTop(this API.TextView tv, int padding)
        {
            tv.SetPadding(tv.PaddingLeft, padding, tv.PaddingRight, tv.PaddingBottom);
            return tv;
        }

        public static API.TextView SetPaddingRight(this API.TextView tv, int padding)
        {
            tv.SetPadding(tv.PaddingLeft, tv.PaddingTop, padding, tv.PaddingBottom);
            return tv;
        }

        public static API.TextView SetPaddingBottom(this API.TextView tv, int padding)
        {
            tv.SetPadding(tv.PaddingLeft, tv.PaddingTop, tv.PaddingRight, padding);
            return tv;
        }

        public static API.TextView SetPaddingVertical(this API.TextView tv, int padding)
        {
            // The second call reads the top padding the first call has just set, so both sides end
            // up changed.
            tv.SetPaddingTop(padding);
            tv.SetPaddingBottom(padding);
            return tv;
        }

        public static API.TextView SetPaddingHorizontal(this API.TextView tv, int padding)
        {
            tv.SetPaddingLeft(padding);
            tv.SetPaddingRight(padding);
            return tv;
        }
        
        public static void Visible(this API.TextView tv, String text)
        {
            // A null view is ignored; visibility is set before the text.
            if (tv != null)
            {
                tv.Visibility = Android.Views.ViewStates.Visible;
                tv.Text = text;
            }
        }
        public static void Visible(this API.TextView tv, Java.Lang.ICharSequence textFormattet)
        {
            if (tv != null)
            {
                tv.Visibility = Android.Views.ViewStates.Visible;
                tv.TextFormatted = textFormattet;
            }
        }

        public static void SetRoundedBackground(this API.TextView v, Android.Graphics.Color bgColor, float cornerRadius)
        {
            v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, cornerRadius);
            // The Background outline provider and ClipToOutline keep the text and background
            // inside the rounded drawable's corners.
            v.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            v.ClipToOutline = true;
        }

        public static void SetRoundedBackground(this API.TextView v, Android.Graphics.Color bgColor, float cornerRadiusTopLeft, float cornerRadiusTopRight, float cornerRadiusBottomRight, float cornerRadiusBottomLeft)
        {
            v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, cornerRadiusTopLeft, cornerRadiusTopRight, cornerRadiusBottomRight, cornerRadiusBottomLeft);
                           
            v.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            v.ClipToOutline = true;
        }

        public static void SetRoundedBackground(this API.TextView v, Android.Graphics.Color bgColor, Android.Graphics.Color borderColor, int borderWidth, float cornerRadius)
        {
            v.Background = ShapeFactory.RoundedRect.CreateDrawable(bgColor, borderColor, borderWidth, cornerRadius);
            v.OutlineProvider = Android.Views.ViewOutlineProvider.Background;
            v.ClipToOutline = true;
        }

        public static void SetGravityLeftCenterVertical(this API.TextView v)
        {
            // Aligns text to the left horizontally and centers it vertically.
            v.Gravity = (Android.Views.GravityFlags.Left | Android.Views.GravityFlags.CenterVertical);
        }

        public static float GetRawTextSize(this API.TextView tv)
        {
            // TextSize is in pixels, and dividing by density gives dp; for example, 42 px at
            // density 3 gives 14.
            return tv.TextSize / DisplayHelper.SharedInstance.Metrics.Density;
        }
    }
}
