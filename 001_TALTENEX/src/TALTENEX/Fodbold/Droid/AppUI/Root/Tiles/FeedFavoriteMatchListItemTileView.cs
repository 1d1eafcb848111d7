/*
 * Shows one feed tile for a match of the user's favourite team: a header row with a fixed title on
 * the left and the match date on the right, a team matchup row with logos and scores, and a
 * row/pool line at the bottom. The constructor sets colours and padding, AddedToSuperview fixes
 * the content size, and InitTile builds the views once and stacks them vertically with
 * constraints. UpdateTile then fills those views from the FavoriteMatch payload of each
 * ListItemModel, so it relies on InitTile having run first.
 */
using Android.Content;
using Android.Graphics;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    //*******************************************************************************************
    public class FeedFavoriteMatchListItemTileView : ListItemTileView
    {
        FDKLabel _favoriteTeamTitle;
        FDKLabel _matchDate;
        FDKLabel _rowAndPoolName;
        TeamMatchupView _matchupView;

        /// <summary>
        /// Holds the model from the latest UpdateTile call.
        /// </summary>
        ListItemModel _model;
        //---------------------------------------------------------------------------------------
        public FeedFavoriteMatchListItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            // The tile itself is white and the cell under it is transparent, so around the padded
            // tile only what lies behind the cell shows through.
            Configuration.TileBackgroundColor = StyleManager.AppColor.White.ColorInfo;
            UnderlyingCellBackgroundColor = StyleManager.AppColor.Transparent.Color;
            CellPadding = new AlreTor.BLL.Geometry.Margins(StyleManager.Dimension.TileFeedMargin);
        }
        //---------------------------------------------------------------------------------------
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            // Width follows the parent and height is a fixed 125 units converted with Px(), so
            // every favourite-match tile has the same height however long its texts are.
            ContentView.SetRelativeLayoutParameters(
                width: LP.MatchParent,
                height: 125f.Px());
        }
        //---------------------------------------------------------------------------------------
        protected override void InitTile()
        {
            base.InitTile();

            _favoriteTeamTitle = new FDKLabel(Context, MontserratFontWeight.Bold, 12f);
            _favoriteTeamTitle.Text = TXT.Get("favorite_team").ToUpper();
            _favoriteTeamTitle.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_favoriteTeamTitle);

            _matchDate = new FDKLabel(Context, MontserratFontWeight.Regular, 11f);
            _matchDate.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_matchDate);

            // The date shares the title's vertical centre, so the two read as one header row. A
            // minimum height of 0 lets each label size to its own text.
            ANLayoutConstraints.Activate(
                _favoriteTeamTitle.ConstrainTop(StyleManager.Dimension.TileCompactMargin),
                _favoriteTeamTitle.ConstrainLeft(StyleManager.Dimension.TileTitleSideMargin),
                _favoriteTeamTitle.ConstrainHeightGreaterThanOrEqualTo(0),

                _matchDate.ConstrainCenterY(_favoriteTeamTitle),
                _matchDate.ConstrainRight(StyleManager.Dimension.TileTitleSideMargin),
                _matchDate.ConstrainHeightGreaterThanOrEqualTo(0));

            // Square logos, the small logo size and one-line team names keep the matchup row
            // compact inside the fixed tile height.
            _matchupView = new TeamMatchupView(Context)
            {
                TeamLogoCircularImage = false,
                TeamLogoSize = StyleManager.Dimension.Images.MatchupLogoSizeSmall,
                CustomTeamNameFont = StyleManager.AppFont.Body.Font,
                MaxLinesTeamNames = 1
            };
            // The matchup view is built before it is added and constrained, so its inner views
            // exist when the layout is laid out.
            _matchupView.Build();
            ContentView.AddViewWithId(_matchupView);

            // The matchup sits a compact margin below the header and spans the width, inset by the
            // outer padding on both sides.
            ANLayoutConstraints.Activate(
                _matchupView.ConstrainTopToBottom(_favoriteTeamTitle, StyleManager.Dimension.TileCompactMargin),
                _matchupView.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _matchupView.ConstrainHeightGreaterThanOrEqualTo(0));

            _rowAndPoolName = new FDKLabel(Context, MontserratFontWeight.Regular, 12f);
            _rowAndPoolName.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            ContentView.AddViewWithId(_rowAndPoolName);

            // The row/pool line is chained below the matchup in the same way, which completes the
            // vertical stack header, matchup, row/pool.
            ANLayoutConstraints.Activate(
                _rowAndPoolName.ConstrainTopToBottom(_matchupView, StyleManager.Dimension.TileCompactMargin),
                _rowAndPoolName.ConstrainFillWidth(StyleManager.Dimension.TileOuterPadding),
                _rowAndPoolName.ConstrainHeightGreaterThanOrEqualTo(0));
        }
        //---------------------------------------------------------------------------------------
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);
            // The cast throws if data is not a ListItemModel, and a null data leaves _model null,
            // so the next line then throws.
            _model = (ListItemModel)data;

            // For any other payload type this is null and the block below is skipped, so the views
            // keep the text of the previous update.
            var match = _model.Payload as BLL.DAL.AppService.DTO.Feed.FavoriteMatch;

            if (match != null)
            {
                _matchDate.Text = match.MatchDate.FormatDayMonthVerboseShort();
                // The time is appended only if it has visible characters. For example, a time of
                // "18:30" adds " 18:30" after the date, while an empty or blank time adds nothing.
                _matchDate.Text += match.MatchTime.HasVisibleCharacters() ? $" {match.MatchTime}" : "";

                _matchupView.UpdateTeams(
                    homeTeamName: match.HomeTeamName,
                    homeTeamLogo: match.HomeTeamLogoUrl,
                    homeTeamScore: match.HomeScore.ToString(),
                    awayTeamName: match.AwayTeamName,
                    awayTeamLogo: match.AwayTeamLogoUrl,
                    awayTeamScore: match.AwayScore.ToString());

                _rowAndPoolName.Text = match.RowPool();
            }
        }
    }
}
