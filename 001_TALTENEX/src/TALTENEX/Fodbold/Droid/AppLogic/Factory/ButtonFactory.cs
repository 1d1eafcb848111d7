/*
 * Builds Android buttons and dropdown buttons from ButtonConfiguration objects and attaches them
 * to different container types. CreateButton does the main work. It maps the configuration's color
 * style to background, text and border colors from StyleManager, calls either the icon or the
 * plain FDKButton factory, and wires the click action. The label-based helpers build a
 * configuration and route through it. The AddButton overloads add the button to its container
 * before running LayoutButton, because LayoutButton reads the button's Parent. Colorize and
 * GetButtonColorStyle repeat the style-to-color mapping, either to restyle an existing button or
 * to hand the colors to callers that apply them themselves.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using NumberExtensions = AlreTor.BLL.CurrentPlatform.NumberExtensions;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory;

/// <summary>
/// Holds no fields; each method works only on its arguments and on StyleManager values.
/// </summary>
public static class ButtonFactory
{
    /// <summary>
    /// Returns an FDKButton whose height comes from configuration.Size through
    /// HeightFromSizeCategory. When Info is null, the text stays "Button" with a transparent
    /// background and dark gray text, and no click handler is attached. configuration itself must
    /// be non-null, because Style is read after the guarded block.
    /// </summary>
    public static FDKButton CreateButton(Context context, ButtonConfiguration configuration)
    {
        // These are the fallback values, used when Info is null or when the style matches no case
        // below.
        var text = "Button";
        var backgroundColor = StyleManager.AppColor.Transparent.Color;
        var color = StyleManager.AppColor.DarkGray.Color;
        Action clickAction = null;

        if (configuration is not null && configuration.Info is not null)
        {
            text = configuration.Info.Text;

            switch (configuration.Style)
            {
                case ButtonConfiguration.ColorStyle.Primary:
                    backgroundColor = StyleManager.AppColor.Button.Primary.Color;
                    color = StyleManager.AppColor.Button.Primary.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Success:
                    backgroundColor = StyleManager.AppColor.Button.Success.Color;
                    color = StyleManager.AppColor.Button.Success.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.White:
                    backgroundColor = StyleManager.AppColor.Button.White.Color;
                    color = StyleManager.AppColor.Button.White.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.BlackGhost:
                    backgroundColor = StyleManager.AppColor.Button.BlackGhost.Color;
                    color = StyleManager.AppColor.Button.BlackGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.WhiteGhost:
                    backgroundColor = StyleManager.AppColor.Button.WhiteGhost.Color;
                    color = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.RedGhost:
                    backgroundColor = StyleManager.AppColor.Button.RedGhost.Color;
                    color = StyleManager.AppColor.Button.RedGhost.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.DarkGray:
                    backgroundColor = StyleManager.AppColor.Button.DarkGray.Color;
                    color = StyleManager.AppColor.Button.DarkGray.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Activated:
                    backgroundColor = StyleManager.AppColor.Button.Activated.Color;
                    color = StyleManager.AppColor.Button.Activated.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Yellow:
                    backgroundColor = StyleManager.AppColor.Button.Yellow.Color;
                    color = StyleManager.AppColor.Button.Yellow.TextColor;
                    break;
                case ButtonConfiguration.ColorStyle.Transparent:
                    backgroundColor = StyleManager.AppColor.Transparent.Color;
                    // The Transparent style defaults its text to FootballBlack and lets
                    // Info.TintColor override it after conversion with NativeColor. No other style
                    // reads TintColor.
                    color = StyleManager.AppColor.FootballBlack.Color;

                    if (configuration.Info.TintColor is not null)
                    {
                        color = configuration.Info.TintColor.NativeColor();
                    }
                    break;
            }


            // The action is kept aside so the handler can be attached once the button exists.
            clickAction = configuration.Info.Action;
        }
        // Only the outlined styles get a border: BlackGhost, WhiteGhost, RedGhost, Activated and
        // Yellow, each with width Px(1) and its own BorderColor. Every other style keeps width 0
        // and a transparent border.
        var borderWidth = 0;
        var borderColor = StyleManager.AppColor.Transparent.Color;

        if (configuration.Style == ButtonConfiguration.ColorStyle.BlackGhost)
        {
            borderColor = StyleManager.AppColor.Button.BlackGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (configuration.Style == ButtonConfiguration.ColorStyle.WhiteGhost)
        {
            borderColor = StyleManager.AppColor.Button.WhiteGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (configuration.Style == ButtonConfiguration.ColorStyle.RedGhost)
        {
            borderColor = StyleManager.AppColor.Button.RedGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (configuration.Style == ButtonConfiguration.ColorStyle.Activated)
        {
            borderColor = StyleManager.AppColor.Button.Activated.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (configuration.Style == ButtonConfiguration.ColorStyle.Yellow)
        {
            borderColor = StyleManager.AppColor.Button.Yellow.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }

        FDKButton result = null;

        // A non-empty IconResource selects the icon variant, which tints the icon with the same
        // color as the text. Otherwise the plain variant receives the same text, colors and
        // border.
        if (configuration.Info is not null && configuration.Info.IconResource.HasCharacters())
        {
            result = FDKButton.CreateColored(context, FDKButton.HeightFromSizeCategory(configuration.Size), text, backgroundColor, color, borderColor, borderWidth, configuration.Info.IconResource, color, configuration.Info.IconAlignment, configuration.Info.IconSize);

        }
        else
        {
            result = FDKButton.Create(context, FDKButton.HeightFromSizeCategory(configuration.Size), text, backgroundColor, color, borderColor, borderWidth);
        }

        if (clickAction is not null)
        {
            // Adapts the parameterless Action to the Click event; the sender and event args are
            // ignored.
            result.Click += (s, e) => clickAction();
        }

        return result;
    }

    /// <summary>
    /// Builds a Normal-size button from a label. clickAction may be null because the wrapper calls
    /// it with ?.Invoke, and the lambda's own parameter is discarded.
    /// </summary>
    public static FDKButton CreateButton(Context context, string buttonLabel, ButtonConfiguration.ColorStyle style, Action clickAction)
    {
        var configuration = new ButtonConfiguration()
             .SetText(buttonLabel)
             .SetSize(SizeCategory.Normal)
             .SetStyle(style)
             .SetButtonAction(ip => clickAction?.Invoke());

        return CreateButton(context, configuration);
    }

    /// <summary>
    /// Works like the Normal helper but with Large size. style defaults to Primary and the action
    /// to null, so CreateLargeButton(context, "OK") gives a Primary button that does nothing when
    /// clicked.
    /// </summary>
    public static FDKButton CreateLargeButton(Context context, string buttonLabel, ButtonConfiguration.ColorStyle style = ButtonConfiguration.ColorStyle.Primary, Action clickAction = null)
    {
        var configuration = new ButtonConfiguration()
             .SetText(buttonLabel)
             .SetSize(SizeCategory.Large)
             .SetStyle(style)
             .SetButtonAction(ip => clickAction?.Invoke());

        return CreateButton(context, configuration);
    }

    /// <summary>
    /// Small-size counterpart with the same null-tolerant action wrapper.
    /// </summary>
    public static FDKButton CreateSmallButton(Context context, string buttonLabel, ButtonConfiguration.ColorStyle style, Action clickAction)
    {
        var configuration = new ButtonConfiguration()
             .SetText(buttonLabel)
             .SetSize(SizeCategory.Small)
             .SetStyle(style)
             .SetButtonAction(ip => clickAction?.Invoke());

        return CreateButton(context, configuration);
    }

    /// <summary>
    /// Every AddButton overload must add the button before calling LayoutButton, because
    /// LayoutButton reads button.Parent, which is set only once the button is in the container.
    /// </summary>
    public static FDKButton AddButton(ScrollViewExtended to, ButtonConfiguration configuration)
    {
        var button = CreateButton(to.Context, configuration);
        to.AddStackedSubview(button);

        LayoutButton(button, configuration);

        return button;
    }

    public static FDKButton AddButton(LinearLayout to, ButtonConfiguration configuration)
    {
        var button = CreateButton(to.Context, configuration);
        to.AddView(button);

        LayoutButton(button, configuration);

        return button;
    }

    public static FDKButton AddButton(RelativeLayout to, ButtonConfiguration configuration)
    {
        var button = CreateButton(to.Context, configuration);
        to.AddView(button);

        LayoutButton(button, configuration);

        return button;
    }

    /// <summary>
    /// The constraint layout uses AddViewWithId instead of AddView.
    /// </summary>
    public static FDKButton AddButton(SSConstraintLayout to, ButtonConfiguration configuration)
    {
        var button = CreateButton(to.Context, configuration);
        to.AddViewWithId(button);

        LayoutButton(button, configuration);

        return button;
    }

    /// <summary>
    /// Does nothing when WidthMeasuring is ContentSize or Unspecified. Any other value calls
    /// SizeLayout on the button's parent, cast to ViewGroup, with LP.MatchParent width and the
    /// button's ActualHeight, so button.Parent must already be set.
    /// </summary>
    private static void LayoutButton(FDKButton button, ButtonConfiguration configuration)
    {
        var parent = button.Parent;

        switch (configuration.WidthMeasuring)
        {
            case SizeMeasuring.ContentSize:
            case SizeMeasuring.Unspecified:
                break;
            default:
                (parent as ViewGroup).SizeLayout(LP.MatchParent, button.ActualHeight);
                break;
        }
    }


    /// <summary>
    /// Restyles an existing button in place without touching its text, size or click handlers. Only
    /// eight styles are mapped here. Yellow and Transparent get the transparent background and dark
    /// gray text defaults, Transparent ignores any tint color, and Yellow gets no border.
    /// </summary>
    public static void Colorize(FDKButton button, ButtonConfiguration.ColorStyle style)
    {
        var backgroundColor = StyleManager.AppColor.Transparent.Color;
        var color = StyleManager.AppColor.DarkGray.Color;

        switch (style)
        {
            case ButtonConfiguration.ColorStyle.Primary:
                backgroundColor = StyleManager.AppColor.Button.Primary.Color;
                color = StyleManager.AppColor.Button.Primary.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.Success:
                backgroundColor = StyleManager.AppColor.Button.Success.Color;
                color = StyleManager.AppColor.Button.Success.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.White:
                backgroundColor = StyleManager.AppColor.Button.White.Color;
                color = StyleManager.AppColor.Button.White.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.BlackGhost:
                backgroundColor = StyleManager.AppColor.Button.BlackGhost.Color;
                color = StyleManager.AppColor.Button.BlackGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.WhiteGhost:
                backgroundColor = StyleManager.AppColor.Button.WhiteGhost.Color;
                color = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.RedGhost:
                backgroundColor = StyleManager.AppColor.Button.RedGhost.Color;
                color = StyleManager.AppColor.Button.RedGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.DarkGray:
                backgroundColor = StyleManager.AppColor.Button.DarkGray.Color;
                color = StyleManager.AppColor.Button.DarkGray.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.Activated:
                backgroundColor = StyleManager.AppColor.Button.Activated.Color;
                color = StyleManager.AppColor.Button.Activated.TextColor;
                break;
        }

        var borderWidth = 0;
        var borderColor = StyleManager.AppColor.Transparent.Color;

        if (style == ButtonConfiguration.ColorStyle.BlackGhost)
        {
            borderColor = StyleManager.AppColor.Button.BlackGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.WhiteGhost)
        {
            borderColor = StyleManager.AppColor.Button.WhiteGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.RedGhost)
        {
            borderColor = StyleManager.AppColor.Button.RedGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.Activated)
        {
            borderColor = StyleManager.AppColor.Button.Activated.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }

        // The corner radius is half of ActualHeight, which gives fully rounded ends: a height of
        // 48 gives a radius of 24. The bordered overload passes Px(1) as the stroke width, the
        // same value borderWidth holds for every bordered style here.
        button.Background = borderWidth > 0 ?
            ShapeFactory.RoundedRect.CreateDrawable(backgroundColor, borderColor, NumberExtensions.Px(1), button.ActualHeight / 2) :
            ShapeFactory.RoundedRect.CreateDrawable(backgroundColor, button.ActualHeight / 2);

        // Only the Label's text color is updated.
        button.Label.SetTextColor(color);
    }

    /// <summary>
    /// Returns the same mapping as Colorize as a tuple of background, text color, border color and
    /// border width, for callers that apply the colors themselves. Primary yields width 0 and a
    /// transparent border, while BlackGhost yields Px(1) and its BorderColor. Yellow and
    /// Transparent map to the defaults, as in Colorize. configuration must be non-null.
    /// </summary>
    public static (Color, Color, Color, int) GetButtonColorStyle(ButtonConfiguration configuration)
    {
        var backgroundColor = StyleManager.AppColor.Transparent.Color;
        var color = StyleManager.AppColor.DarkGray.Color;
        var style = configuration.Style;

        switch (style)
        {
            case ButtonConfiguration.ColorStyle.Primary:
                backgroundColor = StyleManager.AppColor.Button.Primary.Color;
                color = StyleManager.AppColor.Button.Primary.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.Success:
                backgroundColor = StyleManager.AppColor.Button.Success.Color;
                color = StyleManager.AppColor.Button.Success.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.White:
                backgroundColor = StyleManager.AppColor.Button.White.Color;
                color = StyleManager.AppColor.Button.White.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.BlackGhost:
                backgroundColor = StyleManager.AppColor.Button.BlackGhost.Color;
                color = StyleManager.AppColor.Button.BlackGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.WhiteGhost:
                backgroundColor = StyleManager.AppColor.Button.WhiteGhost.Color;
                color = StyleManager.AppColor.Button.WhiteGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.RedGhost:
                backgroundColor = StyleManager.AppColor.Button.RedGhost.Color;
                color = StyleManager.AppColor.Button.RedGhost.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.DarkGray:
                backgroundColor = StyleManager.AppColor.Button.DarkGray.Color;
                color = StyleManager.AppColor.Button.DarkGray.TextColor;
                break;
            case ButtonConfiguration.ColorStyle.Activated:
                backgroundColor = StyleManager.AppColor.Button.Activated.Color;
                color = StyleManager.AppColor.Button.Activated.TextColor;
                break;
        }

        var borderWidth = 0;
        var borderColor = StyleManager.AppColor.Transparent.Color;

        if (style == ButtonConfiguration.ColorStyle.BlackGhost)
        {
            borderColor = StyleManager.AppColor.Button.BlackGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.WhiteGhost)
        {
            borderColor = StyleManager.AppColor.Button.WhiteGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.RedGhost)
        {
            borderColor = StyleManager.AppColor.Button.RedGhost.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }
        else if (style == ButtonConfiguration.ColorStyle.Activated)
        {
            borderColor = StyleManager.AppColor.Button.Activated.BorderColor;
            borderWidth = NumberExtensions.Px(1);
        }

        return (backgroundColor, color, borderColor, borderWidth);
    }

    /// <summary>
    /// Constructs the dropdown without building it. Callers add it to a parent, set its layout and
    /// then call Build, as the Add helpers below do.
    /// </summary>
    public static DropdownButton CreateDropdownButton(Context context, ButtonConfiguration configuration)
    {
        return new DropdownButton(context, configuration);
    }

    /// <summary>
    /// Adds the dropdown to the scroll view's stack at full width and
    /// DropdownButton.PreferredHeight, then calls Build. A two-argument call binds here rather than
    /// to the weighted ScrollViewExtended overload below, because C# prefers the candidate that
    /// needs no default arguments.
    /// </summary>
    public static DropdownButton AddDropdownButton(ScrollViewExtended to, ButtonConfiguration configuration)
    {
        var button = CreateDropdownButton(to.Context, configuration);

        to.AddStackedSubview(button);
        button.SizeLayout(LP.MatchParent, DropdownButton.PreferredHeight);
        button.Build();

        return button;
    }

    /// <summary>
    /// The layout depends on the container's orientation. Horizontal sets width 0 with the given
    /// weight, so the width comes from the weight share. Vertical uses full width with
    /// configuration.SideMargin on both sides, and applies the weight only when it is above -1. The
    /// default of -1 selects the unweighted call, while a weight of 1 selects the weighted one.
    /// </summary>
    public static DropdownButton AddDropdownButton(LinearLayout to, ButtonConfiguration configuration, float weight = -1)
    {
        var button = CreateDropdownButton(to.Context, configuration);
        to.AddView(button);

        switch (to.Orientation)
        {
            case Orientation.Horizontal:
                button.SetLinearLayoutParameters(0, DropdownButton.PreferredHeight, weight);
                break;
            case Orientation.Vertical:
                var margins = new Margins(configuration.SideMargin, 0, configuration.SideMargin, 0);
                if (weight > -1)
                {
                    button.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, weight, margins);
                }
                else
                {
                    button.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, margins);
                }
                break;
        }



        button.Build();

        return button;
    }

    /// <summary>
    /// This overload is chosen only when a weight is passed explicitly. It forwards to the
    /// container's StackView through the LinearLayout overload, so the orientation rules there
    /// apply.
    /// </summary>
    public static DropdownButton AddDropdownButton(ScrollViewExtended to, ButtonConfiguration configuration, float weight = -1)
    {
        return AddDropdownButton(to.StackView, configuration, weight);
    }

    /// <summary>
    /// Adds a horizontal row to the container at full width and DropdownButton.PreferredHeight,
    /// holding a start and an end dropdown built from RangeStart and RangeEnd. A WeightSum of 1
    /// with weight 0.5 on each button splits the row into equal halves.
    /// </summary>
    public static LinearLayout AddDropdownRangeButtons(LinearLayout to, DropdownRangeButtonsConfiguration configuration)
    {
        var parent = to as ViewGroup;

        var view = new LinearLayout(to.Context);
        view.WeightSum = 1;
        parent.AddView(view);
        view.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight);
        view.SetOrientation(Orientation.Horizontal);
        view.SetGravity(GravityFlags.Center);

        // Each range dropdown gets a fresh DropdownButtonConfiguration that copies only Identifier
        // and Info from its range entry, sets the side margin to 0 and is marked as rendered in a
        // form.
        var startButton = CreateDropdownButton(to.Context, new DropdownButtonConfiguration()
        {
            Identifier = configuration.RangeStart.Identifier,
            Info = configuration.RangeStart.Info,
            SideMargin = 0,
            RightMargin = StyleManager.Dimension.TileInnerSpacing,
            IsUIControlRenderedInForm = true
        });
        view.Add(startButton);
        startButton.Build();
        // Each button gets half of TileInnerSpacing on its inner side, so the two margins together
        // make up the gap between them. With a spacing of 8, each side gets 4.
        startButton.SetLinearLayoutParameters(0, LP.MatchParent, 0.5f, new Margins(0, 0, StyleManager.Dimension.TileInnerSpacing / 2, 0));

        var endButton = CreateDropdownButton(to.Context, new DropdownButtonConfiguration()
        {
            Identifier = configuration.RangeEnd.Identifier,
            Info = configuration.RangeEnd.Info,
            SideMargin = 0,
            RightMargin = StyleManager.Dimension.TileInnerSpacing,
            IsUIControlRenderedInForm = true
        });
        view.Add(endButton);
        endButton.Build();
        endButton.SetLinearLayoutParameters(0, LP.MatchParent, 0.5f, new Margins(StyleManager.Dimension.TileInnerSpacing / 2, 0, 0, 0));

        // Returns the row container rather than the two dropdowns.
        return view;
    }
}
