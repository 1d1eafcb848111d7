/*
 * Builds a pill-shaped Android button from a label, an optional accessory icon and an optional
 * activity spinner, all placed in a RelativeLayout. The many static factory overloads resolve
 * icons from a resource id or an image name and fill in a transparent, zero-width border, then
 * hand off to a few core builders. Those builders take the height and font from the size enum,
 * draw a rounded background with radius half the height, and position the children. After
 * creation, SetClickAction routes taps to a stored action. SetActivityInProgress disables the
 * button and adds a spinner overlay, then later removes it and re-enables the button. The
 * _activityIndicator field is non-null exactly while a spinner overlay exists.
 */
using System.Runtime.Versioning;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Transitions;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.UI;
using AlreTor.BLL.UI.ActivityIndicator;
using Color = Android.Graphics.Color;
using AlreTor.BLL.Charts;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

/// <summary>
/// A RelativeLayout subclass, so the label and the accessory container are positioned by relative
/// rules that refer to each other by view id.
/// </summary>
public class FDKButton : RelativeLayout, IBaseView, IActivityIndicatorHost
{
    /// <summary>
    /// Each size picks a height and font size in GetButtonSizeSpecs, a Montserrat weight and size
    /// in GetFontSpecs, and an accessory icon edge in GetAccessoryIconSize.
    /// </summary>
    public enum FDKButtonHeight
    {
        Large,
        Medium,
        Small,
    }
    private FDKLabel label;
    private Action? _clickAction;
    /// <summary>
    /// Remembered by ShowActivityIndicator so that HideActivityIndicator plays the matching exit
    /// animation.
    /// </summary>
    private ActivityIndicatorAppearance _activityIndicatorAppearance;
    /// <summary>
    /// Holds the spinner while it is shown and is reset to null once it is removed;
    /// ShowActivityIndicator and SetActivityInProgress test it to tell whether a spinner is
    /// present.
    /// </summary>
    private FrameLayout? _activityIndicator;
    /// <summary>
    /// Clipping overlay that fills the button and holds the guidelines the spinner is constrained
    /// to.
    /// </summary>
    private SSConstraintLayout? _activityIndicatorCanvas;
    /// <summary>
    /// Id of a vertical guideline at 0% of the canvas width, the spinner's off-left start position.
    /// </summary>
    private int _activityIndicatorGuideX0;
    private int _activityIndicatorGuideX100;
    public FDKLabel Label => label;

    public string Text { get => label.Text; set => label.Text = value; }
    public RelativeLayout? AccessoryView { get; set; }
    public ImageView? AccessoryIcon { get; set; }

    public bool DimLabelWhenPressed { get; set; }


    /// <summary>
    /// Pixel height from GetButtonSizeSpecs, set once by the factories. It sets the corner radius
    /// (half of it) and the accessory and label margins (a quarter or a third of it).
    /// </summary>
    public int ActualHeight { get; internal set; }

    /// <summary>
    /// Disabling also drops the whole view to 35% opacity, and enabling restores it to full
    /// opacity.
    /// </summary>
    public override bool Enabled
    {
        get => base.Enabled;
        set
        {
            base.Enabled = value;
            Alpha = value ? 1.0F: 0.35F;
        }
    }

    public bool DimShapeWhenDisabled { get; set; } = true;
    public bool DimLabelWhenDisabled { get; set; } = true;
    public float DimmedShapeAlpha { get; set; } = 0.75F;
    public float DimmedLabelAlphaPressed { get; set; } = 0.75F;

    /// <summary>
    /// Private, so instances come only from the factories, which assign label before returning.
    /// </summary>
    private FDKButton(Context context) : base(context)
    {
    }

    
    public static FDKButton Create(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor)
    {
        return CreateColored(context, height, text, buttonColor, textColor);
    }

    public static FDKButton Create(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth)
    {
        return CreateColored(context, height, text, buttonColor, textColor, borderColor, borderWidth);
    }

    /// <summary>
    /// A transparent border of width 0 sends the core builder down its border-free branch.
    /// </summary>
    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor)
    {
        return CreateColored(context, height, text, buttonColor, textColor, StyleManager.AppColor.Transparent.Color, 0);
    }

    /// <summary>
    /// Core builder for label-only buttons. It sizes the button, draws its background, and adds a
    /// centered label that fills the whole button.
    /// </summary>
    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth)
    {
        (int bHeight, int pixelFontSize) = GetButtonSizeSpecs(height);
        
        var button = new FDKButton(context)
        {
            ActualHeight = bHeight
        };

        // A border is drawn only for a positive width, so zero or negative widths give a plain
        // rounded fill.
        if (borderWidth > 0)
        {
            // A corner radius of half the height makes the ends semicircles; for example, a height
            // of 80 gives a radius of 40.
            button.SetRoundedBackground(buttonColor, borderColor, borderWidth, button.ActualHeight / 2);
        }
        else
        {
            button.SetRoundedBackground(buttonColor, button.ActualHeight / 2);
        }
        
        (MontserratFontWeight fontWeight, int fontSize) = GetFontSpecs(height);
        // The font comes from GetFontSpecs, not from the pixelFontSize returned with the height.
        button.label = new FDKLabel(context, fontWeight, fontSize)
        {
            Text = text,
            Gravity = GravityFlags.Center,
        };
        button.Label.SetTextColor(textColor);
        button.AddView(button.label);
        // Filling the button lets the centered gravity put the text in the middle of the whole
        // shape.
        button.Label.FillLayout();
        return button;
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, int accessoryIconRes, Color accessoryIconTintColor, Alignment accessoryAlignment)
    {
        return CreateColored(context, height, text, buttonColor, textColor, StyleManager.AppColor.Transparent.Color, 0, accessoryIconRes, accessoryIconTintColor, accessoryAlignment);
    }

    /// <summary>
    /// Looks up the icon by Android resource id through ContextCompat, then builds with the
    /// Drawable overload.
    /// </summary>
    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, int accessoryIconRes, Color accessoryIconTintColor, Alignment accessoryAlignment)
    {
        Drawable? drawable = ContextCompat.GetDrawable(context, accessoryIconRes);
        return CreateColored(context, height, text, buttonColor, textColor, borderColor, borderWidth, drawable, accessoryIconTintColor, accessoryAlignment);
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, string accessoryIconName, Color accessoryIconTintColor, Alignment accessoryAlignment)
    {
        // Looks up the icon by image name through AppResources, with no border.
        Drawable drawable = AppResources.GetImageDrawable(accessoryIconName);
        return CreateColored(context, height, text, buttonColor, textColor, StyleManager.AppColor.Transparent.Color, 0, drawable, accessoryIconTintColor, accessoryAlignment);
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, string accessoryIconName, Color accessoryIconTintColor, Alignment accessoryAlignment)
    {
        Drawable drawable = AppResources.GetImageDrawable(accessoryIconName);
        return CreateColored(context, height, text, buttonColor, textColor, borderColor, borderWidth, drawable, accessoryIconTintColor, accessoryAlignment);
    }
    
    /// <summary>
    /// Core builder for a label plus an icon, with the icon edge taken from GetAccessoryIconSize.
    /// Only Alignment.Right places the icon on the right; every other value places it on the left.
    /// </summary>
    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, Drawable? accessoryIconDrawable, Color accessoryIconTintColor, Alignment accessoryAlignment)
    {
        (int bHeight, int pixelFontSize) = GetButtonSizeSpecs(height);

        var button = new FDKButton(context)
        {
            ActualHeight = bHeight,
        };
        // Same border rule as the label-only builder, but the drawable comes straight from
        // ShapeFactory and is assigned to Background.
        button.Background = borderWidth > 0 
            ? ShapeFactory.RoundedRect.CreateDrawable(buttonColor, borderColor, borderWidth, button.ActualHeight / 2)
            : ShapeFactory.RoundedRect.CreateDrawable(buttonColor, button.ActualHeight / 2);
        accessoryIconDrawable.Tint(accessoryIconTintColor);
        
        (MontserratFontWeight fontWeight, int fontSize) = GetFontSpecs(height);

        // RelativeLayout rules such as LeftOf and RightOf point to sibling views by id, so the
        // label and the accessory container get ids.
        button.label = new FDKLabel(context, fontWeight, fontSize)
        {
            Id = 1001,
            Text = text,
            Gravity = GravityFlags.Center,
        };
        button.Label.SetTextColor(textColor);
        button.AddView(button.label);
        
        // For example, a Medium button gets a 20.Px() square icon container.
        var accessorySize = GetAccessoryIconSize(height);
        button.AccessoryView = new RelativeLayout(context)
        {
            Id = 1002,
        };
        button.AddView(button.AccessoryView);
        button.AccessoryIcon = new ImageView(context)
        {
            Id = 1002,
        };
        button.AccessoryIcon.SetScaleType(ImageView.ScaleType.FitXy);
        button.AccessoryIcon.SetImageDrawable(accessoryIconDrawable);
        button.AccessoryView.AddView(button.AccessoryIcon);
        button.AccessoryIcon.FillLayout();

        // With the icon on the right, the label fills the space to its left, sits ActualHeight/3
        // in from the left edge, and centers its text there; the icon keeps an ActualHeight/4 gap
        // from the right edge.
        if (accessoryAlignment == Alignment.Right)
        {
            button.AccessoryView.SetRelativeLayoutParameters(accessorySize, accessorySize, new Margins(0, 0, button.ActualHeight / 4, 0),
                new LayoutRuleInfo(LayoutRules.AlignParentRight),
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            // For example, with ActualHeight 80 the label's left margin is 80/3 = 26 by integer
            // division, and the icon's right margin is 20.
            button.Label.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(button.ActualHeight / 3, 0, 0, 0), 
                new LayoutRuleInfo(LayoutRules.LeftOf, button.AccessoryView)
            );
        }
        else
        {
            // Mirror of the right-hand case: the icon sits ActualHeight/3 from the left edge, and
            // the label fills the space to its right with an ActualHeight/4 right margin.
            button.AccessoryView.SetRelativeLayoutParameters(accessorySize, accessorySize, new Margins(button.ActualHeight / 3, 0, 0, 0),
                new LayoutRuleInfo(LayoutRules.AlignParentLeft),
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            button.Label.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(0, 0, button.ActualHeight / 4, 0), 
                new LayoutRuleInfo(LayoutRules.RightOf, button.AccessoryView)
            );
        }
        
        return button;
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, int accessoryIconRes, Color accessoryIconTintColor, Alignment accessoryAlignment, int accessoryIconSize)
    {
        return CreateColored(context, height, text, buttonColor, textColor, StyleManager.AppColor.Transparent.Color, 0, accessoryIconRes, accessoryIconTintColor, accessoryAlignment, accessoryIconSize);
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, string accessoryIconName, Color accessoryIconTintColor, Alignment accessoryAlignment, int accessoryIconSize)
    {
        Drawable drawable = AppResources.GetImageDrawable(accessoryIconName);
        return CreateColored(context, height, text, buttonColor, textColor, StyleManager.AppColor.Transparent.Color, 0, drawable, accessoryIconTintColor, accessoryAlignment, accessoryIconSize);
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, int accessoryIconRes, Color accessoryIconTintColor, Alignment accessoryAlignment, int accessoryIconSize)
    {
        Drawable? drawable = ContextCompat.GetDrawable(context, accessoryIconRes);
        return CreateColored(context, height, text, buttonColor, textColor, borderColor, borderWidth, drawable, accessoryIconTintColor, accessoryAlignment, accessoryIconSize);
    }

    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, string accessoryIconName, Color accessoryIconTintColor, Alignment accessoryAlignment, int accessoryIconSize)
    {
        Drawable drawable = AppResources.GetImageDrawable(accessoryIconName);
        return CreateColored(context, height, text, buttonColor, textColor, borderColor, borderWidth, drawable, accessoryIconTintColor, accessoryAlignment, accessoryIconSize);
    }
    
    /// <summary>
    /// Core builder with a caller-chosen icon edge. It also accepts a null text, which gives an
    /// icon-only button with no label view, and it has two extra centered alignments.
    /// </summary>
    public static FDKButton CreateColored(Context context, FDKButtonHeight height, string text, Color buttonColor, Color textColor, Color borderColor, int borderWidth, Drawable? accessoryIconDrawable, Color accessoryIconTintColor, Alignment accessoryAlignment, int accessoryIconSize)
    {
        (int bHeight, int pixelFontSize) = GetButtonSizeSpecs(height);

        var button = new FDKButton(context)
        {
            ActualHeight = bHeight,
        };
        button.Background = borderWidth > 0 
            ? ShapeFactory.RoundedRect.CreateDrawable(buttonColor, borderColor, borderWidth, button.ActualHeight / 2)
            : ShapeFactory.RoundedRect.CreateDrawable(buttonColor, button.ActualHeight / 2);
        accessoryIconDrawable.Tint(accessoryIconTintColor);
        // With null text no label is created, so every later rule that involves the label is
        // guarded by the same check.
        if (text != null)
        {
            (MontserratFontWeight fontWeight, int fontSize) = GetFontSpecs(height);
            button.label = new FDKLabel(context, fontWeight, fontSize)
            {
                Id = 1001,
                Text = text,
                Gravity = GravityFlags.Center,
            };
            button.Label.SetTextColor(textColor);
            button.AddView(button.label);
        }
        button.AccessoryView = new RelativeLayout(context)
        {
            Id = 1002,
        };
        button.AddView(button.AccessoryView);
        button.AccessoryIcon = new ImageView(context)
        {
            Id = 1002,
        };
        button.AccessoryIcon.SetScaleType(ImageView.ScaleType.FitXy);
        button.AccessoryIcon.SetImageDrawable(accessoryIconDrawable);
        button.AccessoryView.AddView(button.AccessoryIcon);
        button.AccessoryIcon.FillLayout();

        if (accessoryAlignment == Alignment.Right)
        {
            button.AccessoryView.SetRelativeLayoutParameters(accessoryIconSize, accessoryIconSize, new Margins(0, 0, button.ActualHeight / 4, 0),
                new LayoutRuleInfo(LayoutRules.AlignParentRight),
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            if (text != null)
            {
                button.Label.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(button.ActualHeight / 3, 0, 0, 0),
                    new LayoutRuleInfo(LayoutRules.LeftOf, button.AccessoryView)
                );
            }
        }
        else if (accessoryAlignment == (Alignment.HCenter | Alignment.VCenter) || accessoryAlignment == (Alignment.Left | Alignment.HCenter | Alignment.VCenter))
        {
            // Centered alignment: the label wraps its text and is centered in the button, and the
            // icon hangs just to its left with ActualHeight/4 side margins. Without a label, the
            // icon itself is centered horizontally.
            button.AccessoryView.SetRelativeLayoutParameters(accessoryIconSize, accessoryIconSize, new Margins(button.ActualHeight / 4, 0, button.ActualHeight / 4, 0),
                text != null ? new LayoutRuleInfo(LayoutRules.LeftOf, button.Label) : new LayoutRuleInfo(LayoutRules.CenterHorizontal),
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            if (text != null)
            {
                button.Label.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new Margins(0, 0, button.ActualHeight / 4, 0),
                    new LayoutRuleInfo(LayoutRules.CenterInParent)
                );
            }
        }
        else if (accessoryAlignment == (Alignment.Right | Alignment.HCenter | Alignment.VCenter))
        {
            // Right-centered alignment: the icon sits just right of the centered, wrap-content
            // label, or is centered horizontally when there is no label.
            button.AccessoryView.SetRelativeLayoutParameters(accessoryIconSize, accessoryIconSize, 
                text != null ? new LayoutRuleInfo(LayoutRules.RightOf, button.Label) : new LayoutRuleInfo(LayoutRules.CenterHorizontal), 
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            if (text != null)
            {
                button.Label.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent, new Margins(0, 0, button.ActualHeight / 4, 0),
                    new LayoutRuleInfo(LayoutRules.CenterInParent)
                );
            }
        }
        else
        {
            // Any other alignment value falls back to a left icon, with the label filling the
            // remaining width.
            button.AccessoryView.SetRelativeLayoutParameters(accessoryIconSize, accessoryIconSize, new Margins(button.ActualHeight / 3, 0, 0, 0),
                new LayoutRuleInfo(LayoutRules.AlignParentLeft),
                new LayoutRuleInfo(LayoutRules.CenterVertical)
            );
            if (text != null)
            {
                button.Label.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent, new Margins(0, 0, button.ActualHeight / 4, 0),
                    new LayoutRuleInfo(LayoutRules.RightOf, button.AccessoryView)
                );
            }
        }
        
        return button;
    }

    /// <summary>
    /// Label-only button with no shape, only a transparent background color, so nothing but the
    /// text shows.
    /// </summary>
    public static FDKButton CreateTransparent(Context context, FDKButtonHeight height, string text, Color textColor)
    {
        (int bHeight, int pixelFontSize) = GetButtonSizeSpecs(height);
        
        var button = new FDKButton(context)
        {
            ActualHeight = bHeight,
        };
        button.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        
        (MontserratFontWeight fontWeight, int fontSize) = GetFontSpecs(height);
        button.label = new FDKLabel(context, fontWeight, fontSize)
        {
            Text = text,
            Gravity = GravityFlags.Center,
        };
        button.Label.SetTextColor(textColor);
        button.AddView(button.label);
        button.Label.FillLayout();
        return button;
    }

    /// <summary>
    /// The default arm covers values cast into the enum that match no named member, and treats them
    /// as Small. As in the label-only builder, callers use only the height; the font size actually
    /// used comes from GetFontSpecs.
    /// </summary>
    public static (int height, int pixelFontSize) GetButtonSizeSpecs(FDKButtonHeight height) => height switch
    {
        FDKButtonHeight.Large => (40.Pixels(), 20.Pixels()),
        FDKButtonHeight.Medium => (30.Pixels(), 15.Pixels()),
        FDKButtonHeight.Small => (20.Pixels(), 10.Pixels()),
        _ => (20.Pixels(), 10.Pixels())
    };

    /// <summary>
    /// Unlike the size table, an unknown value falls back to SemiBold 12, the Medium weight, rather
    /// than to Small.
    /// </summary>
    public static (MontserratFontWeight fontWeight, int fontSize) GetFontSpecs(FDKButtonHeight height) => height switch
    {
        FDKButtonHeight.Large => (MontserratFontWeight.Bold, 15),
        FDKButtonHeight.Medium => (MontserratFontWeight.SemiBold, 12),
        FDKButtonHeight.Small => (MontserratFontWeight.Regular, 12),
        _ => (MontserratFontWeight.SemiBold, 12)
    };

    /// <summary>
    /// An unknown size gives a zero icon edge, which collapses the accessory container.
    /// </summary>
    private static int GetAccessoryIconSize(FDKButtonHeight height) => height switch
    {
        FDKButtonHeight.Large => 26.Px(),
        FDKButtonHeight.Medium => 20.Px(),
        FDKButtonHeight.Small => 14.Px(),
        _ => 0
    };


    /// <summary>
    /// Pairs of size categories map onto the three button heights, and any other category maps to
    /// Medium.
    /// </summary>
    public static FDKButtonHeight HeightFromSizeCategory(SizeCategory category)
    {
        switch (category)
        {
            case SizeCategory.Small:
            case SizeCategory.ExtraSmall:
                return FDKButtonHeight.Small;
            case SizeCategory.Medium or SizeCategory.ExtraMedium:
                return FDKButtonHeight.Medium;
            case SizeCategory.Large or SizeCategory.ExtraLarge:
                return FDKButtonHeight.Large;
            default:
                return FDKButtonHeight.Medium;
        }
    }

    /// <summary>
    /// Only the label's alpha changes, so the text keeps its layout space and the button keeps its
    /// size while hidden. The animated path fades over 350 ms.
    /// </summary>
    public void HideText(bool animated)
    {
        if (animated)
        {
            Label.FadeAlphaTo(0.0F, 350);
        }
        else
        {
            Label.Alpha = 0.0F;
        }
    }

    public void ShowText(bool animated)
    {
        if (animated)
        {
            Label.FadeAlphaTo(1.0F, 350);
        }
        else
        {
            Label.Alpha = 1.0F;
        }
    }

    /// <summary>
    /// Returns the button so the call can be chained onto a factory. Passing null keeps the handler
    /// attached but makes taps do nothing.
    /// </summary>
    public FDKButton SetClickAction(Action? action)
    {
        _clickAction = action;
        // Unsubscribing before subscribing keeps OnClick attached at most once, so repeated calls
        // replace the action instead of firing it several times per tap.
        Click -= OnClick;
        Click += OnClick;
        return this;
    }

    private void OnClick(object? sender, EventArgs e)
    {
        _clickAction?.Invoke();
    }


    /// <summary>
    /// Replaces the background with a new borderless rounded fill, so any border set at creation is
    /// lost.
    /// </summary>
    public void SetColor(Color buttonColor)
    {
        var shapeDrawable = new GradientDrawable();
        shapeDrawable.SetCornerRadius(ActualHeight / 2);
        shapeDrawable.SetColor(buttonColor);
        Background = shapeDrawable;
    }

    /// <summary>
    /// Same background replacement as SetColor, plus a new label text color; it needs a label, so
    /// it does not suit icon-only buttons.
    /// </summary>
    public void SetColors(Color buttonColor, Color textColor)
    {
        var shapeDrawable = new GradientDrawable();
        shapeDrawable.SetCornerRadius(ActualHeight / 2);
        shapeDrawable.SetColor(buttonColor);
        Background = shapeDrawable;
        Label.SetTextColor(textColor);
    }

    public FDKButton SetTouchDownAction(Action? action) => this;

    /// <summary>
    /// Builds a clipping canvas over the button, puts a rotating spinner in it, and animates it in
    /// according to the appearance. Because it is async void, the caller continues after the first
    /// await, and the OnActivitySpinnerShowing callback reports when the spinner is actually
    /// showing.
    /// </summary>
    private async void ShowActivityIndicator(ActivityIndicatorAppearance indicatorAppearance = ActivityIndicatorAppearance.SpinnerCenterLabelHidden, ColorInfo? tintColor = default)
    {
        // A spinner that is already present makes this a no-op, so repeated calls never stack
        // overlays.
        if (_activityIndicator != null)
        {
            return;
        }
        _activityIndicatorAppearance = indicatorAppearance;
        _activityIndicatorCanvas = new SSConstraintLayout(Context);
        this.Add(_activityIndicatorCanvas);
        _activityIndicatorCanvas.FillLayout();
        // Clipping hides the spinner while it is positioned past the canvas edges, before it
        // slides in and after it slides out. Disabling the canvas keeps it inert.
        _activityIndicatorCanvas.SetClipChildren(true);
        _activityIndicatorCanvas.SetEnabled(false);
        var bounds = this.ActualSize();
        // The spinner diameter is 65% of the measured height; for example, a 100 px tall button
        // gets a spinner about 65 px across.
        var indicatorDiameter = bounds.Height.Percent(65);

        _activityIndicator = new FrameLayout(Context);
        _activityIndicatorCanvas.Add(_activityIndicator);

        // An explicit tint wins. Otherwise the tint is chosen for contrast: white when the label
        // color is light, and the app's dark football color otherwise.
        var tint = tintColor != null
            ? tintColor.NativeColor()
            : Label.TextColor.AverageColorIsLight()
                ? StyleManager.AppColor.White.Color
                : StyleManager.AppColor.FootballBlack.Color;
        
        var spinnerView = SSHud.CreateSpinnerImage(Context, tint, 1);
        _activityIndicator.Add(spinnerView);
        spinnerView.FillLayout();
        spinnerView.RotateInfinite(1600);
        
        // The guides at 0% and 99% of the width give the start (off-left) and end (off-right)
        // anchors for the centered slide animation.
        _activityIndicatorGuideX0 = _activityIndicatorCanvas.AddXGuideAtPercent(0, "x0");
        _activityIndicatorGuideX100 = _activityIndicatorCanvas.AddXGuideAtPercent(99, "x100");
      
        switch (_activityIndicatorAppearance)
        {
            case ActivityIndicatorAppearance.SpinnerCenterLabelHidden:
                // The spinner starts fully transparent, with its right edge on the 0% guide, so it
                // sits just outside the left edge of the clipped canvas.
                ANLayoutConstraints.Activate(
                    _activityIndicator.ConstrainSize(indicatorDiameter),
                    _activityIndicator.ConstrainCenterY(),
                    _activityIndicator.Constrain(ConstraintAnchor.Right, _activityIndicatorGuideX0, ConstraintAnchor.Right),
                    _activityIndicator.ConstrainAlpha(0)
                );
                break;
            case ActivityIndicatorAppearance.SpinnerLeftOfLabel:
                float labelWidth = label.Text.StringWidth(label);
                int labelHalf = (labelWidth / 2).RoundedInt();
                // Finds where a centered label starts; for example, a width of 300 and a label 120
                // wide gives half 60 and midX 90. The spinner's right edge is then tied to a guide
                // at that x, offset by 10.Px(), so it sits beside the text.
                int midX = (bounds.Width / 2) - labelHalf;
                var labelCentered = _activityIndicatorCanvas.AddGuideAtPosition(Axis.X, midX, $"x{midX}");
                ANLayoutConstraints.Activate(
                    _activityIndicator.ConstrainSize(indicatorDiameter),
                    _activityIndicator.ConstrainCenterY(), 
                    _activityIndicator.Constrain(ConstraintAnchor.Right, labelCentered, ConstraintAnchor.Right, 10.Px()),
                    _activityIndicator.ConstrainAlpha(0)
                );
                break;
        }

        
        // In the centered style the label fades out in 150 ms while the spinner fades in over 250
        // ms after an 80 ms delay. After a 50 ms pause, the constraint swap below is animated as a
        // slide from the left edge to the center, and the showing callback fires when that
        // transition ends.
        if (_activityIndicatorAppearance == ActivityIndicatorAppearance.SpinnerCenterLabelHidden)
        {
            label.FadeAlphaTo(0, 150);
            _activityIndicator.FadeAlphaTo(1, 250, 80);
            await Task.Delay(50);
            _activityIndicatorCanvas.BeginDelayedDeceleratedTransition(250, t =>
            {
                OnActivitySpinnerShowing?.Invoke();
            });
            // Dropping the right-edge constraint before adding center-X leaves the spinner with a
            // single horizontal position, which the delayed transition then animates.
            ANLayoutConstraints.Deactivate(_activityIndicator, ConstraintAnchor.Right);
            ANLayoutConstraints.Activate(_activityIndicator.ConstrainCenterX());

        }
        else
        {
            // The left-of-label style needs no slide, so the spinner just fades in over 10 ms and
            // the showing callback fires at once.
            _activityIndicator.FadeTo(1, 10);
            OnActivitySpinnerShowing?.Invoke();
        }
    }

    /// <summary>
    /// Reverses the show animation chosen by the stored appearance, then removes and disposes the
    /// overlay. Callers must check first that a spinner exists, as SetActivityInProgress does.
    /// </summary>
    private void HideActivityIndicator(Action? doneHiding)
    {
        // The label fades back in over 200 ms after a 150 ms delay, while the spinner fades out
        // and slides right.
        if (_activityIndicatorAppearance == ActivityIndicatorAppearance.SpinnerCenterLabelHidden)
        {
            label.FadeAlphaTo(1, 200, 150);
            _activityIndicator.FadeAlphaTo(0, 200);
            _activityIndicatorCanvas.BeginDelayedAcceleratedTransition(250, t =>
            {
                RemoveSpinner();
            });
            // Moving the spinner's left edge onto the 99% guide pushes it past the right edge of
            // the clipped canvas; RemoveSpinner runs when that 250 ms transition ends.
            ANLayoutConstraints.Deactivate(_activityIndicator, ConstraintAnchor.Left, ConstraintAnchor.Right);
            ANLayoutConstraints.Activate(_activityIndicator.Constrain(ConstraintAnchor.Left, _activityIndicatorCanvas.GetGuidelineId("x100"), ConstraintAnchor.Right));
        }
        else
        {
            // The other style fades the spinner out over 150 ms and removes it at the end of the
            // fade.
            _activityIndicator.FadeTo(0, 150, 0, RemoveSpinner);
        }
        // Teardown runs only after the animation finishes. Until then _activityIndicator stays
        // set, so a new ShowActivityIndicator call is ignored during the exit animation.
        void RemoveSpinner()
        {
            _activityIndicator.Children()?.ForEach(x =>
            {
                if (x is SSHud hud)
                {
                    hud.RemoveFromSuperview();
                }
            });
            _activityIndicator.RemoveFromSuperview();
            // Both views are disposed and their fields reset to null, which marks that no spinner
            // is present for later calls.
            _activityIndicator.Dispose();
            _activityIndicator = null;
            
            _activityIndicatorCanvas.RemoveFromSuperview();
            _activityIndicatorCanvas.Dispose();
            _activityIndicatorCanvas = null;
            
            // The caller's callback runs before OnActivitySpinnerFinished, so the button is
            // already re-enabled when the finished event fires.
            doneHiding?.Invoke();

            OnActivitySpinnerFinished?.Invoke();
        }
    }

    /// <summary>
    /// Entry point for busy state, and it must be called again with false to leave it. Turning it
    /// on disables the button and, if requested, shows a spinner. Turning it off re-enables the
    /// button at once when no spinner is present, or only after the spinner's exit animation when
    /// one is.
    /// </summary>
    public void SetActivityInProgress(bool activityInProgress, bool showIndicator = true, ActivityIndicatorAppearance indicatorAppearance = ActivityIndicatorAppearance.SpinnerCenterLabelHidden, ColorInfo? tintColor = default)
    {
        if (activityInProgress)
        {
            Enabled = false;
            // Disabling sets the alpha to 0.35, so full opacity is restored right after: a busy
            // button ignores taps but does not look dimmed.
            Alpha = 1;
        }

        if (activityInProgress && showIndicator)
        {
            ShowActivityIndicator(indicatorAppearance, tintColor);
        }
        else if (!activityInProgress && _activityIndicator == null)
        {
            // no indicator and animation finished, just enable
            Enabled = true;
        }
        else if (_activityIndicator != null)
        {
            // Enabled is set from the hide callback, so the button stays non-clickable until the
            // spinner has fully gone.
            HideActivityIndicator(() =>
            {
                Enabled = true;
            });
        }
    }
    public object? Attachment { get; set; }
    public int IntrinsicWidth { get; set; }
    public int IntrinsicHeight { get; set; }
    public string ActivityIndicatorHostId { get; set; }
    public Action? OnActivitySpinnerShowing { get; set; }
    public Action? OnActivitySpinnerFinished { get; set; }
}
