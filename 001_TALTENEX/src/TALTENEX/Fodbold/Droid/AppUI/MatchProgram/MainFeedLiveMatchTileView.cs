/*
 * Draws one tile of a live-match feed: either a score card for one match or, in its place, a "see
 * more live matches" call-to-action. InitTile builds both as full-size layers inside ContentView.
 * seeMoreView holds a gradient and a button, and livescoreView holds the two team rows, a divider,
 * a pool caption and a time/date area. UpdateTile runs for each bound MatchProgramLiveScoreDTO,
 * chooses which layer shows and fills the labels. Inside the time area, a coloured time pill and a
 * plain date label overlap, and UpdateTile shows exactly one of them by alpha. The tile's padding
 * and corner radius are set in the constructor, and its height is fixed when it is added to its
 * parent.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ViewModels;
using System;
using static Android.Views.View;
using Rect = AlreTor.BLL.Geometry.Rect;
using AlreTor.BLL.Media;
using AlreTor.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchProgram
{
    public class MainFeedLiveMatchTileView : ListItemTileView
    {
        private ImageView homeTeamLogo;
        private ImageView awayTeamLogo;
        private FDKLabel homeTeamLbl;
        private FDKLabel awayTeamLbl;
        private FDKLabel homeTeamScore;
        private FDKLabel awayTeamScore;
        private FDKLabel poolLbl;
        private FDKLabel timeLbl;
        private FDKLabel dateLbl;


        private SSConstraintLayout seeMoreView;
        private SSConstraintLayout livescoreView;

        private readonly SSConstraintLayout timeContainer;
        private SSConstraintLayout timeView;


        /// <summary>
        /// Used as both width and height of each team logo.
        /// </summary>
        private readonly int imageSize = 24.Px();
        public MainFeedLiveMatchTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            // Horizontal inset of TileFeedMargin on both sides; no vertical padding.
            CellPadding = new AlreTor.BLL.Geometry.Margins(StyleManager.Dimension.TileFeedMargin, 0, StyleManager.Dimension.TileFeedMargin, 0);
            CellViewCornerRadius = 10.Px();
        }


        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // Fixes the content height at 120px, so the stacked team rows, divider and caption
            // must fit inside it.
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, 120.Px());
        }

        protected override void InitTile()
        {
            base.InitTile();
            seeMoreView = new SSConstraintLayout(Context);
            // Starts as Gone; UpdateTile makes this layer visible when a see-more item is bound.
            seeMoreView.Visibility = ViewStates.Gone;
            ContentView.Add(seeMoreView);
            // Added first, so livescoreView, added later, is drawn over it; that is why UpdateTile
            // also hides livescoreView when showing this layer.
            seeMoreView.ConstrainFilled();

            var background = new ImageView(Context);
            background.SetImageResource(Resource.Drawable.livescore_gradient_seemore_2);
            background.SetScaleType(ImageView.ScaleType.FitXy);
            seeMoreView.Add(background);
            background.ConstrainFilled();

            var livescoreSeeMoreButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Medium, "Find flere livekampe", StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
            seeMoreView.Add(livescoreSeeMoreButton);
            // Centres the button and stretches it with 20px side insets; its height stays at the
            // button's own ActualHeight for the Medium size.
            new ANLayoutConstraint[]
            {
                livescoreSeeMoreButton.ConstrainCenterX(),
                livescoreSeeMoreButton.ConstrainCenterY(),
                livescoreSeeMoreButton.ConstrainLeft(20.Px()),
                livescoreSeeMoreButton.ConstrainRight(20.Px()),
                livescoreSeeMoreButton.ConstrainHeight(livescoreSeeMoreButton.ActualHeight),
            }.Activate();

            livescoreView = new SSConstraintLayout(Context);
            ContentView.Add(livescoreView);
            livescoreView.ConstrainFilled();

            homeTeamLogo = new ImageView(Context);
            livescoreView.Add(homeTeamLogo);

            // The 30px minimum width gives even single-digit scores a steady column, so the team
            // names line up between rows.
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

            var divider = new SSConstraintLayout(Context);
            divider.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
            livescoreView.Add(divider);

            // Long captions are cut with an ellipsis at the end instead of wrapping.
            poolLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12, false);
            poolLbl.Ellipsize = global::Android.Text.TextUtils.TruncateAt.End;
            poolLbl.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
            livescoreView.Add(poolLbl);

            // Holds both the time pill and the date label at the same spot; both start at alpha 0
            // until UpdateTile picks one.
            var liveTimeView = new SSConstraintLayout(Context);
            livescoreView.Add(liveTimeView);

            timeView = new SSConstraintLayout(Context);
            timeView.Alpha = 0;
            liveTimeView.Add(timeView);

            timeLbl = new FDKLabel(Context, MontserratFontWeight.Bold, 12);
            timeLbl.SetPaddingHorizontal(8.Px());
            timeLbl.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            timeLbl.SetTextColor(StyleManager.AppColor.White.Color);
            timeView.Add(timeLbl);


            dateLbl = new FDKLabel(Context, MontserratFontWeight.Regular, 12);
            dateLbl.Gravity = GravityFlags.Right | GravityFlags.CenterVertical;
            dateLbl.Alpha = 0;
            liveTimeView.Add(dateLbl);

            // Vertical stack: home logo 10px from the top, away logo 13px below the home name,
            // divider 10px below the away logo and caption 8px below the divider. Scores pin to
            // the right edge, and each name fills the space between its logo and its score.
            new ANLayoutConstraint[]
            {
                // Logo home
                homeTeamLogo.ConstrainWidth(imageSize),
                homeTeamLogo.ConstrainHeight(imageSize),
                homeTeamLogo.ConstrainLeft(10.Px()),
                homeTeamLogo.ConstrainTop(10.Px()),
                
                // score home
                homeTeamScore.ConstrainWrapWidth(),
                homeTeamScore.ConstrainHeight(20.Px()),
                homeTeamScore.ConstrainRight(10.Px()),
                homeTeamScore.ConstrainCenterY(homeTeamLogo),
                
                // team home
                homeTeamLbl.ConstrainRightToLeft(homeTeamScore),
                homeTeamLbl.ConstrainHeight(20.Px()),
                homeTeamLbl.ConstrainLeftToRight(homeTeamLogo, 10.Px()),
                homeTeamLbl.ConstrainCenterY(homeTeamLogo),


                // Logo away
                awayTeamLogo.ConstrainWidth(imageSize),
                awayTeamLogo.ConstrainHeight(imageSize),
                awayTeamLogo.ConstrainLeft(10.Px()),
                awayTeamLogo.ConstrainTopToBottom(homeTeamLbl, 13.Px()),
                
                // score away
                awayTeamScore.ConstrainWrapWidth(),
                awayTeamScore.ConstrainHeight(20.Px()),
                awayTeamScore.ConstrainRight(10.Px()),
                awayTeamScore.ConstrainCenterY(awayTeamLogo),
                
                // team away
                awayTeamLbl.ConstrainRightToLeft(awayTeamScore),
                awayTeamLbl.ConstrainHeight(20.Px()),
                awayTeamLbl.ConstrainLeftToRight(awayTeamLogo, 10.Px()),
                awayTeamLbl.ConstrainCenterY(awayTeamLogo),
                
                //divider
                divider.ConstrainLeft(),
                divider.ConstrainHeight(1.Px()),
                divider.ConstrainRight(),
                divider.ConstrainTopToBottom(awayTeamLogo, 10.Px()),

                // pool lbl
                poolLbl.ConstrainLeft(15.Px()),
                poolLbl.ConstrainRightToLeft(liveTimeView, 5.Px()),
                poolLbl.ConstrainHeight(20.Px()),
                poolLbl.ConstrainTopToBottom(divider, 8.Px()),

                // time lbl
                liveTimeView.ConstrainRight(15.Px()),
                liveTimeView.ConstrainCenterY(poolLbl),
                liveTimeView.ConstrainWrap(),

                timeView.ConstrainWrap(),
                timeView.ConstrainCenterY(),
                timeView.ConstrainRight(),

                timeLbl.ConstrainWidthGreaterThanOrEqualTo(35.Px()),
                timeLbl.ConstrainHeight(20.Px()),

                dateLbl.ConstrainHeight(20.Px()),
            }.Activate();
        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);
            // The cast throws InvalidCastException if the bound item is not a
            // MatchProgramLiveScoreDTO.
            var matchData = (MatchProgramLiveScoreDTO)data;
            
            // Returns before touching the match labels, so they keep whatever text they had,
            // hidden beneath the call-to-action.
            if (matchData.IsSeeMoreLiveMatchesTile)
            {
                seeMoreView.Visibility = ViewStates.Visible;
                seeMoreView.Alpha = 100;
                livescoreView.Alpha = 0;
                return;
            }

            // Both branches set visibility and alpha on both layers, so a tile last bound in the
            // other mode still shows the right layer.
            seeMoreView.Visibility = ViewStates.Gone;
            seeMoreView.Alpha = 0;
            livescoreView.Alpha = 100;


            homeTeamLogo.SetImageReference(new ImageReference(matchData.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
            homeTeamLbl.Text = matchData.HomeTeamName;
            homeTeamScore.Text = matchData.HomeScore.ToString();

            awayTeamLogo.SetImageReference(new ImageReference(matchData.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl));
            awayTeamLbl.Text = matchData.AwayTeamName;
            awayTeamScore.Text = matchData.AwayScore.ToString();

            // Uses TileText when it has visible characters; otherwise it builds the caption from
            // the row and pool names, for example RowName "Row 1" and PoolName "Pool 2" give "Row
            // 1, Pool 2".
            poolLbl.Text = matchData.TileText.HasVisibleCharacters() ? matchData.TileText : $"{matchData.RowName}, {matchData.PoolName}";
            // Reporter matches get a green card and a bold caption; the else branch restores white
            // and regular so the previous binding does not carry over.
            if (matchData.IsLivescoreReporter)
            {
                livescoreView.SetBackgroundColor(StyleManager.AppColor.AvocadoGreen.Color);
                poolLbl.SetFont(MontserratFontWeight.Bold, 12);
            }
            else
            {
                livescoreView.SetBackgroundColor(StyleManager.AppColor.White.Color);
                poolLbl.SetFont(MontserratFontWeight.Regular, 12);
            }

            var timeText = "";
            // Minute 90 with ExtraMinute 3 gives "90' +3" on a red pill. With no minute, a
            // non-blank state name is shown on a gray pill. Otherwise timeText stays empty and the
            // date is shown instead.
            if (matchData.Minute is { } minute)
            {
                timeText = minute.ToString() + "'";
                if (matchData.ExtraMinute is { } extraMinute)
                {
                    timeText += " +" + extraMinute.ToString();
                }
                timeView.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 10.Px());
            }
            else if (matchData.LiveScoreStateName.HasVisibleCharacters())
            {
                timeText = matchData.LiveScoreStateName;
                timeView.SetRoundedBackground(StyleManager.AppColor.Gray.Color, 10.Px());
            }

            // Exactly one of the time pill and the date label ends up visible, and the hidden
            // one's text is cleared.
            if (timeText.HasVisibleCharacters())
            {
                dateLbl.Alpha = 0;
                timeView.Alpha = 100;
                dateLbl.Text = "";
                timeLbl.Text = timeText;
            }
            else
            {
                dateLbl.Alpha = 100;
                timeView.Alpha = 0;
                dateLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
                if (matchData.MatchTime.HasVisibleCharacters())
                {
                    // Adds the parsed time of day to MatchDate, so "19:30" adds 19 hours 30
                    // minutes. TimeSpan.Parse throws FormatException for text it cannot read as a
                    // time span.
                    dateLbl.Text = matchData.MatchDate.Add(TimeSpan.Parse(matchData.MatchTime)).FormatDayMonthTime();
                }
                else
                {
                    // With no time of day, only MatchDate itself is formatted.
                    dateLbl.Text = matchData.MatchDate.FormatDayMonthTime();
                }

                timeLbl.Text = "";
            }
        }
    }
}
