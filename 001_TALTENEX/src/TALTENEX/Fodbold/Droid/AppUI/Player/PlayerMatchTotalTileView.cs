/*
 * Draws a "Total" tile that sums up a player's match statistics as a horizontal row of
 * icon-and-number views. InitTile creates all five icon views, but it attaches only goals and the
 * two card views when the configuration's attachment is a PlayerNationalMatchModel; otherwise it
 * attaches all five. The public Update overloads then fill the counts. Callers should use the
 * overload that matches the attachment type, so that the updated views are the ones on screen.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AlreTor.BLL.Geometry;
using static AlreTor.BLL.Base.UIBaseExtensions;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Player;

public class PlayerMatchTotalTileView : ListItemTileView
{
    // Content view
    FDKLabel? _label;
    LinearLayout? _iconsViewStack;
    IconValueView? _goalView;
    IconValueView? _assistView;
    IconValueView? _momView;
    IconValueView? _yellowView;
    IconValueView? _redView;

    /// <summary>
    /// Player match tile (seen on player page)
    /// </summary>
    /// <param name="context"></param>
    /// <param name="configuration"></param>
    public PlayerMatchTotalTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration) { }

    protected override void InitTile()
    {
        // Hides the base tile's left date view, since this tile shows a fixed "Total" label in
        // that column.
        Configuration.RenderLeftSideDateView = false;
        this.SetBackgroundColor(StyleManager.AppColor.White.Color);
        CellViewCornerRadius = StyleManager.Dimension.TileInnerSpacing;

        if (Configuration != null)
        {
            // Copies the configured cell colour into the native background used behind the rounded
            // cell.
            UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
        }

        #region Overall match description

        _label = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, GravityFlags.Left);
        _label.Text = "Total";

        ContentView.Add(_label);
        #endregion

        #region Player stats

        _iconsViewStack = new LinearLayout(Context);
        _iconsViewStack.Orientation = Orientation.Horizontal;
        // Zero spacing, so the icon views sit right next to each other.
        _iconsViewStack.SetSpacing(0);

        // All five views are created whatever the match type. For national matches, assists and
        // the MomBadge view stay detached, but they can still be updated.
        _goalView = new IconValueView(Context);
        _assistView = new IconValueView(Context);
        _momView = new IconValueView(Context);
        _yellowView = new IconValueView(Context);
        _redView = new IconValueView(Context);

        if (Configuration.Attachment is PlayerNationalMatchModel)
        {
            _goalView.AddTo(_iconsViewStack);
            _yellowView.AddTo(_iconsViewStack);
            _redView.AddTo(_iconsViewStack);
        }
        else
        {
            _goalView.AddTo(_iconsViewStack);
            _assistView.AddTo(_iconsViewStack);
            _momView.AddTo(_iconsViewStack);
            _yellowView.AddTo(_iconsViewStack);
            _redView.AddTo(_iconsViewStack);
        }

        ContentView.Add(_iconsViewStack);
        #endregion

        var line = new FrameLayout(Context);
        ContentView.AddViewWithId(line);

        #region Layout

        // The label is placed 46 pixels down at the outer padding. The icon row starts
        // DateLabelWidth plus 21 pixels from the left, so it lines up past the label column. The
        // empty line view under the icons, TileCompactMargin high, supplies the bottom spacing.
        new ANLayoutConstraint[]
        {
            /* label */
            _label.ConstrainTop(46.Px()),
            _label.ConstrainLeft(StyleManager.Dimension.TileOuterPadding),
            _label.ConstrainWrap(),
            /* player stats */
            _iconsViewStack.ConstrainTop(StyleManager.Dimension.TileOuterPadding),
            _iconsViewStack.ConstrainLeft((int)DateLabelWidth + 21.Px()),
            _iconsViewStack.ConstrainRight(StyleManager.Dimension.TileCompactMargin),
            _iconsViewStack.ConstrainWrapHeight(),
            /* line */
            line.ConstrainTopToBottom(_iconsViewStack),
            line.ConstrainFillWidth(),
            line.ConstrainHeight(StyleManager.Dimension.TileCompactMargin),
        }.Activate();

        #endregion
    }

    /// <summary>
    /// Fills all five counts, including views that are not attached when the tile was built for a
    /// national match.
    /// </summary>
    public void Update(PlayerMatchModel match)
    {
        UpdateIcons(match);
    }

    private void UpdateIcons(PlayerMatchModel match)
    {
        // The null-conditional calls make an Update made before InitTile do nothing instead of
        // throwing. The ball, assist and badge icons are tinted FootballBlack, and the cards keep
        // their own colours.
        _goalView?.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.Goals.ToString());
        _assistView?.Update(new ImageReference("Assist_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.Assists.ToString());
        _momView?.Update(new ImageReference("MomBadge_80", ImageReference.ReferenceType.EmbeddedResource,StyleManager.AppColor.FootballBlack.ColorInfo), match.MOMs.ToString());
        _yellowView?.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), match.YellowCards.ToString());
        _redView?.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), match.RedCards.ToString());
    }

    /// <summary>
    /// Updates only goals and cards, the three views a national-match tile attaches. Counts come
    /// from the NumberOf properties of the national model.
    /// </summary>
    public void Update(PlayerNationalMatchModel match)
    {
        UpdateIcons(match);
    }

    private void UpdateIcons(PlayerNationalMatchModel match)
    {
        _goalView?.Update(new ImageReference("Ball_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), match.NumberOfGoals.ToString());
        _yellowView?.Update(new ImageReference("MatchEvent_YellowCard", ImageReference.ReferenceType.EmbeddedResource), match.NumberOfYellowCards.ToString());
        _redView?.Update(new ImageReference("MatchEvent_RedCard", ImageReference.ReferenceType.EmbeddedResource), match.NumberOfRedCards.ToString());
    }
}
