/*
 * Builds the header for a match page: a top row with the match title, pool or national-team info
 * and date, a row with both teams' logos and names around a centre label showing the score,
 * kickoff time or custom text, and optional ticket, disclaimer, status, live and penalty elements
 * below or beside it. The constructor picks the title from the configuration, InitContent builds
 * and lays out all views from the configuration's Match, and AddedToSuperview subscribes to score
 * updates from the message bus. Live score messages reach the centre label through
 * UpdateScoreDisplay, so CenterLabel must have been created by InitContent before such a message
 * is handled. InitContent also stores a CommitUpdates callback in the configuration so the page
 * header controls can be refreshed later.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Helper;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Pool;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Text;
using Application = Android.App.Application;
using Orientation = Android.Widget.Orientation;
using AlreTor.BLL.Charts;

namespace TALTENEX.Fodbold.Droid.AppUI.PageHeaders
{
    public class MatchPageHeaderView : EntityModuleView
    {
        private MatchPageHeaderConfiguration _configuration;
        /// <summary>
        /// Shared logo size: used for each team logo, the minimum height of each team view and the
        /// position of the guide that bounds the centre label.
        /// </summary>
        private readonly int _teamLogoSize = 60.Px();
        /// <summary>
        /// Two-column top row, split 65% / 35% between the title text on the left and the date text
        /// on the right.
        /// </summary>
        private TwoColumnTextContainerView _topEdgeInfoView;
        protected FDKLabel CenterLabel { get; private set; }
        protected string MatchTitle { get; set; }
        protected MatchPageHeaderConfiguration MatchConfiguration => _configuration;
        protected ImageView LiveImage { get; private set; }

        public MatchPageHeaderView(Context context, MatchPageHeaderConfiguration configuration) : base(context)
        {
            _configuration = configuration;
            ShowTopLogo = false;

            // Title is the uppercased "match_facts" or "match" text plus the match id, e.g. for id
            // 12345 the text is followed by " 12345"; national matches show MatchName instead of
            // this title in InitContent.
            if (_configuration.MatchEventReportType == MatchEventReportType.MatchFact)
            {
                MatchTitle = $"{TXT.Get("match_facts").ToUpper()} {_configuration.Match.MatchId}";
            }
            else
            {
                MatchTitle = $"{TXT.Get("match").ToUpper()} {_configuration.Match.MatchId}";
            }
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            // Clears the base title label, since the match title is drawn in the top edge row
            // instead.
            TitleLabel.ResetAll();

            if (_configuration.CanDisplayUpdatedMatchResult)
            {
                // Subscribes only when the configuration allows live score updates; ObserveOn the
                // current synchronization context runs the handler on the context that was current
                // when the view was attached, so the label can be changed there. The subscription
                // is kept in ValueObservables with the view's other subscriptions.
                ValueObservables.Add(MessageBus.Current.Listen<MatchScore>("MatchHeaderScoreDisplayUpdate").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    // Messages are ignored unless this header has a match with a positive id and
                    // the message carries the same id, so one broadcast can serve several headers.
                    if (_configuration.Match != null && _configuration.Match.MatchId > 0)
                    {
                        if (_configuration.Match.MatchId == x.MatchId)
                        {
                            UpdateScoreDisplay(x.MatchHome.ToString(), x.MatchAway.ToString());
                        }
                    }
                }));
            }
        }

        protected override void InitContent()
        {
            var match = _configuration.Match;

            var matchState = match.MatchState;
            var matchStateName = match.MatchStateName;
            // hasMatchState, a passed kickoff time and live status decide whether the second date
            // line, the score and the live icon are shown.
            bool hasMatchState = matchState.HasVisibleCharacters();
            bool isMatchTimePassed = match.MatchDateTime() < DateTime.Now;
            bool isMatchLive = match.LiveScoreStatus == LiveScoreStatus.Live;

            // The base header view is hidden; everything is rebuilt in StackView below.
            HeaderView?.Gone();

            _topEdgeInfoView = new TwoColumnTextContainerView(Context, 0.65f, 0.35f);
            StackView.AddSpacerView(10.Px());
            StackView.Add(_topEdgeInfoView);
            _topEdgeInfoView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(15.Px(), 0, 15.Px(), 0));

            // DayOfWeek is used as a direct index (Sunday is 0) and the month is shifted to
            // zero-based, so the name arrays must start with Sunday and January; the result reads
            // like "{DAY}. 7. {MONTH}." for the 7th.
            var weekdayName = DateHelper.DanishDayNamesShort[(int)match.MatchDate.DayOfWeek];
            var monthName = DateHelper.DanishMonthNamesShort[match.MatchDate.Month - 1];
            var dateString = $"{weekdayName.ToUpper()}. {match.MatchDate.Day}. {monthName.ToUpper()}.";

            _topEdgeInfoView.LeftTextView.ResetAll();
            // National matches show their match name and team type plus gender; club matches show
            // the title built in the constructor and the match's row/pool text.
            _topEdgeInfoView.LeftTextView.AddAttributedText(match.National.IsNationalMatch ? match.MatchName : MatchTitle, StyleManager.AppFont.Bold(), 13, StyleManager.AppColor.FootballBlack.Color);
            _topEdgeInfoView.LeftTextView.AddAttributedNewLine();
            _topEdgeInfoView.LeftTextView.AddAttributedText(match.National.IsNationalMatch ? match.National.TeamTypeName + " - " + match.National.GenderName : match.RowPool(), StyleManager.AppFont.Regular(), 12, StyleManager.AppColor.FootballBlack.Color);
            _topEdgeInfoView.LeftTextView.RenderAttributedText();
            _topEdgeInfoView.RightTextView.ResetAll();
            _topEdgeInfoView.RightTextView.AddAttributedText(dateString, StyleManager.AppFont.Bold(), 14, StyleManager.AppColor.FootballBlack.Color);
            // The time line under the date appears only when the match has a state, has started by
            // clock, or is live; a reference match uses its DisplayText3 instead of MatchTime.
            if (hasMatchState || isMatchTimePassed || isMatchLive)
            {
                _topEdgeInfoView.RightTextView.AddAttributedNewLine();
                _topEdgeInfoView.RightTextView.AddAttributedText(match.IsRefMatch ? match.RefMatch.DisplayText3 : match.MatchTime, StyleManager.AppFont.Regular(), 12, StyleManager.AppColor.FootballBlack.Color);
            }
            _topEdgeInfoView.RightTextView.RenderAttributedText();

            StackView.AddSpacerView(20);
            var teamContainer = new SSConstraintLayout(Context);
            StackView.Add(teamContainer);

            CenterLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 26, GravityFlags.Center);

            // Centre label priority: configured attributed text first, then the score once kickoff
            // has passed or the match is live, then the reference match time, and finally the
            // plain match time.
            if (MatchConfiguration.CenterLabelTextItems.NotNullAndAny())
            {
                CenterLabel.SetMultiline(true);
                CenterLabel.RenderAttributedText(MatchConfiguration.CenterLabelTextItems);
            }
            else if(isMatchTimePassed || match.IsLive)
            {
                // Starts as "-" and becomes e.g. "2 - 1" only when both scores have visible
                // characters; live matches read the live score fields, others the display scores.
                CenterLabel.Text = "-";
                string homeScore = isMatchLive ? match.LiveScoreHomeScore.ToString() : match.DisplayHomeScore;
                string awayScore = isMatchLive ? match.LiveScoreAwayScore.ToString() : match.DisplayAwayScore;
                if (homeScore.HasVisibleCharacters() && awayScore.HasVisibleCharacters())
                {
                    CenterLabel.Text = $"{homeScore} - {awayScore}";
                }
            }
            else if (match.IsRefMatch)
            {
                if (match.RefMatch.DisplayText3.HasVisibleCharacters())
                {
                    // Strips the "Kl. " prefix so only the time remains; without DisplayText3 the
                    // time comes from MatchDate, e.g. "19:30".
                    CenterLabel.Text = match.RefMatch.DisplayText3.Replace("Kl. ", "");
                }
                else
                {
                    CenterLabel.Text = match.MatchDate.ToString("HH:mm");
                }
            }
            else
            {
                CenterLabel.Text = match.MatchTime;
            }
            // CenterLabel must be added to teamContainer before AddPenaltySymbolIfNeeded runs,
            // because that method casts its Parent to SSConstraintLayout.
            teamContainer.AddViewWithId(CenterLabel);

            var homeTeamView = new LinearLayout(Context);
            var awayTeamView = new LinearLayout(Context);
            // National teams get rounded logos; the views are added with ids so the constraint set
            // below can reference them.
            homeTeamView = GetTeamView(match.HomeTeamName, match.HomeTeamLogoUrl(), match.National.IsNationalMatch);
            teamContainer.AddViewWithId(homeTeamView);
            awayTeamView = GetTeamView(match.AwayTeamName, match.AwayTeamLogoUrl(), match.National.IsNationalMatch);
            teamContainer.AddViewWithId(awayTeamView);

            #region Club row ids

            // Tapping a club team opens its pool page; handlers are attached only when the team id
            // has visible characters, and the id is converted to int at tap time.
            if (!match.National.IsNationalMatch)
            {
                if (match.HomeTeamId.HasVisibleCharacters())
                {
                    homeTeamView.Click += (s, e) =>
                    {
                        var poolTeamModel = new RowPoolTeamModel(match.RowId, match.PoolId, match.HomeTeamId.ToInt());
                        new PoolFragment(poolTeamModel, PoolViewModel.PageNodeFlag.None).Push();
                    };
                }

                if (match.AwayTeamId.HasVisibleCharacters())
                {
                    awayTeamView.Click += (s, e) =>
                    {
                        var poolTeamModel = new RowPoolTeamModel(match.RowId, match.PoolId, match.AwayTeamId.ToInt());
                        new PoolFragment(poolTeamModel, PoolViewModel.PageNodeFlag.None).Push();
                    };
                }

                // The penalty symbol is only considered for club matches.
                AddPenaltySymbolIfNeeded();
            }

            #endregion

            #region National ticket link

            StackView.AddSpacerView(20);

            // The ticket button is shown only for national matches with a ticket link; when sold
            // out it uses a dark gray style, otherwise the primary style opens the link in the
            // browser.
            if (match.National.IsNationalMatch && match.National.TicketLink.HasVisibleCharacters())
            {
                var ticketLinkButtonConfiguration = new ButtonConfiguration();

                if (match.National.TicketSoldOut)
                {
                    ticketLinkButtonConfiguration.SetText("Udsolgt")
                        .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(ip =>
                        {
                        });
                }
                else
                {
                    ticketLinkButtonConfiguration.SetText("Køb billet")
                        .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                        .SetSize(SizeCategory.Large)
                        .SetButtonAction(ip =>
                        {
                            BrowserUtils.LaunchBrowser(match.National.TicketLink);
                        });
                }

                ButtonFactory.AddButton(StackView, ticketLinkButtonConfiguration);
            }

            #endregion

            FDKLabel matchTeamCardDisclaimerLabel = null;

            // Optional italic red disclaimer under the team row, text taken from the
            // "matchteamcard_condition_required_text" resource.
            if (_configuration.ShowMatchTeamCardConditionRequiredTextIfAvailable)
            {
                matchTeamCardDisclaimerLabel = LabelFactory.Create(Context, true);
                matchTeamCardDisclaimerLabel.Gravity = GravityFlags.Center;
                matchTeamCardDisclaimerLabel.AddAttributedText(TXT.Get("matchteamcard_condition_required_text"), StyleManager.AppFont.Italic(), 13, StyleManager.AppColor.CtaRed.Color);
                matchTeamCardDisclaimerLabel.RenderAttributedText();
                StackView.Add(matchTeamCardDisclaimerLabel);
            }

            FDKLabel statusLabel = null;
            if (hasMatchState)
            {
                matchTeamCardDisclaimerLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, GravityFlags.Center);
                matchTeamCardDisclaimerLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                matchTeamCardDisclaimerLabel.Text = $"Status: {matchStateName}";
                StackView.Add(matchTeamCardDisclaimerLabel);
            }

            // Live icon is tinted with the red app colour; its visibility is decided in the
            // constraint set below.
            LiveImage = new ImageView(Context);
            LiveImage.SetResourceImageWithTint("Live_Inverse_80", StyleManager.AppColor.TaltenexRed.Color);
            
            teamContainer.AddViewWithId(LiveImage);

            #region Constraint

            StackView.AddSpacerView(20);
            teamContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // Horizontal guide placed one logo height from the top; the centre label's bottom is
            // tied to it so the label sits vertically within the logo band.
            int logoBottomGuideId = teamContainer.AddGuideAtPosition(Axis.Y, _teamLogoSize, "guide_logo_bottom");
            teamContainer.DefaultConstraintSet.With(cs => {

                // With custom attributed text the label's height is allowed to grow from zero to
                // fit its lines.
                if (MatchConfiguration.CenterLabelTextItems.NotNullAndAny())
                {
                    cs.ConstrainHeightGreaterThanOrEqualTo(CenterLabel, 0);
                }
                cs.ConstrainCenterX(CenterLabel);
                cs.ConstrainToParent(CenterLabel, ConstraintAnchor.Top);
                cs.Constrain(CenterLabel, ConstraintAnchor.Bottom, logoBottomGuideId, ConstraintAnchor.Top);
                // At least 40 px wide so short text such as "-" still leaves a clear gap between
                // the two team views.
                cs.ConstrainWidthGreaterThanOrEqualTo(CenterLabel, 40.Px());

                // Each team view spans from its parent edge (10 px inset) to the centre label with
                // a 10 px gap, and is at least one logo tall.
                cs.ConstrainToParent(homeTeamView, ConstraintAnchor.Top);
                cs.ConstrainToParent(homeTeamView, ConstraintAnchor.Left, 10.Px());
                cs.Constrain(homeTeamView, ConstraintAnchor.Right, CenterLabel, ConstraintAnchor.Left, 10.Px());
                cs.ConstrainHeightGreaterThanOrEqualTo(homeTeamView, _teamLogoSize);

                cs.ConstrainToParent(awayTeamView, ConstraintAnchor.Top);
                cs.Constrain(awayTeamView, ConstraintAnchor.Left, CenterLabel, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainToParent(awayTeamView, ConstraintAnchor.Right, 10.Px());
                cs.ConstrainHeightGreaterThanOrEqualTo(awayTeamView, _teamLogoSize);

                cs.Constrain(LiveImage, ConstraintAnchor.Top, CenterLabel, ConstraintAnchor.Bottom);
                cs.ConstrainCenterX(LiveImage);
                cs.ConstrainSize(LiveImage, 40.Px());
                // Visible only when the match has no state text and its live score status is Live.
                cs.SetVisibility(LiveImage, (hasMatchState == false && isMatchLive) ? ViewStates.Visible : ViewStates.Gone); // Only display if match state not set and match is live

                if (statusLabel != null)
                {
                    cs.Constrain(statusLabel, ConstraintAnchor.Top, CenterLabel, ConstraintAnchor.Bottom);
                    cs.ConstrainCenterX(statusLabel);
                    cs.ConstrainWrap(statusLabel);
                }
            });

            if (matchTeamCardDisclaimerLabel != null)
            {
                matchTeamCardDisclaimerLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(10.Px()));
            }

            // Constraints are collected in DefaultConstraintSet first and take effect only when
            // this call applies them to teamContainer.
            teamContainer.ApplyDefaultConstraintSet();

            #endregion

            #region Page header controls

            // Child controls from the configuration are added after the header content, so they
            // appear below it.
            AddPageHeaderControls(_configuration.ChildControlConfigurations);

            #endregion

            #region Uygula Butonu Tıklaması

            // Stored on the configuration so that code holding it can later refresh the header
            // controls with the current child configurations.
            _configuration.CommitUpdates = () =>
            {
                UpdatePageHeaderControls(_configuration.ChildControlConfigurations);
            };

            #endregion
        }

        /// <summary>
        /// Returns a vertical, centred stack with a circular logo above the team name; rounded
        /// controls whether the logo image is drawn rounded.
        /// </summary>
        private LinearLayout GetTeamView(string name, string logoUrl, bool rounded)
        {
            var teamView = new LinearLayout(Context)
            {
                Orientation = Orientation.Vertical
            };
            teamView.SetSpacing(10.Px());
            teamView.SetGravity(GravityFlags.Center);

            var logoImage = new FDKCircularImageView(Context, _teamLogoSize, rounded);
            logoImage.SetScaleType(ImageView.ScaleType.CenterCrop);

            teamView.Add(logoImage);

            // With a URL the logo loads remotely with the club dummy logo as placeholder; without
            // one the app icon mipmap is used.
            if (logoUrl.HasVisibleCharacters())
            {
                logoImage.SetImage(logoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());
            }
            else
            {
                logoImage.SetImageResource(Resource.Mipmap.dbuicon);
            }

            var nameLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, true);
            nameLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            nameLabel.Gravity = GravityFlags.Center;
            nameLabel.Text = name;
            teamView.Add(nameLabel);

            logoImage.SetLinearLayoutParameters(_teamLogoSize, _teamLogoSize);
            nameLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            return teamView;
        }

        /// <summary>
        /// Adds a penalty marker next to the score when the match had penalties; the result side
        /// decides whether it sits under the home or away end of the centre label.
        /// </summary>
        private void AddPenaltySymbolIfNeeded()
        {
            try
            {
                var match = _configuration.Match;
                // The tuple gives whether penalties occurred, which side the marker belongs to,
                // the text used for measuring, and both penalty scores for the click handler.
                var (hasPenalties, resultSide, resultText, homePenaltyScore, awayPenaltyScore) = match.GetPenaltyResultInfo();

                if (hasPenalties && CenterLabel != null)
                {
                    // Measures resultText in CenterLabel's font; a null size falls back to 0 width
                    // and height.
                    var textSize = resultText.StringSize(CenterLabel);
                    int textWidth = textSize?.Width ?? 0;
                    int textHeight = textSize?.Height ?? 0;

                    var rootView = (SSConstraintLayout)CenterLabel.Parent;

                    var penaltySymbol = new PenaltyResultSymbolView(Context);
                    // Added to the same constraint layout as CenterLabel so constraints between
                    // them can be activated.
                    rootView.Add(penaltySymbol);

                    // Tapping the marker passes the match and both penalty scores to the symbol's
                    // own click handling.
                    penaltySymbol.OnClicked = () =>
                    {
                        penaltySymbol.HandleClick(match, homePenaltyScore, awayPenaltyScore);
                    };

                    int centerOffsetX = textWidth / 2;
                    // The marker is pushed down by the text height less 5 px, e.g. a 40 px high
                    // text with 5.Px() giving 10 yields 30.
                    int verticalOffsetY = textHeight - 5.Px();

                    // Invisible 1 px high anchor, as wide as the measured text and centred
                    // vertically on the label; the marker is centred horizontally under it.
                    var teamContainerView = new FrameLayout(Context);
                    rootView.Add(teamContainerView);

                    switch (resultSide)
                    {
                        // Home: the anchor is aligned to the label's left edge, so the marker sits
                        // below the left end of the score text.
                        case TeamSide.Home:

                            ANLayoutConstraints.Activate(
                            //anchorView
                            teamContainerView.ConstrainWidth(textWidth),
                            teamContainerView.ConstrainHeight(1.Px()),
                            teamContainerView.Constrain(ConstraintAnchor.Top, CenterLabel, ConstraintAnchor.Top),
                            teamContainerView.Constrain(ConstraintAnchor.Bottom, CenterLabel, ConstraintAnchor.Bottom),
                            teamContainerView.Constrain(ConstraintAnchor.Left, CenterLabel, ConstraintAnchor.Left),

                            //penaltySymbol
                            penaltySymbol.Constrain(ConstraintAnchor.Top, teamContainerView, ConstraintAnchor.Bottom, verticalOffsetY),
                            penaltySymbol.Constrain(ConstraintAnchor.Left, teamContainerView, ConstraintAnchor.Left),
                            penaltySymbol.Constrain(ConstraintAnchor.Right, teamContainerView, ConstraintAnchor.Right),
                            penaltySymbol.ConstrainWidth(penaltySymbol.SymbolSize),
                            penaltySymbol.ConstrainHeight(penaltySymbol.PreferredOuterSize));
                            break;

                        // Away: the anchor is aligned to the label's right edge instead; any other
                        // side leaves the added views without these constraints.
                        case TeamSide.Away:
                            ANLayoutConstraints.Activate(
                            //anchorView
                            teamContainerView.ConstrainWidth(textWidth),
                            teamContainerView.ConstrainHeight(1.Px()),
                            teamContainerView.Constrain(ConstraintAnchor.Top, CenterLabel, ConstraintAnchor.Top),
                            teamContainerView.Constrain(ConstraintAnchor.Bottom, CenterLabel, ConstraintAnchor.Bottom),
                            teamContainerView.Constrain(ConstraintAnchor.Right, CenterLabel, ConstraintAnchor.Right),

                            //penaltySymbol
                            penaltySymbol.Constrain(ConstraintAnchor.Top, teamContainerView, ConstraintAnchor.Bottom, verticalOffsetY),
                            penaltySymbol.Constrain(ConstraintAnchor.Left, teamContainerView, ConstraintAnchor.Left),
                            penaltySymbol.Constrain(ConstraintAnchor.Right, teamContainerView, ConstraintAnchor.Right),
                            penaltySymbol.ConstrainWidth(penaltySymbol.SymbolSize),
                            penaltySymbol.ConstrainHeight(penaltySymbol.PreferredOuterSize));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is only written to the console, so a failing penalty lookup or
                // layout leaves the header without the marker rather than stopping InitContent.
                ex.WriteToConsole();
            }
        }

        /// <summary>
        /// Replaces the centre label with "home - away", e.g. "3 - 2"; it overwrites any custom
        /// centre text set in InitContent.
        /// </summary>
        protected void UpdateScoreDisplay(string home, string away)
        {
            CenterLabel.Text = $"{home} - {away}";
        }
    }
}
