/*
 * Draws one standings row: rank, team logo, team name, matches, score and points. InitTile calls
 * RenderCell once to create the views and anchor them. UpdateTile then refills the same views from
 * each PoolPositionDTO. The rank sits at the left and points at the far right. Score and matches
 * are chained leftward from points, and the team name stretches between the logo and the matches
 * column.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using RoundedInt = AlreTor.BLL.NumberExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.Tiles;

public class PoolPositionTileView : ListItemTileView
{
    private FDKLabel lblRank;
    private ImageView teamLogo;
    private FDKLabel lblTeamName;
    private FDKLabel lblMatches;
    private FDKLabel lblGoalDiff;
    private FDKLabel lblPoints;

    /// <summary>
    /// These are public, mutable statics read in RenderCell, so a change affects only tiles
    /// rendered after it, and it affects every tile. Each value is passed through RoundedInt, so
    /// only a whole number reaches Percent.
    /// </summary>
    public static float RankItemWidthPercent = 6F;
    public static float RightItemsWidthPercent = 10F;

    public PoolPositionTileView(Context context, ListItemTileConfiguration config) : base(context, config)
    {
	}

    protected override void InitLayoutConstraints()
    {
        // We need to implement this here to modify anchoring of items. This approach is used to bypass the layout handling happening in ListItemTileView.
    }

    protected override void InitTile()
    {
        base.InitTile();
        RenderCell();
    }

    /// <summary>
    /// data is cast directly, so an object that is not a PoolPositionDTO throws
    /// InvalidCastException.
    /// </summary>
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);
        UpdateCell((PoolPositionDTO)data);
    }

    private void RenderCell()
    {
        CellSpacing = 4.Px();

        // Points use a bold font and every other label uses semi-bold. All labels are 13 in size.
        var font = StyleManager.AppFont.SemiBold();
        var textSize = 13F;
        Typeface fontRank = StyleManager.AppFont.Bold();
        var rankTextSize = 13F;

        // The rank is right-aligned so that numbers of different lengths end at the same edge,
        // next to the logo.
        lblRank = LabelFactory.Create(Context, font, GravityFlags.CenterVertical | GravityFlags.Right);
        lblRank.SetTextSize(textSize);
        lblRank.SetTextColor(StyleManager.AppColor.DeepRed.Color);
        ContentView.AddViewWithId(lblRank);

        teamLogo = new ImageView(Context);
        ContentView.Add(teamLogo);

        lblTeamName = LabelFactory.Create(Context, font);
        lblTeamName.SetTextSize(textSize);
        // The team name may wrap to two lines. It is the only label without a fixed width.
        lblTeamName.SetMaxLines(2);
        ContentView.AddViewWithId(lblTeamName);

        lblMatches = LabelFactory.Create(Context, font, GravityFlags.Center);
        lblMatches.SetTextSize(textSize);
        lblMatches.MakeNormal();
        ContentView.AddViewWithId(lblMatches);

        lblGoalDiff = LabelFactory.Create(Context, font, GravityFlags.Center);
        lblGoalDiff.SetTextSize(textSize);
        lblGoalDiff.MakeNormal();
        ContentView.AddViewWithId(lblGoalDiff);

        lblPoints = LabelFactory.Create(Context, fontRank, GravityFlags.Center);
        lblPoints.SetTextSize(rankTextSize);
        ContentView.AddViewWithId(lblPoints);

        // Only points is anchored to the parent's right edge. Score attaches to its left and
        // matches to score's left, so widening any right column pushes the ones to its left and
        // narrows the team name. For example, with 10 as the right-column value, the three columns
        // each get Percent(10) of the screen width.
        ANLayoutConstraints.Activate(
            lblRank.ConstrainCenterY(),
            lblRank.ConstrainLeft(),
            lblRank.ConstrainWidth(Screen.Width.Percent(RoundedInt.RoundedInt(RankItemWidthPercent))),
            lblRank.ConstrainWrapHeight(),

            teamLogo.ConstrainCenterY(),
            teamLogo.ConstrainLeftToRight(lblRank, 10.Px()),
            teamLogo.ConstrainSize(16.Px()),

            lblPoints.ConstrainCenterY(),
            lblPoints.ConstrainRight(),
            lblPoints.ConstrainWidth(Screen.Width.Percent(RoundedInt.RoundedInt(RightItemsWidthPercent))),
            lblPoints.ConstrainWrapHeight(),

            lblGoalDiff.ConstrainCenterY(),
            lblGoalDiff.ConstrainRightToLeft(lblPoints),
            lblGoalDiff.ConstrainWidth(Screen.Width.Percent(RoundedInt.RoundedInt(RightItemsWidthPercent))),
            lblGoalDiff.ConstrainWrapHeight(),

            lblMatches.ConstrainCenterY(),
            lblMatches.ConstrainRightToLeft(lblGoalDiff),
            lblMatches.ConstrainWidth(Screen.Width.Percent(RoundedInt.RoundedInt(RightItemsWidthPercent))),
            lblMatches.ConstrainWrapHeight(),

            lblTeamName.ConstrainFillHeight(),
            lblTeamName.ConstrainLeftToRight(teamLogo, 10.Px()),
            lblTeamName.ConstrainRightToLeft(lblMatches));

        // A one-line team name keeps a row at least 44 px tall, while a two-line name can make the
        // row taller.
        ContentView.DefaultConstraintSet.ConstrainMinHeight(lblTeamName, 44.Px());
    }

    private void UpdateCell(PoolPositionDTO item)
    {
        lblRank.Text = item.Position.ToString();

        // The logo loads from the DTO's remote URL, with the club-logo dummy resource name given
        // as the third argument.
        teamLogo.SetImageReference(
            new ImageReference(
                item.LogoUrl,
                ImageReference.ReferenceType.RemoteUrl,
                AppResources.GetClubLogoDummyImageResName()));

        // This shows both goal totals rather than their difference: for example, Score 12 and
        // ScoreAgainst 7 display as "12:7".
        lblGoalDiff.Text = $"{item.Score}:{item.ScoreAgainst}";
        lblMatches.Text = item.Matches.ToString();
        lblTeamName.Text = item.TeamName;
        lblPoints.Text = item.Point.ToString();
    }
}
