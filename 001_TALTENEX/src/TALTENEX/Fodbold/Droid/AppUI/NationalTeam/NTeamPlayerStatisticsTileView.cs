/*
 * Renders a player's statistics as a small table tile: a row of column-header badges followed by
 * one rounded row per NTeamPlayerStatisticsDTO with the team-type name, match count, goals, yellow
 * cards and red cards. The constructor takes the tile and cell background colors from the
 * configuration, and UpdateTile casts its data to a statistics list and appends the header and
 * rows to StackView with 5.Px() spacers between them. Header cells and row values share one column
 * scheme: four cells, each Percent(10) of the screen width, chained leftwards from the right edge,
 * so they stay aligned on any screen width.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam;

public class NTeamPlayerStatisticsTileView : TileViewBase
{
    private List<NTeamPlayerStatisticsDTO> statistics;
    
    /// <summary>
    /// Background of every data row and header badge, read once from the configuration.
    /// </summary>
    private Color _cellBackgroundColor;

    public NTeamPlayerStatisticsTileView(Context context, ListItemTileConfiguration configuration) : base(context)
    {
        StackView.SetBackgroundColor(configuration.TileBackgroundColor.ToColor());

        _cellBackgroundColor = configuration.CellBackgroundColor.ToColor();
    }

    protected override void InitTile()
    {
        base.InitTile();
    }

    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);
        
        // data must be a List<NTeamPlayerStatisticsDTO>; any other type leaves statistics null and
        // the foreach below throws, while an empty list yields only the header and its spacer.
        statistics = data as List<NTeamPlayerStatisticsDTO>;

        var headerView = GetHeaderView();
        headerView.SetConstraintLayoutParameters(LP.MatchParent, 24.Px());
        
        StackView.AddSubview(headerView);
        StackView.AddSpacerView(5.Px());
        
        // Each statistic adds a 40 row plus a 5 spacer after the 24 header and its 5 spacer; with
        // three statistics that is 29 + 3 × 45 = 164 in Px() units.
        foreach (var stat in statistics)
        {
            var statView = GetItemView(stat);
            statView.SetConstraintLayoutParameters(LP.MatchParent, 40.Px());
            statView.Background = ShapeFactory.RoundedRect.CreateDrawable(_cellBackgroundColor, 6.Px());
            
            StackView.AddSubview(statView);
            StackView.AddSpacerView(5.Px());
        }
    }

    /// <summary>
    /// Builds one row: the team-type name pinned 20 units from the left and sized to its text, then
    /// four vertically centered numeric labels chained right to left, with red cards at the right
    /// edge, then yellow cards, goals and matches.
    /// </summary>
    private SSConstraintLayout GetItemView(NTeamPlayerStatisticsDTO stat)
    {
        var view = new SSConstraintLayout(Context);
        
        // Competition.
        var competitionLbl = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
        competitionLbl.Text = stat.TeamTypeName;
        competitionLbl.Gravity = GravityFlags.Left;
        competitionLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

        view.Add(competitionLbl);
        
        // Matches.
        var matchCountLbl = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
        matchCountLbl.Text = stat.MatchCount.ToString();
        matchCountLbl.Gravity = GravityFlags.Center;
        matchCountLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

        view.Add(matchCountLbl);
        
        // Goals.
        var goalsLbl = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
        goalsLbl.Text = stat.Goals.ToString();
        goalsLbl.Gravity = GravityFlags.Center;
        goalsLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

        view.Add(goalsLbl);
        
        // Yellow cards.
        var yellowCardLbl = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
        yellowCardLbl.Text = stat.YellowCard.ToString();
        yellowCardLbl.Gravity = GravityFlags.Center;
        yellowCardLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        
        view.Add(yellowCardLbl);
        
        // Red cards.
        var redCardLbl = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size);
        redCardLbl.Text = stat.RedCard.ToString();
        redCardLbl.Gravity = GravityFlags.Center;
        redCardLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
        
        view.Add(redCardLbl);
        
        // Only redCardLbl is anchored to the parent's right edge and the other three columns are
        // placed through the chain, so removing or reordering a label shifts every column to its
        // left.
        ANLayoutConstraints.Activate(
            competitionLbl.ConstrainLeft(20.Px()),
            competitionLbl.ConstrainWrap(),
            competitionLbl.ConstrainCenterY(),
            
            matchCountLbl.Constrain(ConstraintAnchor.Right, goalsLbl, ConstraintAnchor.Left),
            matchCountLbl.ConstrainCenterY(),
            matchCountLbl.ConstrainWidth(Screen.Width.Percent(10)),
            matchCountLbl.ConstrainWrapHeight(),
            
            goalsLbl.Constrain(ConstraintAnchor.Right, yellowCardLbl, ConstraintAnchor.Left),
            goalsLbl.ConstrainCenterY(),
            goalsLbl.ConstrainWidth(Screen.Width.Percent(10)),
            goalsLbl.ConstrainWrapHeight(),
            
            yellowCardLbl.Constrain(ConstraintAnchor.Right, redCardLbl, ConstraintAnchor.Left),
            yellowCardLbl.ConstrainCenterY(),
            yellowCardLbl.ConstrainWidth(Screen.Width.Percent(10)),
            yellowCardLbl.ConstrainWrapHeight(),
            
            redCardLbl.ConstrainRight(),
            redCardLbl.ConstrainCenterY(),
            redCardLbl.ConstrainWidth(Screen.Width.Percent(10)),
            redCardLbl.ConstrainWrapHeight()
        );

        return view;
    }

    /// <summary>
    /// Builds the 24-unit header row from four badge cells chained from the right edge in the same
    /// Percent(10) widths as the row labels, so each cell sits over one numeric column and no cell
    /// sits over the team-type name.
    /// </summary>
    private SSConstraintLayout GetHeaderView()
    {
        var view = new SSConstraintLayout(Context);
        
        var competitionCell = GetColumnHeaderView("K");
        view.Add(competitionCell);
        
        var matchCell = GetColumnHeaderView("M");
        view.Add(matchCell);
        
        var yellowCardCell = GetColumnHeaderView("G");
        view.Add(yellowCardCell);
        
        var redCardCell = GetColumnHeaderView("R");
        view.Add(redCardCell);
        
        ANLayoutConstraints.Activate(
            
            competitionCell.Constrain(ConstraintAnchor.Right, matchCell, ConstraintAnchor.Left),
            competitionCell.ConstrainWidth(Screen.Width.Percent(10)),
            competitionCell.ConstrainHeight(24.Px()),
            
            matchCell.Constrain(ConstraintAnchor.Right, yellowCardCell, ConstraintAnchor.Left),
            matchCell.ConstrainWidth(Screen.Width.Percent(10)),
            matchCell.ConstrainHeight(24.Px()),
            
            yellowCardCell.Constrain(ConstraintAnchor.Right, redCardCell, ConstraintAnchor.Left),
            yellowCardCell.ConstrainWidth(Screen.Width.Percent(10)),
            yellowCardCell.ConstrainHeight(24.Px()),
            
            redCardCell.ConstrainRight(),
            redCardCell.ConstrainWidth(Screen.Width.Percent(10)),
            redCardCell.ConstrainHeight(24.Px())
        );

        return view;
    }
    
    /// <summary>
    /// Each cell is an outer layout, sized by the caller's constraints, that holds a centered 24 by
    /// 24 rounded badge in the cell background color.
    /// </summary>
    private SSConstraintLayout GetColumnHeaderView(string text)
    {
        var view = new SSConstraintLayout(Context);
        var innerView = new SSConstraintLayout(Context);
        innerView.Background = ShapeFactory.RoundedRect.CreateDrawable(_cellBackgroundColor, 6.Px());
        view.Add(innerView);

        // Only "G" and "R" get an image, the yellow-card and red-card resource respectively, sized
        // 10 wide by 14 high; any other text is shown as a semibold centered label.
        if (text == "G" || text == "R")
        {
            var imageView = new ImageView(Context);
            imageView.SetResourceImage(text == "G" ? "MatchEvent_YellowCard" : "MatchEvent_RedCard");
        
            innerView.Add(imageView);
            
            ANLayoutConstraints.Activate(
                imageView.ConstrainCenterX(),
                imageView.ConstrainCenterY(),
                imageView.ConstrainHeight(14.Px()),
                imageView.ConstrainWidth(10.Px())
            );
        }
        else
        {
            var lbl = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, StyleManager.AppFont.Body.Size);
            lbl.Text = text;
            lbl.Gravity = GravityFlags.Center;
            lbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);

            innerView.Add(lbl);

            ANLayoutConstraints.Activate(
                lbl.ConstrainCenterX(),
                lbl.ConstrainCenterY(),
                lbl.ConstrainWrap()
            );
        }
        
        ANLayoutConstraints.Activate(
            innerView.ConstrainWidth(24.Px()),
            innerView.ConstrainHeight(24.Px()),
            innerView.ConstrainCenterY(),
            innerView.ConstrainCenterX()
        );

        return view;
    }
}
