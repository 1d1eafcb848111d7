/*
 * Builds and refreshes one Android list tile for a match in a match program. InitTile creates the
 * subviews: the team matchup, a time label, a vertical details stack, a horizontal icon stack and,
 * for team card search items only, a status capsule. It wires them together with layout
 * constraints, then runs InitDateView and InitDetails. UpdateCell later fills the tile from a
 * UnifiedMatch by calling UpdateMatchup, UpdateTime, UpdateDetails and UpdateIcons in that order,
 * and the last two re-activate width constraints to fit what is shown. When Configuration is a
 * MatchProgramTileConfiguration, its team type and search-item flags pick which text, icons and
 * background each match gets.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL.Media;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Text;
using AlreTor.BLL.Drawing;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchProgram;

/// <summary>
/// Tile view for a match row, with subviews created once in InitTile and reused on every
/// UpdateCell.
/// </summary>
public class MatchProgramTileView : ListItemTileView
{
    // Details
    protected LinearLayout DetailsViewStack;
    TeamMatchupView _teamMatchupView;
    FDKLabel _timeLabel;
    /// <summary>
    /// Copied from the configuration in InitTile and stays at its default value when Configuration
    /// is not a MatchProgramTileConfiguration.
    /// </summary>
    TeamTypes _teamType;
    /// <summary>
    /// Holds the icon, the colour label and, when present, the status capsule, to the right of the
    /// details stack.
    /// </summary>
    LinearLayout _iconsStackView;
    ColorLabel _colorLabel;
    ImageView _icon;
    /// <summary>
    /// Only created for team card search items, so it is null on every other tile and is used
    /// through null-conditional calls.
    /// </summary>
    StatusCapsuleView _statusCapsuleView;
    protected Typeface DetailLightFont = StyleManager.AppFont.Light();
    protected Typeface DetailRegularFont = StyleManager.AppFont.Regular();
    protected Typeface DetailMediumFont = StyleManager.AppFont.Medium();
    protected Typeface DetailSemiBoldFont = StyleManager.AppFont.SemiBold();
    /// <summary>
    /// Width given to the time label whenever it shows text; UpdateTime collapses it to 0 when the
    /// text is blank.
    /// </summary>
    readonly int _timeLabelWidth = 45.Px();
    /// <summary>
    /// Set from the match on each UpdateCell, so it always matches the data last bound to the tile.
    /// </summary>
    public int MatchId { get; private set; }

    public MatchProgramTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
    {
        // Detail rows use the small body text size rather than any size inherited from the base
        // tile.
        DetailFontSize = StyleManager.AppFont.BodySmall.Size;
    }

    /// <summary>
    /// Does nothing, so the content background comes only from the rounded background set in
    /// UpdateCell.
    /// </summary>
    protected override void OnSetContentViewBackground() { }

    protected override void InitTile()
    {
        // Set here so that the InitDateView call near the end of this method renders the left-side
        // date view.
        Configuration.RenderLeftSideDateView = true;

        SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        CellSpacing = StyleManager.Dimension.TileInnerSpacing;
        CellViewCornerRadius = StyleManager.Dimension.TileInnerSpacing;

        // Stays false unless the configuration is a MatchProgramTileConfiguration that marks the
        // tile as a team card search item.
        bool teamCardSearchItem = false;
        SetClipChildren(false);

        if (Configuration != null)
        {
            UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
        }
        // Matches only the match-program configuration type; for other configurations _teamType
        // and teamCardSearchItem keep their defaults.
        if (Configuration is MatchProgramTileConfiguration { } tileConfiguration)
        {
            _teamType = tileConfiguration.TeamType;
            teamCardSearchItem = tileConfiguration.IsTeamCardSearchItem;
        }
        // MARK: Team matchup
        _teamMatchupView = new TeamMatchupView(Context);
        // Both branches use the small matchup logo size; only the NTeam tiles get circular logos
        // with an outer stroke.
        if (_teamType == TeamTypes.NTeam)
        {
            _teamMatchupView.TeamLogoRenderOuterStroke = true;
            _teamMatchupView.TeamLogoCircularImage = true;
            _teamMatchupView.TeamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeSmall;
        }
        else
        {
            _teamMatchupView.TeamLogoRenderOuterStroke = false;
            _teamMatchupView.TeamLogoCircularImage = false;
            _teamMatchupView.TeamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeSmall;
        }
        ContentView.AddViewWithId(_teamMatchupView);
        // Build is called after the view is added to ContentView, so the matchup's children are
        // created inside the attached view.
        _teamMatchupView.Build();

        // Time

        _timeLabel = new FDKLabel(Context, MontserratFontWeight.SemiBold, StyleManager.AppFont.ListItemSubtitle.Size, true)
        {
            Gravity = GravityFlags.Right
        };
        // The time label is right-aligned with a fixed width, so times line up at the tile's right
        // edge across rows.
        _timeLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        ContentView.AddViewWithId(_timeLabel);

        // Details
        DetailsViewStack = new LinearLayout(Context)
        {
            Orientation = Orientation.Vertical
        };
        DetailsViewStack.SetSpacing(StyleManager.Dimension.TileInnerSpacing);
        ContentView.AddViewWithId(DetailsViewStack);

        _iconsStackView = new LinearLayout(Context)
        {
            Orientation = Orientation.Horizontal
        };
        _iconsStackView.SetSpacing(StyleManager.Dimension.TileInnerSpacing);
        _iconsStackView.SetGravity(GravityFlags.Center);
        // The icon stack starts with a width constraint of 0 below; UpdateIcons widens it only
        // when something inside is visible.
        ContentView.AddViewWithId(_iconsStackView);

        _icon = new ImageView(Context);
        _iconsStackView.AddSubview(_icon);
        // The icon starts at zero size and hidden, and UpdateIcon gives it a real size when an
        // image is set.
        _icon.SetLinearLayoutParameters(0, 0);
        _icon.Hidden(true);

        _colorLabel = new ColorLabel(Context);
        _iconsStackView.AddSubview(_colorLabel);
        _colorLabel.Hidden(true);

        // Empty frame placed below the details stack with a height of one compact margin, giving
        // the tile its bottom spacing.
        var contentViewContainer = new FrameLayout(Context);
        ContentView.AddViewWithId(contentViewContainer);

        // MARK: Constraints
        ANLayoutConstraints.Activate(
                _teamMatchupView.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                _teamMatchupView.ConstrainLeft(StyleManager.Dimension.TileCompactMargin),
                _teamMatchupView.ConstrainRightToLeft(_timeLabel),
                _teamMatchupView.ConstrainWrapHeight(),

                _timeLabel.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                _timeLabel.ConstrainRight(StyleManager.Dimension.TileCompactMargin),
                _timeLabel.ConstrainWidth(_timeLabelWidth),
                _timeLabel.ConstrainWrapHeight(),

                DetailsViewStack.ConstrainTopToBottom(_teamMatchupView, StyleManager.Dimension.TileCompactMargin),
                DetailsViewStack.ConstrainLeft(StyleManager.Dimension.TileCompactMargin),
                DetailsViewStack.ConstrainRightToLeft(_iconsStackView),
                DetailsViewStack.ConstrainWrapHeight(),

                // Now constrain the icon view instead so that icons will center even if
                // the tile is taller than the full vertical span of the two info circles.
                _iconsStackView.ConstrainTopToBottom(_teamMatchupView, StyleManager.Dimension.TileCompactMargin + 1.Px()),
                _iconsStackView.ConstrainRight(StyleManager.Dimension.TileCompactMargin),
                _iconsStackView.ConstrainWidth(0),
                _iconsStackView.ConstrainWrapHeight(),

                contentViewContainer.ConstrainTopToBottom(DetailsViewStack),
                contentViewContainer.ConstrainSize(LP.MatchParent, StyleManager.Dimension.TileCompactMargin)
        );

        // A status capsule of 18 px is added to the icon stack but starts gone, and is shown only
        // by UpdateTeamCardStatusView.
        if (teamCardSearchItem)
        {
            _statusCapsuleView = new StatusCapsuleView(Context, 18.Px());
            _statusCapsuleView.AddTo(_iconsStackView);
            _statusCapsuleView.Gone();
            _statusCapsuleView.SetLinearLayoutParameters(18.Px(), 18.Px());
        }

        // MARK: Date view
        InitDateView();

        // Runs last because it fills DetailsViewStack, which is created above.
        InitDetails();
    }

    protected virtual void InitDetails()
    {
        // One two-column row with weights 1 and 0, so the right column takes no space until
        // UpdateDetails gives it weight for a distance.
        DetailsViewStack.Add(new TwoColumnTextContainerView(Context, 1f, 0f));
        // Every child of the details stack is made full width with wrapped height.
        DetailsViewStack.Children().ForEach(x => x.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent));
    }

    // MARK: Public
    public virtual void UpdateCell(UnifiedMatch match)
    {
        MatchId = match.MatchId;

        // A null day name or number becomes an empty string, so the date view is cleared rather
        // than left with the previous match's values.
        UpdateDateView(match.DisplayDayName ?? "", match.DisplayDayNumber ?? "", Configuration?.DateViewTextColor.NativeColor());

        // Matchup
        UpdateMatchup(match);
            
        // Time
        UpdateTime(match);
            
        // Result details
        UpdateDetails(match);

        UpdateIcons(match);

        // start with with white background but if live status is green what set green
        var backgroundColor = StyleManager.AppColor.White.Color;

        // The card turns green only on live search tiles, when the match is flagged as a live
        // score person match and its live status is known.
        if (Configuration is MatchProgramTileConfiguration { IsLiveSearchItem: true } && match.IsLiveScorePerson && match.LiveScoreStatus != LiveScoreStatus.Undefined)
        {
            backgroundColor = StyleManager.AppColor.AvocadoGreen.Color;
        }

        ContentView.SetRoundedBackground(backgroundColor, StyleManager.CornerRadius.CardView);
        // The rounded background is re-applied on every update so that the colour chosen for this
        // match replaces the previous one.
        ContentView.ApplyDefaultConstraintSetIfNeeded();
    }

    protected virtual void UpdateMatchup (UnifiedMatch match)
    {
        // MARK: Team matchup
        _teamMatchupView.UpdateTeams(match);
    }

    /// <summary>
    /// The overlay label is created lazily on the first non-empty call and reused afterwards; an
    /// empty or null array resets and hides it.
    /// </summary>
    public override void UpdateSupplementaryText(AttributedTextItem[] attributedTexts)
    {
        try
        {
            if (attributedTexts.NotNullAndAny())
            {
                if (SupplementaryTextField == null)
                {
                    // Create a label that will overlay the tile and align it to border of
                    // white area where the actual team info and result is show.
                    SupplementaryTextField = LabelFactory.Create(Context);
                    // The label is placed 5 below the details stack and spans the full width, with
                    // 10 px padding on the sides and bottom.
                    ContentView.Add(SupplementaryTextField);
                    var padding = 10.Px();
                    SupplementaryTextField.SetPadding(padding, 0, padding, padding);

                    ANLayoutConstraints.Activate(
                        SupplementaryTextField.ConstrainTopToBottom(DetailsViewStack, 5),
                        SupplementaryTextField.ConstrainFillWidth(),
                        SupplementaryTextField.ConstrainHeightGreaterThanOrEqualTo(0)
                    );
                }
                SupplementaryTextField.RenderAttributedText(attributedTexts);
                SupplementaryTextField.Show();
            }
            else
            {
                SupplementaryTextField?.ResetAll();
                SupplementaryTextField?.Hide();
            }
        }
        catch (Exception ex)
        {
            // Any exception is logged with its message only and not rethrown, so a failing update
            // leaves the tile as it was.
            SSLogger.Log("Exception in MatchProgramTileView.UpdateSupplementaryText: " + ex.Message);
        }
    }

    /// <summary>
    /// The time label shows, by priority, one of five short state codes, then a time for NTeam
    /// tiles, and otherwise the kick-off time only while there is no result.
    /// </summary>
    protected virtual void UpdateTime(UnifiedMatch match)
    {
        // Only overwrite time if time.Trim() is not null/empty
        string time = "";
        
        if (match.MatchStateShort.HasVisibleCharacters())
        {
            // Only these five state codes are shown in place of a time; any other visible state
            // code clears the label and ends the method.
            switch (match.MatchStateShort)
            {
                case "ANN":
                case "UDS":
                case "AFB":
                case "PRO":
                case "ANK":
                    time = match.MatchStateShort;
                    break;
            }

            if (time.HasVisibleCharacters() == false)
            {
                UpdateTime("");
                return;
            }
        }

        if (Configuration is MatchProgramTileConfiguration { TeamType: TeamTypes.NTeam})
        {
            // Example for an NTeam tile with no state code and ShowResult false: a MatchTime of
            // "19:00" is shown as "19:00", and a blank MatchTime shows "--:--".
            if (match.ShowResult == false && time.HasVisibleCharacters() == false)
            {
                time = match.MatchTime.HasVisibleCharacters() ? match.MatchTime : "--:--";	
            }
            UpdateTime(time);
            return;
        }
        
        // Live search tiles hide the time once the match is live or finished, because the icon
        // stack then shows the live label or checkmark.
        if (Configuration is MatchProgramTileConfiguration { IsLiveSearchItem: true } &&
            (match.LiveScoreStatus == LiveScoreStatus.Live || match.LiveScoreStatus == LiveScoreStatus.Finished))
        {
            UpdateTime("");
            return;
        }

        // A result of "2-1" leaves time empty and collapses the label, while an empty result or
        // "-" shows MatchTime or "--:--".
        if (match.MatchResult.IsNullEmptyOrWhiteSpace() || match.MatchResult.Trim() == "-")
        {
            if (time.HasVisibleCharacters() == false)
            {
                time = match.MatchTime.HasVisibleCharacters() ? match.MatchTime : "--:--";
            }
        }
        UpdateTime(time);
    }

    // MARK: Details

    protected virtual void UpdateDetails(UnifiedMatch match)
    {
        // Always edits row 0 of the details stack; both columns are reset first so that text from
        // a previously bound match does not pile up.
        TextDetailRowViewAt(0).With(x =>
        {
            x.LeftTextView.ResetAll();
            x.RightTextView.ResetAll();

            if (Configuration is MatchProgramTileConfiguration { } stadiumOverrideConfiguration)
            {
                // T-Hold N o. hold side: Stadium over match
                if (stadiumOverrideConfiguration.TeamType == TeamTypes.NTeam)
                {
                    if (match.DisplayStadium.HasVisibleCharacters())
                    {
                        x.LeftTextView.AddAttributedText(match.DisplayStadium, this.DetailRegularFont, this.DetailFontSize, this.TextColor);
                        x.LeftTextView.AddAttributedNewLine();
                    }
                    x.LeftTextView.AddAttributedText(match.MatchName, this.DetailRegularFont, this.DetailFontSize, this.TextColor);
                }
                else if(stadiumOverrideConfiguration.ShowRowPool)
                {
                    // Without NTeam, ShowRowPool picks the row pool text over the stadium name.
                    x.LeftTextView.AddAttributedText(match.RowPool(), this.DetailRegularFont, this.DetailFontSize, this.TextColor);
                }
                else
                {
                    x.LeftTextView.AddAttributedText(match.StadiumName, this.DetailRegularFont, this.DetailFontSize, this.TextColor);
                }
            }
            else
            {
                // Tiles without a match-program configuration show the row pool on the left and,
                // when the distance is positive, the distance on the right.
                var text = match.RowPool();
                if (text.HasVisibleCharacters())
                {
                    x.LeftTextView.AddAttributedText(text, this.DetailRegularFont, this.DetailFontSize, this.TextColor);

                }
                if (match.DistanceToStadium > 0)
                {
                    // The right column gets a quarter weight only while a distance is shown;
                    // UpdateIcons sets it back to 0 when there is no distance and no icons.
                    if (x.RightWeight != 0.25f)
                    {
                        x.RightWeight = 0.25f;
                    }
                    // The distance gets one decimal place, so 3.456 becomes "3.5 km" and 0.04
                    // becomes "0.0 km".
                    x.RightTextView.AddAttributedText(match.DistanceToStadium.ToString("#0.0") + " km", this.DetailRegularFont, this.DetailFontSize, this.TextColor, AlreTor.BLL.TextAlignment.Right);
                    x.UpdateMinHeight(null, 0);
                    x.RightTextView.Gravity = GravityFlags.Right;
                }
            }
            x.LeftTextView.RenderAttributedText();
            x.RightTextView.RenderAttributedText();
            //Somehow the dynamic height is lost when rerendering the attributed text.
            //Better to update height directly after rerendering the text.
            x.UpdateHeight();
        });
    }

    /// <summary>
    /// Decides which single icon or label shows beside the details, then sizes the icon stack and
    /// the details stack's right edge to match.
    /// </summary>
    void UpdateIcons(UnifiedMatch match)
    {
        // Both are hidden first so that nothing from the previous match stays visible when this
        // match shows no icon.
        _icon.Hidden(true);
        _colorLabel.Hidden(true);

        if (Configuration is MatchProgramTileConfiguration { } searchItemConfiguration)
        {
            if (searchItemConfiguration.IsLiveSearchItem == true)
            {
                // On live search tiles each live status maps to one indicator: chevron, ball, red
                // "Live" label or green checkmark.
                switch (match.LiveScoreStatus)
                {
                    case LiveScoreStatus.Undefined:
                        UpdateIcon("ic_chevron_right_white_36pt", 14.Px(), 14.Px(), StyleManager.AppColor.FootballBlack.ColorInfo);
                        break;
                    case LiveScoreStatus.Waiting:
                        UpdateIcon("Ball_80", 14.Px(), 14.Px(), StyleManager.AppColor.FootballBlack.ColorInfo);
                        break;
                    case LiveScoreStatus.Live:
                        UpdateColorLabel("Live", StyleManager.AppColor.TaltenexRed.Color);
                        break;
                    case LiveScoreStatus.Finished:
                        UpdateIcon("Checkmark_80", 14.Px(), 14.Px(), StyleManager.AppColor.AppleGreen.ColorInfo);
                        break;
                }
            }
            else if (searchItemConfiguration.IsTeamCardSearchItem)
            {
                // The capsule is shown only when at least one team card status has a value;
                // otherwise it is hidden.
                if (match.HomeTeamCardStatus.HasValue || match.AwayTeamCardStatus.HasValue)
                {
                    UpdateTeamCardStatusView(match.HomeTeamCardStatus, match.AwayTeamCardStatus);
                }
                else
                {
                    _statusCapsuleView?.Hide();
                }
            }
            else if (match.ShowResult && match.IsLive && searchItemConfiguration.CanShowLive)
            {
                UpdateColorLabel("Live", StyleManager.AppColor.TaltenexRed.Color);
            }
            else if (match.ShowResult && match.LiveScoreStatus == LiveScoreStatus.Finished && searchItemConfiguration.CanShowFacts)
            {
                UpdateColorLabel("Fakta", StyleManager.AppColor.AppleGreen.Color);
            }

            // The video image shares _icon with the live-status icons, so on a live search tile it
            // replaces the chevron, ball or checkmark; it is 45 px wide and 14 px high.
            if (match.HasMatchVideo)
            {
                UpdateIcon("VeoListImage", 14.Px(), 45.Px());
            }
        }

        // If none of the icons were visible, wrap the stackview only. Otherwise leave stackview unwrapped
        if (_colorLabel.Hidden() && _icon.Hidden())
        {
            // With nothing visible, the details stack reaches the right margin and the icon stack
            // collapses to zero width.
            if (_statusCapsuleView == null || _statusCapsuleView.Hidden())
            {
                ANLayoutConstraints.Activate(DetailsViewStack.ConstrainRight(StyleManager.Dimension.TileCompactMargin), _iconsStackView.ConstrainWidth(0));

                if (match.DistanceToStadium <= 0)
                {
                    // The right detail column also loses its width unless UpdateDetails is showing
                    // a distance there.
                    TextDetailRowViewAt(0).RightWeight = 0f;
                }
                return;
            }
        }
        
        // Tiles with a RefMatch keep the details stack stretched to the right margin even when an
        // icon is visible.
        if (match.RefMatch is not null)
        {
            ANLayoutConstraints.Activate(
                DetailsViewStack.ConstrainRight(StyleManager.Dimension.TileCompactMargin) 
            );
        }
        else
        {
            // Otherwise the details stack stops one compact margin before the icon stack, which
            // wraps to the width of its visible content.
            ANLayoutConstraints.Activate(
                DetailsViewStack.ConstrainRightToLeft(_iconsStackView, StyleManager.Dimension.TileCompactMargin),
                _iconsStackView.ConstrainWrapWidth()
            );
        }
    }

    /// <summary>
    /// A labelWidth of 0 means use the default 45 px width; blank text collapses the label to zero
    /// width so the matchup can use that space.
    /// </summary>
    protected void UpdateTime(string time, int labelWidth = 0)
    {
        _timeLabel.Text = time;
        var width = labelWidth == 0 ? _timeLabelWidth : labelWidth;
            
        if (time.HasVisibleCharacters())
        {
            ANLayoutConstraints.Activate(
                _timeLabel.ConstrainWidth(width)
            );
        } else
        {
            ANLayoutConstraints.Activate(_timeLabel.ConstrainWidth(0));
        }
    }

    void UpdateColorLabel(string text, Android.Graphics.Color color)
    {
        _colorLabel.UpdateText(text, color, LP.WrapContent);
        _colorLabel.Hidden(false);
    }

    /// <summary>
    /// With both statuses known, each team's dot is Negative when true and Positive when false;
    /// with only one known and true, a single Positive dot is shown; other cases remove the
    /// capsule.
    /// </summary>
    void UpdateTeamCardStatusView(bool? homeStatus, bool? awayStatus)
    {
        if (homeStatus.HasValue && awayStatus.HasValue)
        {
            _statusCapsuleView?.Update(homeStatus.IsTrue() ? StatusCapsuleView.StatusStyle.Negative : StatusCapsuleView.StatusStyle.Positive
                , awayStatus.IsTrue() ? StatusCapsuleView.StatusStyle.Negative : StatusCapsuleView.StatusStyle.Positive);
            _statusCapsuleView?.Show();
        }
        else if(homeStatus.IsTrue() || awayStatus.IsTrue())
        {
            _statusCapsuleView?.Update(StatusCapsuleView.StatusStyle.Positive);
            _statusCapsuleView?.Show();
        }
        else
        {
            _statusCapsuleView?.Gone();
        }
    }

    /// <summary>
    /// Loads an embedded image, tinted only when a tint is passed, then sets the icon's size and
    /// makes it visible; note that height comes before width.
    /// </summary>
    protected void UpdateIcon(string icon, int height, int width, ColorInfo tint = null)
    {
        if (tint != null)
            _icon.SetImageReference(new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource, tint));
        else
            _icon.SetImageReference(new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource));

        _icon.SetLinearLayoutParameters(width, height);
        _icon.Hidden(false);
    }

    /// <summary>
    /// Returns the child at the index cast to a two-column row, so an override of InitDetails must
    /// keep a TwoColumnTextContainerView at index 0 for UpdateDetails and UpdateIcons.
    /// </summary>
    protected TwoColumnTextContainerView TextDetailRowViewAt(int index) => (TwoColumnTextContainerView)((ViewGroup)DetailsViewStack).GetChildAt(index);
}
