/*
 * Draws a solid or dashed horizontal line as a standalone tile based on TileViewBase, with no
 * title and no accessories. Everything is built in the constructor from the
 * ListDividerConfiguration: the cell height equals the line thickness, the cell spacing is zero,
 * and the backgrounds are transparent.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.CurrentPlatform.Factories.ShapeFactory;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

public class ListDividerTileView : TileViewBase
{
    private ListDividerConfiguration _configuration;
    private LineView _lineView;

    public ListDividerTileView(Context context, ListDividerConfiguration configuration) : base(context)
    {
        _configuration = configuration;
        // The line thickness in pixels is both the estimated cell height and the line's height
        // constraint.
        EstimatedCellViewHeight = configuration.LineThickness.Px();
        CellSpacing = 0;
        // This tile's own padding; the shared BaseCellPadding of other tiles is left as it is.
        CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
        CellViewCornerRadius = 0;
        ContentView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        (ContentView.Parent as Android.Views.View)!.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);

        // The line width is the screen width minus the horizontal padding set just above.
        var width = Screen.Width - (CellPadding.Left + CellPadding.Right);

        // Line view
        _lineView = _configuration.IsDashed
            ? new LineView(Context, width, EstimatedCellViewHeight, 4.Px(), 4.Px(), _configuration.LineColor.NativeColor())
            : new LineView(Context, width, EstimatedCellViewHeight, _configuration.LineColor.NativeColor());

        ContentView.AddViewWithId(_lineView);
        // The line fills the width, is offset 1 pixel from the top, and is fixed to the line
        // thickness.
        ANLayoutConstraints.Activate
        (
            _lineView.ConstrainFillWidth(),
            _lineView.ConstrainTop(1.Px()),
            _lineView.ConstrainHeight(EstimatedCellViewHeight)
        );
    }
}
