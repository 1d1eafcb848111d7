/*
 * Renders one feed tile for a match program, showing either a live match or a single "see more
 * live matches" call-to-action. InitTile builds both layers once, stacked over ContentView, and
 * sets up the constraint layout. UpdateTile then takes a MatchProgramLiveScoreDTO, shows one layer
 * and fills its views, so InitTile must run before UpdateTile. A match shows two team rows (logo,
 * name, score), a divider, a competition line, and either a time badge or a kickoff date in the
 * same corner.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchProgram
{
    public class FeedLiveMatchTileView : ListItemTileView
    {
        Android.Widget.ImageView homeTeamLogo;
        Android.Widget.ImageView awayTeamLogo;
        FDKLabel homeTeamLbl;
        FDKLabel awayTeamLbl;
        FDKLabel homeTeamScore;
        FDKLabel awayTeamScore;
        FDKLabel poolLbl;
        FDKLabel timeLbl;
        FDKLabel dateLbl;

        /// <summary>
        /// Both layers fill ContentView, and UpdateTile switches between them.
        /// </summary>
        SSConstraintLayout seeMoreView;
        SSConstraintLayout livescoreView;

        readonly SSConstraintLayout timeContainer;
        SSConstraintLayout timeView;

        /// <summary>
        /// Shared width and height of both team logos, converted through Px.
        /// </summary>
        readonly int imageSize = 24.Px();

        /// <summary>
        /// Indents the tile horizontally by the feed margin and rounds its corners.
        /// </summary>
        public FeedLiveMatchTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            CellPadding = new Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
            CellViewCornerRadius = 10.Px();
        }

        /// <summary>
        /// Once the tile is attached, ContentView fills the parent's width at a fixed height of
        /// 120, converted through Px. The vertical chain laid out in InitTile has to fit inside
        /// that height.
        /// </summary>
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            ((View)ContentView).SetRelativeLayoutParameters(LP.MatchParent, 120.Px());
        }

        protected override void InitTile()
        {
            base.InitTile();

            // Starts Gone. UpdateTile makes it Visible only for the see-more item.
            seeMoreView = new SSConstraintLayout(Context);
            ((View)seeMoreView).Visibility = ViewStates.Gone;
            ContentView.Add(seeMoreView);
            ((View)seeMoreView).ConstrainFilled();

            var backgroundImage = new ImageView(Context);
            backgroundImage.SetImageResource(Resource.Drawable.LiveScoreTileBackground);
            // FitXy stretches the background to the layer's full size, ignoring the image's aspect
            // ratio.
            backgroundImage.SetScaleType(ImageView.ScaleType.FitXy);
            seeMoreView.Add(backgroundImage);
            ((View)backgroundImage).ConstrainFilled();

            // The button is centred with a 20 inset on each side, and its height is pinned to its
            // own ActualHeight.
            var seeMoreButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "Find flere livekampe", StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
            seeMoreView.Add(seeMoreButton);
            ANLayoutConstraints.Activate(
                seeMoreButton.ConstrainCenterX(), seeMoreButton.ConstrainCenterY(),
                seeMoreButton.ConstrainLeft(20.Px()), seeMoreButton.ConstrainRight(20.Px()),
                seeMoreButton.ConstrainHeight(seeMoreButton.ActualHeight)
            );

            livescoreView = new SSConstraintLayout(Context);
            ContentView.Add(livescoreView);
            ((View)livescoreView).ConstrainFilled();

            homeTeamLogo = new ImageView(Context);
            livescoreView.Add(homeTeamLogo);

            // Scores are single-line and centred with a minimum width of 30, so one- and two-digit
            // scores line up in the same column. ConstrainWrapWidth lets wider text grow.
            homeTeamScore = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            homeTeamScore.Gravity = GravityFlags.Center;
            homeTeamScore.SetSingleLine(true);
            homeTeamScore.SetMinimumWidth(30.Px());
            livescoreView.Add(homeTeamScore);

            homeTeamLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 14);
            livescoreView.Add(homeTeamLbl);

            awayTeamLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 14);
            livescoreView.Add(awayTeamLbl);

            awayTeamLogo = new ImageView(Context);
            livescoreView.Add(awayTeamLogo);

            awayTeamScore = new FDKLabel(Context, MontserratFontWeight.Bold, 13);
            awayTeamScore.Gravity = GravityFlags.Center;
            awayTeamScore.SetSingleLine(true);
            awayTeamScore.SetMinimumWidth(30.Px());
            livescoreView.Add(awayTeamScore);

            // A one-unit grey divider across the full width, placed between the team rows and the
            // competition line.
            SSConstraintLayout line = new SSConstraintLayout(Context);
            ((View)line).SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            livescoreView.Add(line);

            // Ends with an ellipsis when the text runs out of room before the time corner.
            poolLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12, false);
            poolLbl.Ellipsize = TextUtils.TruncateAt.End;
            poolLbl.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            livescoreView.Add(poolLbl);

            // Holds the time badge and the date label in the same spot. UpdateTile shows only one
            // of them at a time through their Alpha values.
            SSConstraintLayout timeInnerContainer = new SSConstraintLayout(Context);
            livescoreView.Add(timeInnerContainer);

            // Starts transparent, like dateLbl, so nothing shows in the corner until UpdateTile
            // decides between badge and date.
            timeView = new SSConstraintLayout(Context);
            ((View)timeView).Alpha = 0;
            timeInnerContainer.Add(timeView);

            timeLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 12);
            ((TextView)timeLbl).SetPaddingHorizontal(8.Px());
            timeLbl.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
            timeLbl.SetTextColor(StyleManager.AppColor.White.Color);
            timeView.Add(timeLbl);

            dateLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12) { Gravity = GravityFlags.CenterVertical | GravityFlags.Right };
            ((View)dateLbl).Alpha = 0;
            timeInnerContainer.Add(dateLbl);

            // Vertical trace in Px units. The home logo spans 10 to 34, and its label and score
            // (height 20) are centred on it at 12 to 32. The away logo starts 13 below the home
            // label, at 45 to 69. The divider sits 10 below that, at 79 to 80. The competition
            // line starts 8 below the divider, at 88 to 108, which leaves 12 spare within the tile
            // height of 120. Each name stretches from 10 past its logo to the left edge of its
            // score.
            ANLayoutConstraints.Activate(
                  homeTeamLogo.ConstrainWidth(imageSize), homeTeamLogo.ConstrainHeight(imageSize),
                homeTeamLogo.ConstrainLeft(10.Px()), homeTeamLogo.ConstrainTop(10.Px()),

                homeTeamScore.ConstrainWrapWidth(), homeTeamScore.ConstrainHeight(20.Px()),
                 homeTeamScore.ConstrainRight(10.Px()), homeTeamScore.ConstrainCenterY(homeTeamLogo),

                 homeTeamLbl.ConstrainRightToLeft(homeTeamScore),
                homeTeamLbl.ConstrainHeight(20.Px()),
                homeTeamLbl.ConstrainLeftToRight(homeTeamLogo, 10.Px()),
                  homeTeamLbl.ConstrainCenterY(homeTeamLogo),

                awayTeamLogo.ConstrainWidth(imageSize), awayTeamLogo.ConstrainHeight(imageSize),
                awayTeamLogo.ConstrainLeft(10.Px()), awayTeamLogo.ConstrainTopToBottom(homeTeamLbl, 13.Px()),

                awayTeamScore.ConstrainWrapWidth(), awayTeamScore.ConstrainHeight(20.Px()),
                 awayTeamScore.ConstrainRight(10.Px()), awayTeamScore.ConstrainCenterY(awayTeamLogo),

                 awayTeamLbl.ConstrainRightToLeft(awayTeamScore),
                  awayTeamLbl.ConstrainHeight(20.Px()),
                awayTeamLbl.ConstrainLeftToRight(awayTeamLogo, 10.Px()),
                awayTeamLbl.ConstrainCenterY(awayTeamLogo),


                line.ConstrainLeft(), line.ConstrainHeight(1.Px()), line.ConstrainRight(), line.ConstrainTopToBottom(awayTeamLogo, 10.Px()),

                poolLbl.ConstrainLeft(15.Px()), poolLbl.ConstrainRightToLeft(timeInnerContainer, 5.Px()), poolLbl.ConstrainHeight(20.Px()),
                poolLbl.ConstrainTopToBottom(line, 8.Px()),

                 timeInnerContainer.ConstrainRight(15.Px()), timeInnerContainer.ConstrainCenterY(poolLbl),
                 timeInnerContainer.ConstrainWrap(),

                timeView.ConstrainWrap(), timeView.ConstrainCenterY(), timeView.ConstrainRight(),
                timeLbl.ConstrainWidthGreaterThanOrEqualTo(35.Px()), timeLbl.ConstrainHeight(20.Px()),

                dateLbl.ConstrainHeight(20.Px()));
        }
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // A direct cast throws InvalidCastException for any other type. A null passes the cast
            // but then fails on the first property access.
            MatchProgramLiveScoreDTO dto = (MatchProgramLiveScoreDTO)data;

            // The see-more and livescore layers both fill ContentView and are toggled by Alpha;
            // seeMoreView starts Gone and is shown only on the see-more tile.
            ((View)seeMoreView).Visibility = dto.IsSeeMoreLiveMatchesTile ? ViewStates.Visible : ViewStates.Gone;
            if (dto.IsSeeMoreLiveMatchesTile)
            {
                ((View)seeMoreView).Alpha = 100;
                ((View)livescoreView).Alpha = 0;
            }
            else
            {
                ((View)seeMoreView).Alpha = 0;
                ((View)livescoreView).Alpha = 100;

                // Logos load from their remote URLs on every call, so each one matches the current
                // item.
                homeTeamLogo.SetImageReference(new ImageReference(dto.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
                homeTeamLbl.Text = dto.HomeTeamName;
                homeTeamScore.Text = dto.HomeScore.ToString();

                awayTeamLogo.SetImageReference(new ImageReference(dto.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
                awayTeamLbl.Text = dto.AwayTeamName;
                awayTeamScore.Text = dto.AwayScore.ToString();

                // TileText wins when it has visible characters. Otherwise the row and pool names
                // are joined, so RowName "A" and PoolName "B" give "A, B".
                poolLbl.Text = dto.TileText.HasVisibleCharacters() ? dto.TileText : $"{dto.RowName}, {dto.PoolName}";

                // Reporter matches get a green background and a bold competition line. Both
                // branches set the background and the font, so neither carries over from an
                // earlier call.
                if (dto.IsLivescoreReporter)
                {
                    ((View)livescoreView).SetBackgroundColor(StyleManager.AppColor.AvocadoGreen.Color);
                    poolLbl.SetFont(MontserratFontWeight.Bold, 12);
                }
                else
                {
                    ((View)livescoreView).SetBackgroundColor(StyleManager.AppColor.White.Color);
                    poolLbl.SetFont(MontserratFontWeight.Regular, 12);
                }

                // Stays empty when there is neither a minute nor a state name, and the empty
                // string sends control to the date branch below.
                string timeString = "";

                // A running minute gives a red badge. For example, Minute 45 with ExtraMinute 2
                // gives "45' +2", and Minute 90 with no extra gives "90'".
                if (dto.Minute.HasValue)
                {
                    timeString = dto.Minute.ToString() + "'";

                    if (dto.ExtraMinute.HasValue)
                    {
                        timeString = timeString + " +" + dto.ExtraMinute.Value.ToString();
                    }

                    ((View)timeView).SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 10.Px());
                }
                else if (dto.LiveScoreStateName.HasVisibleCharacters())
                {
                    // Without a minute, a non-blank state name is shown on a grey badge.
                    timeString = dto.LiveScoreStateName;
                    ((View)timeView).SetRoundedBackground(StyleManager.AppColor.Gray.Color, 10.Px());
                }

                // The badge shows and the date text is cleared, so the hidden label keeps no stale
                // date.
                if (timeString.HasVisibleCharacters())
                {
                    ((View)dateLbl).Alpha = 0;
                    ((View)timeView).Alpha = 100;

                    dateLbl.Text = "";
                    timeLbl.Text = timeString;
                }
                else
                {
                    ((View)dateLbl).Alpha = 100;
                    ((View)timeView).Alpha = 0;

                    // The date colour is reset each time the date is shown.
                    dateLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

                    if (dto.MatchTime.HasVisibleCharacters())
                    {
                        // MatchTime is parsed as a TimeSpan and added to MatchDate, so "18:30"
                        // adds 18 hours 30 minutes. Text that TimeSpan.Parse rejects throws
                        // FormatException here.
                        dateLbl.Text = dto.MatchDate.Add(TimeSpan.Parse(dto.MatchTime)).FormatDayMonthTime();
                    }
                    else
                    {
                        // With no kickoff time, only MatchDate itself is formatted.
                        dateLbl.Text = dto.MatchDate.FormatDayMonthTime();
                    }

                    // Clears the hidden badge text so an earlier minute or state does not remain.
                    timeLbl.Text = "";
                }
            }
        }
    }
}
