/*
 * Renders an info box tile: an optional title, a body given as HTML, styled plain text or
 * attributed text items, an optional left icon, an optional row or column of action buttons, and
 * an optional right chevron. The constructor installs two callbacks on the configuration so other
 * code can push new text into the box later. InitTile creates the InfoBoxView and, if needed, the
 * button container. UpdateTile then restyles and refills them, which relies on InitTile having
 * created InfoBox first. The action buttons are removed and recreated on every update.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Text;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

public class InfoBoxTileView : ListItemTileView
{
    private LinearLayout _actionButtonsStackView;

    public InfoBoxView InfoBox { get; private set; }

    public InfoBoxTileView(Context context, InfoBoxTileConfiguration configuration) : base(context, configuration)
    {
        // The callback receives a tuple: Item1 is the text and Item2 says whether it is HTML. Text
        // that fails NotNullAndAny is ignored, so the current text stays.
        configuration.UpdateInfoText = x =>
        {
            if (x.Item1.NotNullAndAny())
            {
                if (x.Item2)
                {
                    InfoBox.Label.HtmlText = x.Item1;
                }
                else
                {
                    UpdatePlainInfoText(x.Item1, configuration);
                }
            }
        };

        // Attributed items are rendered directly; the null-conditional call skips rendering while
        // Label is null.
        configuration.UpdateAttributedTextItems = x =>
        {
            InfoBox.Label?.RenderAttributedText(x);
        };
    }

    protected override void InitTile()
    {
        base.InitTile();

        var config = (InfoBoxTileConfiguration)Configuration;

        SetRoundedBackground(Configuration.TileBackgroundColor.NativeColor(), StyleManager.CornerRadius.ListCell);

        StackView.SetSpacing(0);

        InfoBox = new InfoBoxView(Context);
        StackView.Add(InfoBox);

        // With a left image, the icon, tint, alignment and size come from the configuration.
        // Without one, the icon and tint are cleared and the size is set to 0.
        if (config.LeftSideImage is not null)
        {
            InfoBox.IconImageReference = config.LeftSideImage;
            InfoBox.IconImageTintColor = config.LeftSideImage.TintColor;

            InfoBox.IconImageVerticalAlignment = config.IconImageVerticalAlignment;

            InfoBox.IconSize = config.LeftSideImageSize;

            InfoBox.IconImageVerticalAlignment = config.IconImageVerticalAlignment;
        }
        else
        {
            InfoBox.IconImageReference = null;
            InfoBox.IconImageTintColor = null;
            InfoBox.IconImageVerticalAlignment = config.IconImageVerticalAlignment;
            InfoBox.IconSize = 0;
        }

        // Build runs after the icon properties are set, and the label alignment is applied after
        // Build.
        InfoBox.Build();

        if (config.LabelDefaultTextAlignment.HasValue)
        {
            InfoBox.Label.Gravity = config.LabelDefaultTextAlignment.Value.ToEnum<GravityFlags>();
        }

        InitActionButtons(config.ActionButtonConfigurations);
        
        // BoxInsets values are truncated to int margins around the box; without insets the box
        // fills the width with no margins.
        if (config.BoxInsets is not null)
        {
            InfoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins((int)config.BoxInsets.Left, (int)config.BoxInsets.Top, (int)config.BoxInsets.Right, (int)config.BoxInsets.Bottom));
        }
        else
        {
            InfoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
        }
        
        // Only the top of StackView is pinned here; its right edge is constrained in UpdateTile
        // depending on the chevron.
        ANLayoutConstraints.Activate(StackView.ConstrainTop());
    }

    public void UpdateTile(string title, InfoBoxTileConfiguration config, object data, bool showChevron = false)
    {
        base.UpdateTile(title, data);

        // ExtraTopMargin is applied only when positive; zero or less leaves TopMargin as it was.
        if (config.ExtraTopMargin > 0)
        {
            InfoBox.TopMargin = config.ExtraTopMargin.Px();
        }

        InfoBox.LabelLeftMargin = config.LabelLeftMargin.Px();

        if (config.LeftSideImage is not null)
        {
            InfoBox.IconImageReference = config.LeftSideImage;
            InfoBox.IconImageTintColor = config.LeftSideImage.TintColor;

            InfoBox.IconImageVerticalAlignment = config.IconImageVerticalAlignment;

            InfoBox.IconSize = config.LeftSideImageSize;
        }
        else
        {
            InfoBox.IconImageReference = null;
            InfoBox.IconImageTintColor = null;
            InfoBox.IconImageVerticalAlignment = Alignment.Top;
            InfoBox.IconSize = 0;
        }

        // RenderIcon redraws the icon with the values just assigned.
        InfoBox.RenderIcon();

        SetRoundedBackground(config.TileBackgroundColor.NativeColor(), StyleManager.CornerRadius.ListCell);

        if (config.LabelDefaultTextSize.HasValue)
        {
            InfoBox.Label.SetFont(StyleManager.AppFont.Regular(), config.LabelDefaultTextSize.Value);
        }

        // The title label is cleared on each update and is refilled only when the title has
        // visible characters, so a blank title leaves it empty.
        Label.ResetAll();

        if (title.HasVisibleCharacters())
        {
            Label.AddAttributedText(title, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size,
                StyleManager.AppColor.FootballBlack.Color);

            Label.RenderAttributedText();
        }

        // An AttributedTextItem array is rendered as is. Any other data goes through the IsHtml
        // check first, then IsMessageCoverView, then the plain-text update. The HTML and
        // plain-text branches cast data to string, so other types throw InvalidCastException
        // there.
        switch (data)
        {
            case AttributedTextItem[] attributedTextItems:
                InfoBox.Label.RenderAttributedText(attributedTextItems);
                break;
            default:
                if (config.IsHtml)
                {
                    InfoBox.Label.HtmlText = (string)data;
                }
                else if (config.IsMessageCoverView)
                {
                    ShowMessageCoverView(title);
                }
                else
                {
                    InfoBox.UpdateText((string)data, config);
                }
                break;
        }
        

        // The configured alignment is set again after the text, so it applies to the newly
        // rendered content.
        if (config.LabelDefaultTextAlignment.HasValue)
        {
            InfoBox.Label.Gravity = config.LabelDefaultTextAlignment.Value.ToEnum<GravityFlags>();
        }

        UpdateActionButtons(config.ActionButtonConfigurations);

        // Chevron
        if (showChevron)
        {
            InfoBox.Label.SetTextIsSelectable(false);
            UpdateRightSideChevron(showChevron);

            ANLayoutConstraints.Activate(StackView.ConstrainRightToLeft(ChevronImageView, Configuration.RightAccessoryRightMargin.Px()));
        }
        else
        {
            InfoBox.Label.SetTextIsSelectable(true);
            ANLayoutConstraints.Activate(StackView.ConstrainRight());
        }
    }

    /// <summary>
    /// The container is created only when buttons are configured. Its orientation is mapped from
    /// the configuration, with 20-pixel spacing and horizontal centring. UpdateActionButtons also
    /// calls this lazily when buttons first appear.
    /// </summary>
    private void InitActionButtons(ButtonConfiguration[] actionButtons)
    {
        if (actionButtons is not null)
        {
            var orientation = (Configuration as InfoBoxTileConfiguration)!.ActionButtonsOrientation.ToEnum<Android.Widget.Orientation>();
            _actionButtonsStackView = new LinearLayout(Context);
            _actionButtonsStackView.Orientation = orientation;
            _actionButtonsStackView.SetSpacing(20.Px());
            _actionButtonsStackView.SetGravity(GravityFlags.CenterHorizontal);
            StackView.AddView(_actionButtonsStackView);
        }
    }

    private void UpdateActionButtons(ButtonConfiguration[] actionButtons)
    {
        // Old buttons are removed first, so each update rebuilds the set from the current
        // configuration.
        _actionButtonsStackView?.RemoveAllStackedSubviews();

        // When the configuration has no buttons, an existing container is hidden and given zero
        // height so it takes no space.
        if (_actionButtonsStackView is not null && actionButtons is null)
        {
            _actionButtonsStackView.Visibility = ViewStates.Gone;
            _actionButtonsStackView.SetLinearLayoutParameters(LP.MatchParent, 0);
        }

        if (actionButtons.NotNullAndAny())
        {
            if (_actionButtonsStackView is null)
            {
                InitActionButtons(actionButtons);
            }

            // Each button is the screen width divided by the button count, minus 40, clamped
            // between 0 and 65% of the screen width, then rounded. On a 1080-pixel-wide screen, 2
            // buttons give 540 - 40 = 500, while 1 button gives 1040, which is capped to 702.
            var buttonWidth = (Screen.Width / (float)actionButtons.Length - 40).Clamp(0, Screen.Width.Percent(65)).RoundedInt();
            var buttonHeight = 0;

            switch ((Configuration as InfoBoxTileConfiguration)!.ActionButtonsOrientation)
            {
                case Orientation.Horizontal:
                {
                    buttonWidth = (Screen.Width / (float)actionButtons.Length - 40).Clamp(0, Screen.Width.Percent(65)).RoundedInt();

                    for (var i = 0; i < actionButtons.Length; i++)
                    {
                        var buttonConfiguration = actionButtons[i];
                        var fdkButton = ButtonFactory.CreateButton(Context, buttonConfiguration);
                        _actionButtonsStackView.AddView(fdkButton);

                        // The height comes from each new button's ActualHeight. After the loop it
                        // holds the last button's height, which becomes the horizontal container's
                        // fixed height.
                        buttonHeight = fdkButton.ActualHeight;

                        fdkButton.SetLinearLayoutParameters(buttonWidth, buttonHeight);
                    }

                    _actionButtonsStackView.Visibility = ViewStates.Visible;

                    _actionButtonsStackView.SetLinearLayoutParameters(LP.MatchParent, buttonHeight,
                        new Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, StyleManager.Dimension.TileInnerSpacing));

                    break;
                }
                // A vertical stack gives every button the same width and lets the container wrap
                // its content. The bottom margin is TileOuterPadding instead of TileInnerSpacing.
                case Orientation.Vertical:
                    for (var i = 0; i < actionButtons.Length; i++)
                    {
                        var buttonConfiguration = actionButtons[i];
                        var fdkButton = ButtonFactory.CreateButton(Context, buttonConfiguration);
                        _actionButtonsStackView.AddView(fdkButton);

                        buttonHeight = fdkButton.ActualHeight;

                        fdkButton.SetLinearLayoutParameters(buttonWidth, buttonHeight);
                    }

                    _actionButtonsStackView.Visibility = ViewStates.Visible;

                    _actionButtonsStackView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                        new Margins(StyleManager.Dimension.TileInnerSpacing, 0, StyleManager.Dimension.TileInnerSpacing, StyleManager.Dimension.TileOuterPadding));
                    break;
            }
        }
    }

    /// <summary>
    /// Plain text is rendered as a single run using the DetailFontWeight font and DetailFontSize.
    /// The colour is FootballBlack when DimmedText is set, otherwise DetailTextColor.
    /// </summary>
    private void UpdatePlainInfoText(string text, InfoBoxTileConfiguration config)
    {
        InfoBox.Label.ResetAll();

        InfoBox.Label.AddAttributedText(text, AppResources.GetFont(config.DetailFontWeight),
            config.DetailFontSize,
            config.DimmedText ? StyleManager.AppColor.FootballBlack.Color : config.DetailTextColor.NativeColor());
        InfoBox.Label.RenderAttributedText();
    }
}
