/*
 * Shows a pairing of a home and an away team on Android, either as stacked rows or as two
 * side-by-side columns with a centred text label. The styling properties are set first, then Build
 * is called; Build chooses the layout from TeamLayout, creates and constrains the child views, and
 * fills them from the match or matchup given to the constructor. Later the public UpdateText and
 * UpdateTeams overloads wrap their arguments in a TeamMatchup and pass it to the private
 * UpdateTeams. That method writes names, logos, scores or text into the views Build created and
 * activates the constraints for the current layout. Build must therefore run before any update
 * call, and most styling properties only take effect if set before Build.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Team
{
    /// <summary>
    /// A constraint layout whose content is built on demand by Build, not in the constructors, so
    /// properties set after construction can still shape the views.
    /// </summary>
    public class TeamMatchupView : SSConstraintLayout
    {
        /// <summary>
        /// 42 passed through Px(). In the vertical layout it is the score labels' minimum width and
        /// the width they get when a result is shown.
        /// </summary>
        private int _scoreWidth = 42.Px();

        public int ScoreWidth
        {
            get { return _scoreWidth; }
            set { _scoreWidth = value; }
        }
        /// <summary>
        /// Passed to both TeamLogoView instances when Build creates them.
        /// </summary>
        public bool TeamLogoRenderOuterStroke { get; set; }
        public bool TeamLogoCircularImage { get; set; }
        /// <summary>
        /// The horizontal layout overwrites this with the large matchup size, so a value set before
        /// Build only matters for the vertical layout.
        /// </summary>
        private int _teamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeNormal;

        public int TeamLogoSize
        {
            get { return _teamLogoSize; }
            set { _teamLogoSize = value; }
        }

        /// <summary>
        /// Name of the placeholder logo. The horizontal layout loads it as an embedded resource,
        /// and every remote logo reference uses it as the fallback.
        /// </summary>
        private const string DummyImageName = "ClubLogoDummy";

	    /// <summary>
	    /// Each constructor sets at most one of these two fields; FillView uses _match when it is
	    /// set and ignores _matchup.
	    /// </summary>
	    private readonly UnifiedMatch _match;
	    private readonly TeamMatchup _matchup;
		private ImageView _refereeIcon;
	    private SSConstraintLayout _textView;
	    private SSConstraintLayout _homeView;
	    private SSConstraintLayout _awayView;
		private FDKLabel _textLabel;
	    private FDKLabel _homeTeamNameLabel;
		private FDKLabel _homeScoreLabel;
	    private FDKLabel _awayTeamNameLabel;
		private FDKLabel _awayScoreLabel;
		private TeamLogoView _homeTeamLogoView;
		private TeamLogoView _awayTeamLogoView;
        /// <summary>
        /// Created only by the vertical layout and constrained as Gone; UpdatePenaltyResult is the
        /// only code here that makes one visible.
        /// </summary>
        private PenaltyResultSymbolView _homePenaltyResultView, _awayPenaltyResultView;

        public Typeface Font { get; set; } = StyleManager.AppFont.GroupTitle.Font;
        public Android.Graphics.Color CustomTextColor { get; set; } = StyleManager.AppColor.FootballBlack.Color;
        /// <summary>
        /// When null, team name labels use Font instead; CustomScoreFont falls back the same way.
        /// </summary>
        public Typeface CustomTeamNameFont { get; set; }
        public Typeface CustomScoreFont { get; set; }
        /// <summary>
        /// Only the vertical layout passes this to LabelFactory; the horizontal layout creates its
        /// labels without a size.
        /// </summary>
        public int FontSize { get; set; } = 16;
        /// <summary>
        /// In the vertical layout 0 leaves the label's own line limit untouched; the horizontal
        /// layout passes the value through even when it is 0.
        /// </summary>
        public int MaxLinesText { get; set; }
        public int MaxLinesTeamNames { get; set; } = 2;
        public int RefereeLogoSize { get; set; } = StyleManager.Dimension.Images.MatchupLogoSizeNormal;
        public Orientation TeamLayout { get; set; } = Orientation.Vertical;

        /// <summary>
        /// With no match or matchup, FillView ends in UpdateTeams(null), which returns at once, so
        /// the views stay empty until an update method is called.
        /// </summary>
        public TeamMatchupView(Context context) : base(context)
	    {
	    }

		public TeamMatchupView(Context context, UnifiedMatch match) : base(context)
        {
	        _match = match;
		}

	    public TeamMatchupView(Context context, TeamMatchup matchup) : base(context)
	    {
		    _matchup = matchup;
	    }

		/// <summary>
		/// Creates and adds the child views on each call, so they are expected to exist exactly
		/// once.
		/// </summary>
		public void Build()
	    {
			InitView();
	    }

	    private void InitView()
	    {
		    // Only the two listed orientations build anything; any other value leaves the view
		    // empty.
		    switch (TeamLayout)
            {
                case Orientation.Horizontal: InitHorizontalView(); break;
                case Orientation.Vertical: InitVerticalView(); break;
            }
        }

	    /// <summary>
	    /// A vertical LinearLayout stacks a text row, a home row and an away row, each spaced 5 Px
	    /// apart. The referee icon sits directly on this layout at the top right, over the stack.
	    /// </summary>
	    private void InitVerticalView()
	    {
            var context = Context;

            var linearLayout = new LinearLayout(context);
            linearLayout.Orientation = Android.Widget.Orientation.Vertical;
            linearLayout.SetSpacing(5.Px());

            AddViewWithId(linearLayout);

            // Constrained to size 0 below; UpdateTeams enlarges it to RefereeLogoSize once a
            // matchup carries a referee icon.
            _refereeIcon = new ImageView(context);
			AddViewWithId(_refereeIcon);

            _textView = new SSConstraintLayout(context);

            linearLayout.AddSubview(_textView);
			_textView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            _textLabel = LabelFactory.Create(context, Font, FontSize);

            if (MaxLinesText != 0)
            {
                _textLabel.SetMaxLines(MaxLinesText);
            }
            _textView.AddViewWithId(_textLabel);

            _homeView = new SSConstraintLayout(context);

            linearLayout.AddSubview(_homeView);
			_homeView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // The placeholder drawable shows until UpdateTeams sets a remote reference, which
            // falls back to the same placeholder name.
            _homeTeamLogoView = new TeamLogoView(context, TeamLogoSize, TeamLogoCircularImage)
            {
                RenderOuterStroke = TeamLogoRenderOuterStroke
            };
            _homeTeamLogoView.ImageView.SetImageResource(Resource.Drawable.ClubLogoDummy);
            _homeView.AddViewWithId(_homeTeamLogoView);

            _homeTeamNameLabel = LabelFactory.Create(context, CustomTeamNameFont ?? Font, FontSize);
            _homeTeamNameLabel.SetTextColor(CustomTextColor);
            _homeTeamNameLabel.SetLineSpacingMultiplier(1);
            _homeTeamNameLabel.SetMaxLines(MaxLinesTeamNames);
            _homeView.AddViewWithId(_homeTeamNameLabel);
            
            // Centred and single-line so one- or two-digit scores stay aligned between the two
            // rows.
            _homeScoreLabel = LabelFactory.Create(context, CustomScoreFont ?? Font, FontSize, GravityFlags.Center);
            _homeScoreLabel.SetSingleLine(true);
            _homeScoreLabel.SetMinimumWidth(ScoreWidth);
            _homeView.AddViewWithId(_homeScoreLabel);
            
            _homePenaltyResultView = new PenaltyResultSymbolView(context);
            _homeView.AddViewWithId(_homePenaltyResultView);

            _awayView = new SSConstraintLayout(context);
            linearLayout.AddSubview(_awayView);
			_awayView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _awayTeamLogoView = new TeamLogoView(context, TeamLogoSize, TeamLogoCircularImage) {
                RenderOuterStroke = TeamLogoRenderOuterStroke
            };
            _awayTeamLogoView.ImageView.SetImageResource(Resource.Drawable.ClubLogoDummy);
            _awayView.AddViewWithId(_awayTeamLogoView);

            _awayTeamNameLabel = LabelFactory.Create(context, CustomTeamNameFont ?? Font, FontSize);
            _awayTeamNameLabel.SetTextColor(CustomTextColor);
            _awayTeamNameLabel.SetLineSpacingMultiplier(1);
            _awayTeamNameLabel.SetMaxLines(MaxLinesTeamNames);
            _awayView.AddViewWithId(_awayTeamNameLabel);

            _awayScoreLabel = LabelFactory.Create(context, CustomScoreFont ?? Font, FontSize, GravityFlags.Center);
            _awayScoreLabel.SetSingleLine(true);
            _awayScoreLabel.SetMinimumWidth(ScoreWidth);
            _awayView.AddViewWithId(_awayScoreLabel);
            
            _awayPenaltyResultView = new PenaltyResultSymbolView(context);
            _awayView.AddViewWithId(_awayPenaltyResultView);

            // Score labels start at width 0 and the penalty markers start as Gone, so an unfilled
            // view shows only logos and names. The name's gap to the logo is dropped when
            // TeamLogoSize is 0, so with no logo the name starts at the left edge. The markers sit
            // 25 Px in from the right.
            ANLayoutConstraints.Activate(
                linearLayout.ConstrainTop(),
                linearLayout.ConstrainFillWidth(),
                linearLayout.ConstrainWrapHeight(),

                _refereeIcon.ConstrainTop(),
                _refereeIcon.ConstrainRight(),
                _refereeIcon.ConstrainSize(0),

                _textLabel.ConstrainTop(),
                _textLabel.ConstrainLeft(),
                _textLabel.ConstrainRight(),
                _textLabel.ConstrainWrapHeight(),

                _homeTeamLogoView.ConstrainCenterY(),
                _homeTeamLogoView.ConstrainLeft(),
                _homeTeamLogoView.ConstrainSize(TeamLogoSize),

                _homeTeamNameLabel.ConstrainCenterY(),
                _homeTeamNameLabel.ConstrainLeftToRight(_homeTeamLogoView, TeamLogoSize > 0 ? StyleManager.Dimension.TileInnerSpacing : 0),
                _homeTeamNameLabel.ConstrainRightToLeft(_homeScoreLabel, StyleManager.Dimension.TileInnerSpacing),
                _homeTeamNameLabel.ConstrainWrapHeight(),

                _homeScoreLabel.ConstrainCenterY(),
                _homeScoreLabel.ConstrainRight(),
                _homeScoreLabel.ConstrainWidth(0),
                _homeScoreLabel.ConstrainWrapHeight(),
                
                _homePenaltyResultView.ConstrainCenterY(),
                _homePenaltyResultView.ConstrainRight(25.Px()),
                _homePenaltyResultView.ConstrainSize(_homePenaltyResultView.SymbolSize),
                _homePenaltyResultView.ConstrainVisibility(ViewStates.Gone),

                _awayTeamLogoView.ConstrainCenterY(),
                _awayTeamLogoView.ConstrainLeft(),
                _awayTeamLogoView.ConstrainSize(TeamLogoSize),

                _awayTeamNameLabel.ConstrainCenterY(),
                _awayTeamNameLabel.ConstrainLeftToRight(_awayTeamLogoView, TeamLogoSize > 0 ? StyleManager.Dimension.TileInnerSpacing : 0),
                _awayTeamNameLabel.ConstrainRightToLeft(_awayScoreLabel, StyleManager.Dimension.TileInnerSpacing),
                _awayTeamNameLabel.ConstrainWrapHeight(),
                
                _awayScoreLabel.ConstrainCenterY(),
                _awayScoreLabel.ConstrainRight(),
                _awayScoreLabel.ConstrainWidth(0),
                _awayScoreLabel.ConstrainWrapHeight(),

                _awayPenaltyResultView.ConstrainCenterY(),
                _awayPenaltyResultView.ConstrainRight(25.Px()),
                _awayPenaltyResultView.ConstrainSize(_awayPenaltyResultView.SymbolSize),
                _awayPenaltyResultView.ConstrainVisibility(ViewStates.Gone)
                );

            // Runs after every child view exists and is constrained, because UpdateTeams and
            // UpdatePenaltyResult write to those views and add constraints on top of the ones
            // above.
            FillView();
        }

	    /// <summary>
	    /// Two team columns, each with its logo centred above its name, are pinned to the left and
	    /// right edges, and the text label fills the space between them. No score labels, referee
	    /// icon or penalty markers exist in this layout.
	    /// </summary>
	    private void InitHorizontalView()
	    {
            var context = Context;

		    // Setting this property here also changes the public TeamLogoSize that callers read
		    // back after Build.
		    TeamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeLarge;
		    // Passed as the percentage to ConstrainPercentWidth for both columns, so the two
		    // columns together take 64 and the text label gets what is left after the 5 Px side
		    // paddings.
		    float columnWidth = 32;
		    var paddingLeft = 5.Px();
		    var lineSpacing = 0;
		    // Used both as the top offset of the text label and columns and as the height of the
		    // spacer frame under the text label.
		    var innerSpacingTop = 30.Px();

            _textLabel = LabelFactory.Create(context, Font);
            _textLabel.SetMaxLines(MaxLinesText);
            _textLabel.Gravity = GravityFlags.Center;
            AddViewWithId(_textLabel);

            _homeView = new SSConstraintLayout(context);
		    AddViewWithId(_homeView);

            _homeTeamLogoView = new TeamLogoView(context, TeamLogoSize, TeamLogoCircularImage) {
                RenderOuterStroke = TeamLogoRenderOuterStroke
            };
            _homeTeamLogoView.ImageView.SetImageReference(new ImageReference(DummyImageName, ImageReference.ReferenceType.EmbeddedResource));
            _homeView.Add(_homeTeamLogoView);

            _homeTeamNameLabel = LabelFactory.Create(context, CustomTeamNameFont ?? Font);
            _homeTeamNameLabel.SetMaxLines(MaxLinesTeamNames);
            _homeView.Add(_homeTeamNameLabel);

            _awayView = new SSConstraintLayout(context);
		    AddViewWithId(_awayView);

            _awayTeamLogoView = new TeamLogoView(context, TeamLogoSize, TeamLogoCircularImage) {
                RenderOuterStroke = TeamLogoRenderOuterStroke
            };
            _awayTeamLogoView.ImageView.SetImageReference(new ImageReference(DummyImageName, ImageReference.ReferenceType.EmbeddedResource));
            _awayView.Add(_awayTeamLogoView);

            _awayTeamNameLabel = LabelFactory.Create(context, CustomTeamNameFont ?? Font);
            _awayTeamNameLabel.SetMaxLines(MaxLinesTeamNames);
            _awayView.Add(_awayTeamNameLabel);
            
            // An empty frame constrained below the text label with height innerSpacingTop.
            // Together with this view wrapping its height, it adds bottom spacing under the text.
            var innerSpacing = new FrameLayout(context);
            AddViewWithId(innerSpacing);

            // The text label is at least TeamLogoSize tall, so it never ends up shorter than the
            // logos beside it.
            ANLayoutConstraints.Activate(_textLabel.ConstrainLeftToRight(_homeView, lineSpacing),
                _textLabel.ConstrainRightToLeft(_awayView, lineSpacing),
                _textLabel.ConstrainHeightGreaterThanOrEqualTo(TeamLogoSize),
                _textLabel.ConstrainTop(innerSpacingTop),

                _homeView.ConstrainTop(innerSpacingTop),
                _homeView.ConstrainPercentWidth(columnWidth),
                _homeView.ConstrainLeft(paddingLeft),
                _homeView.ConstrainWrapHeight(),

                _homeTeamLogoView.ConstrainCenterX(),
                _homeTeamLogoView.ConstrainTop(),
                _homeTeamLogoView.ConstrainSize(TeamLogoSize),

                _homeTeamNameLabel.ConstrainTopToBottom(_homeTeamLogoView, 3),
                _homeTeamNameLabel.ConstrainFillWidth(),
                _homeTeamNameLabel.ConstrainWrapHeight(),

                _awayView.ConstrainTop(innerSpacingTop),
                _awayView.ConstrainPercentWidth(columnWidth),
                _awayView.ConstrainRight(paddingLeft),
                _awayView.ConstrainWrapHeight(),

                _awayTeamLogoView.ConstrainCenterX(),
                _awayTeamLogoView.ConstrainTop(),
                _awayTeamLogoView.ConstrainSize(TeamLogoSize),

                _awayTeamNameLabel.ConstrainTopToBottom(_awayTeamLogoView, 3),
                _awayTeamNameLabel.ConstrainFillWidth(),
                _awayTeamNameLabel.ConstrainWrapHeight(),
                
                innerSpacing.ConstrainTopToBottom(_textLabel),
                innerSpacing.ConstrainHeight(innerSpacingTop),

                this.ConstrainWrapHeight()
            );

            // The horizontal branch of UpdateTeams never writes _textLabel, so in this layout the
            // label has no content from the matchup data.
            FillView();

            // In dev debug builds the view and the text label get contrasting backgrounds so their
            // bounds are visible. The label is also filled with a sample score and three lines of
            // attributed text.
            if (Global.IsDevDebug)
		    {
			    SetBackgroundColor(StyleManager.AppColor.DangerYellow.Color);
			    _textLabel.SetBackgroundColor(StyleManager.AppColor.SkyBlue.Color);
			    _textLabel.AddAttributedText("2 - 3", StyleManager.AppFont.Regular(), 34, StyleManager.AppColor.FootballBlack.Color);
			    _textLabel.AddAttributedNewLine();
			    _textLabel.AddAttributedText("Linie 1", StyleManager.AppFont.Body.Font, 11, StyleManager.AppColor.FootballBlack.Color);
			    _textLabel.AddAttributedNewLine();
			    _textLabel.AddAttributedText("Linie 2", StyleManager.AppFont.Body.Font, 11, StyleManager.AppColor.FootballBlack.Color);
			    _textLabel.AddAttributedNewLine();
			    _textLabel.AddAttributedText("Linie 3", StyleManager.AppFont.Body.Font, 11, StyleManager.AppColor.FootballBlack.Color);
			    _textLabel.RenderAttributedText();
            }
		}

	    /// <summary>
	    /// A UnifiedMatch also drives the penalty markers; a bare TeamMatchup only fills names,
	    /// logos, scores and text.
	    /// </summary>
	    private void FillView()
	    {
		    if (_match != null)
		    {
			    UpdateTeams(TeamMatchup.GetTeamMatchup(_match));

                UpdatePenaltyResult(_match);
                return;
		    }

		    UpdateTeams(_matchup);
	    }

	    /// <summary>
	    /// Shared by FillView and every public update method. A null matchup changes nothing, and
	    /// every branch assumes Build has created the views for the current TeamLayout.
	    /// </summary>
	    private void UpdateTeams(TeamMatchup matchup)
	    {
            if (matchup == null)
                return;

		    switch (TeamLayout)
            {
                // Only names and logos are written in this layout; the matchup's scores, text,
                // referee icon and OnlyText flag are ignored.
                case Orientation.Horizontal:
                {
                    _homeView.Visible();
                    _awayView.Visible();

                    _homeTeamNameLabel.Text = matchup.HomeTeamName;
                    _homeTeamLogoView.ImageView.SetImageReference(new ImageReference(matchup.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, DummyImageName));

                    _awayTeamNameLabel.Text = matchup.AwayTeamName;
                    _awayTeamLogoView.ImageView.SetImageReference(new ImageReference(matchup.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, DummyImageName));
                    break;
                }

                case Orientation.Vertical:
                {
                    // The referee icon is shown exactly when the matchup carries one, and that
                    // also decides the margins and score widths below.
                    var refereeViewVisible = matchup.RefereeIcon != null;

                    _refereeIcon?.VisibleOrGone(refereeViewVisible);

                    if (refereeViewVisible)
                    {
                        _refereeIcon.SetImageReference(matchup.RefereeIcon);
                        ANLayoutConstraints.Activate(_refereeIcon.ConstrainSize(refereeViewVisible ? RefereeLogoSize : 0));
                    }

					// In text-only mode both team rows are hidden. The text moves down 5 Px and
					// leaves RefereeLogoSize plus the inner spacing free on the right when an icon
					// is present, so the text does not run under the icon.
					if (matchup.OnlyText)
					{
						_textView.VisibleOrGone(true);
						_homeView.VisibleOrGone(false);
						_awayView.VisibleOrGone(false);

						_textLabel.Text = matchup.Text;

						ANLayoutConstraints.Activate(
							_textLabel.ConstrainTop(refereeViewVisible ? 5.Px() : 0),
							_textLabel.ConstrainRight(refereeViewVisible ? RefereeLogoSize + StyleManager.Dimension.TileInnerSpacing : 0));
						break;
					}
					
					// In team mode the text row is hidden and both team rows are shown, which
					// reverses a previous text-only update.
					_textView.VisibleOrGone(false);
					_homeView.VisibleOrGone(true);
					_awayView.VisibleOrGone(true);

					_homeTeamNameLabel.Text = matchup.HomeTeamName;
                    _homeTeamLogoView.ImageView.SetImageReference(new ImageReference(matchup.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, DummyImageName));
                    _homeScoreLabel.Text = matchup.HomeTeamScore;

					_awayTeamNameLabel.Text = matchup.AwayTeamName;
                    _awayTeamLogoView.ImageView.SetImageReference(new ImageReference(matchup.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, DummyImageName));
                    _awayScoreLabel.Text = matchup.AwayTeamScore;

					// Chooses the width of the score column. For example, ShowResult with scores
					// "2" and "1" gives both labels ScoreWidth (42 Px by default) with a 5 Px gap
					// to the names. Without a result but with a referee icon, the column is
					// RefereeLogoSize wide so the names stop short of the icon. Otherwise the
					// column is 0 wide and the names reach the right edge.
					if (matchup.ShowResult && matchup.HomeTeamScore.HasVisibleCharacters() && matchup.AwayTeamScore.HasVisibleCharacters())
					{
						ANLayoutConstraints.Activate(
							_homeTeamNameLabel.ConstrainRightToLeft(_homeScoreLabel, 5.Px()),
							_homeScoreLabel.ConstrainWidth(ScoreWidth),
							_awayTeamNameLabel.ConstrainRightToLeft(_awayScoreLabel, 5.Px()),
							_awayScoreLabel.ConstrainWidth(ScoreWidth));
					}
					else if (refereeViewVisible)
					{
						ANLayoutConstraints.Activate(
							_homeTeamNameLabel.ConstrainRightToLeft(_homeScoreLabel, 5.Px()),
							_homeScoreLabel.ConstrainWidth(RefereeLogoSize),
							_awayTeamNameLabel.ConstrainRightToLeft(_awayScoreLabel, 5.Px()),
							_awayScoreLabel.ConstrainWidth(RefereeLogoSize));
					}
					else
					{
						ANLayoutConstraints.Activate(
							_homeTeamNameLabel.ConstrainRightToLeft(_homeScoreLabel),
							_homeScoreLabel.ConstrainWidth(0),
							_awayTeamNameLabel.ConstrainRightToLeft(_awayScoreLabel),
							_awayScoreLabel.ConstrainWidth(0));
					}
					break;
                }
            }
	    }

        /// <summary>
        /// Shows the marker next to the penalty shoot-out winner once the score labels exist, which
        /// only happens in the vertical layout. An invalid result hides both markers, and a valid
        /// result naming neither side leaves them as they were. Any exception, including one from
        /// GetPenaltyResultInfo, is caught and written to the console, leaving the markers
        /// unchanged.
        /// </summary>
        private void UpdatePenaltyResult(UnifiedMatch match)
        {
            try
            {
                var penaltyResultInfo = match.GetPenaltyResultInfo();
                if (penaltyResultInfo.IsValid && _homeScoreLabel != null && _awayScoreLabel != null)
                {
                    if (penaltyResultInfo.Winner == TeamSide.Home)
                    {
                        ANLayoutConstraints.Activate(
                            _homePenaltyResultView.ConstrainVisibility(ViewStates.Visible),
                            _awayPenaltyResultView.ConstrainVisibility(ViewStates.Gone)
                        );
                    }
                    else if (penaltyResultInfo.Winner == TeamSide.Away)
                    {
                        ANLayoutConstraints.Activate(
                            _homePenaltyResultView.ConstrainVisibility(ViewStates.Gone),
                            _awayPenaltyResultView.ConstrainVisibility(ViewStates.Visible)
                        );
                    }
                }
                else
                {
                    ANLayoutConstraints.Activate(
                        _homePenaltyResultView.ConstrainVisibility(ViewStates.Gone),
                        _awayPenaltyResultView.ConstrainVisibility(ViewStates.Gone)
                    );
                }
            }
            catch (Exception e)
            {
                e.WriteToConsole();
            }
        }

	    /// <summary>
	    /// A referee icon string is wrapped as a remote URL reference. Text-only mode only has an
	    /// effect in the vertical layout.
	    /// </summary>
	    public void UpdateText(string text, string refereeIcon = null)
	    {
		    var matchup = new TeamMatchup { Text = text, RefereeIcon = refereeIcon != null ? new ImageReference(refereeIcon, ImageReference.ReferenceType.RemoteUrl) : null, ShowResult = false, OnlyText = true };

		    UpdateTeams(matchup);
	    }

	    /// <summary>
	    /// ShowResult is false, so the score column collapses, or reserves RefereeLogoSize when a
	    /// referee icon is given. Any scores from an earlier update stay in the labels but get no
	    /// width.
	    /// </summary>
	    public void UpdateTeams(string homeTeamName, string homeTeamLogo, string awayTeamName, string awayTeamLogo, string refereeIcon = null)
	    {
		    var matchup = new TeamMatchup
		    {
			    HomeTeamName = homeTeamName,
			    HomeTeamLogoUrl = homeTeamLogo,
			    AwayTeamName = awayTeamName,
			    AwayTeamLogoUrl = awayTeamLogo,
			    RefereeIcon = refereeIcon != null ? new ImageReference(refereeIcon, ImageReference.ReferenceType.RemoteUrl) : null,
			    ShowResult = false,
			    OnlyText = false
		    };

		    UpdateTeams(matchup);
        }

	    /// <summary>
	    /// Sets no referee icon, so an icon shown by an earlier update is hidden, and the score
	    /// column takes ScoreWidth only when both scores have visible characters.
	    /// </summary>
	    public void UpdateTeams(string homeTeamName, string homeTeamLogo, string homeTeamScore, string awayTeamName, string awayTeamLogo, string awayTeamScore)
	    {
		    var matchup = new TeamMatchup
		    {
			    HomeTeamName = homeTeamName,
			    HomeTeamLogoUrl = homeTeamLogo,
			    HomeTeamScore = homeTeamScore,
			    AwayTeamName = awayTeamName,
			    AwayTeamLogoUrl = awayTeamLogo,
			    AwayTeamScore = awayTeamScore,
			    ShowResult = true,
			    OnlyText = false
		    };

		    UpdateTeams(matchup);
        }

	    /// <summary>
	    /// Follows the same path FillView takes for a constructor-supplied match: converts it to a
	    /// TeamMatchup, then updates the penalty markers.
	    /// </summary>
	    public void UpdateTeams(UnifiedMatch match)
        {
            UpdateTeams(TeamMatchup.GetTeamMatchup(match));

            UpdatePenaltyResult(match);
        }
    }
}
