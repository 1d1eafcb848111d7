/*
 * Draws a solid or dashed horizontal line as a list tile on a transparent background, using
 * ListItemTileView as its base. InitTile reads the divider configuration, sizes the cell to the
 * line thickness and constrains the line inside the content view. The right-accessory update is
 * overridden with an empty body, so no accessories are added.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

public class ListCollapsedSectionTileView : ListItemTileView
{
    private ListDividerConfiguration _configuration;
    private LineView _lineView;

    public ListCollapsedSectionTileView(Context context, ListDividerConfiguration configuration) : base(context, configuration)
    {
    }

    protected override void InitTile()
    {
        _configuration = (ListDividerConfiguration)Configuration;

        // The line thickness in pixels serves as both the estimated cell height and the line's
        // height constraint.
        EstimatedCellViewHeight = _configuration.LineThickness.Px();
        // This tile's own padding; the shared BaseCellPadding of other tiles is left as it is.
        CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
        CellViewCornerRadius = 0;
        ContentView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        (ContentView.Parent as Android.Views.View)!.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

        // The line spans the screen width minus the left and right padding, for example 1080 - 2 ×
        // 20.Px() on a 1080-pixel-wide screen.
        var width = Screen.Width - (CellPadding.Left + CellPadding.Right);

        // Line view
        _lineView = _configuration.IsDashed
            ? new LineView(Context, width, EstimatedCellViewHeight, 4.Px(), 4.Px(), _configuration.LineColor.NativeColor())
            : new LineView(Context, width, EstimatedCellViewHeight, _configuration.LineColor.NativeColor());

        ContentView.AddViewWithId(_lineView);
        // The line fills the width, sits 1 pixel below the top, and is exactly as tall as the
        // thickness.
        ANLayoutConstraints.Activate
        (
            _lineView.ConstrainFillWidth(),
            _lineView.ConstrainTop(1.Px()),
            _lineView.ConstrainHeight(EstimatedCellViewHeight)
        );

        ContentView.SetHeight(LP.WrapContent);
    }

    /// <summary>
    /// The empty override keeps the base tile from adding right-side accessories to the divider.
    /// </summary>
    protected override void UpdateRightAccessories(ListItemAccessoryConfiguration[] accessories)
    {
    }
}
