/*
 * Builds FDKLabel text views with a shared default style, and every overload sets the text colour
 * to the style manager's FootballBlack colour. The overloads differ in how the font, size,
 * alignment and line mode reach the label. Some pass them to the FDKLabel constructor, and others
 * apply them afterwards through SetTypeface and SetTextSize. Overloads without an alignment use
 * CenterVertical with Start. Overloads that take an alignment OR in CenterVertical, which leaves a
 * Top or Bottom gravity as given.
 */
using BLL = TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

public static class LabelFactory
{
    /// <summary>
    /// The plainest form: a default FDKLabel with start-aligned, vertically centred text.
    /// </summary>
    public static FDKLabel Create (global::Android.Content.Context context) {
        var label = new FDKLabel(context:context);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }

    public static FDKLabel Create (global::Android.Content.Context context, GravityFlags textAlignment) {
        // CenterVertical is added only when it is missing, so Start becomes Start|CenterVertical.
        // In Android's gravity encoding, Top and Bottom already contain the CenterVertical bit, so
        // HasFlag is true and they pass through unchanged. A plain OR would give the same value
        // either way.
        var label = new FDKLabel(context:context) {
            Gravity = textAlignment.HasFlag(GravityFlags.CenterVertical) ? textAlignment : textAlignment | GravityFlags.CenterVertical
        }; 
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }

    public static FDKLabel Create (global::Android.Content.Context context, Typeface font) {
        var label = new FDKLabel(context:context, font: font);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }
    
    public static FDKLabel Create (global::Android.Content.Context context, Typeface font, float ofSize) {
        var label = new FDKLabel(context:context, font: font);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        // Dip sizes scale with screen density but not with the user's font-scale setting, so 16
        // gives 16dp, which is 32 px at density 2.
        label.SetTextSize(unit: ComplexUnitType.Dip, size: ofSize);
        return label;
    }

    /// <summary>
    /// Uses the same alignment rule as the Context and GravityFlags overload, with the font handed
    /// to the constructor.
    /// </summary>
    public static FDKLabel Create (global::Android.Content.Context context, Typeface font, GravityFlags textAlignment) {
        var label = new FDKLabel(context:context, font: font) {
            Gravity = textAlignment.HasFlag(GravityFlags.CenterVertical) ? textAlignment : textAlignment | GravityFlags.CenterVertical
        }; 
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }
    
    public static FDKLabel Create (global::Android.Content.Context context, Typeface font, float ofSize, GravityFlags textAlignment) {
        var label = new FDKLabel(context:context, font: font) {
            Gravity = textAlignment.HasFlag(GravityFlags.CenterVertical) ? textAlignment : textAlignment | GravityFlags.CenterVertical
        }; 
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        label.SetTextSize(unit: ComplexUnitType.Dip, size: ofSize);
        return label;
    }
    
    /// <summary>
    /// Weight and size go to the constructor, so no SetTextSize call follows, and the alignment is
    /// fixed to Start.
    /// </summary>
    public static FDKLabel Create (global::Android.Content.Context context, BLL::MontserratFontWeight weight, float ofSize) {
        var label = new FDKLabel(context:context, weight: weight, size: ofSize);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }

    /// <summary>
    /// The line mode goes to the constructor, and the gravity and colour match the basic overload.
    /// </summary>
    public static FDKLabel Create(Context context, bool multiline) {
        var label = new FDKLabel(context:context, multiline: multiline);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }

    public static FDKLabel Create(Context context, GravityFlags textAlignment, bool multiline) {
        var label = new FDKLabel(context:context, multiline: multiline) {
            Gravity = textAlignment.HasFlag(GravityFlags.CenterVertical) ? textAlignment : textAlignment | GravityFlags.CenterVertical
        }; 
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }

    public static FDKLabel Create (Context context, Typeface font, bool multiline) {
        // Unlike the font overloads without a line mode, the constructor receives only the line
        // mode, and the typeface is applied afterwards with Normal style.
        var label = new FDKLabel(context:context, multiline:multiline);
        label.SetTypeface(tf: font, style: TypefaceStyle.Normal);
        label.Gravity = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }
    
    public static FDKLabel Create (Context context, Typeface font, float ofSize, bool multiline) {
        var label = new FDKLabel(context:context, multiline:multiline);
        label.SetTypeface(tf: font, style: TypefaceStyle.Normal);
        label.Gravity = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color: BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        label.SetTextSize(unit: ComplexUnitType.Dip, size: ofSize);
        return label;
    }

    public static FDKLabel Create (Context context, Typeface font, GravityFlags textAlignment, bool multiline) {
        var label = new FDKLabel(context:context, multiline:multiline);
        label.SetTypeface(tf: font, style: TypefaceStyle.Normal);
        // The compound assignment changes only the local parameter copy. The label gets
        // textAlignment with CenterVertical ORed in, the same result the HasFlag form gives.
        label.Gravity = textAlignment |= GravityFlags.CenterVertical;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }
    
    public static FDKLabel Create (Context context, Typeface font, float ofSize, GravityFlags textAlignment, bool multiline) {
        var label = new FDKLabel(context:context, multiline:multiline);
        label.SetTypeface(tf: font, style: TypefaceStyle.Normal);
        // Uses the same unconditional OR as the overload above, then applies the Dip size last.
        label.Gravity = textAlignment |= GravityFlags.CenterVertical;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        label.SetTextSize(unit: ComplexUnitType.Dip, size: ofSize);
        return label;
    }
    
    /// <summary>
    /// Combines the weight and size applied in the constructor with the multiline flag, and the
    /// alignment stays Start and vertically centred.
    /// </summary>
    public static FDKLabel Create (Context context, BLL::MontserratFontWeight weight, float ofSize, bool multiline) {
        var label = new FDKLabel(context:context, weight: weight, size: ofSize, multiline:multiline);
        label.Gravity        = GravityFlags.CenterVertical | GravityFlags.Start;
        label.SetTextColor(color:BLL::Styling.StyleManager.AppColor.FootballBlack.Color);
        return label;
    }
}
