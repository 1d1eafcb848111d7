using TALTENEX.Fodbold.BLL.ControlConfiguration;
using ControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;
using DataSet = AlreTor.BLL.DataSet;
using Media = AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Stadium;

/// <summary>
/// A place's list row (a stadium or an address): its name, address lines and a row of buttons
/// (map, phone, matches) that act on this row.
/// </summary>
public class LocationListItemTileView : CommonTiles.ListItemTileView
{
    public LocationListItemTileView(Android.Content.Context context, LocationListItemTileConfiguration configuration) : base(context, configuration)
    {
    }

    protected override void InitTile()
    {
        base.InitTile();
        var buttons = ((LocationListItemTileConfiguration)Configuration).ActionButtonGroup;
        if (buttons != null)
            InitBottomAnchoredButtonGroup(buttons);
    }

    public override void UpdateTile(string title, DataSet.TextRow[] detailTextRows, Media.ImageReference leftSideImage, bool rightSideChevron, object data, ControlConfiguration.ListItemAccessoryConfiguration[] rightAccessories, DataSet.IndexPath indexPath)
    {
        base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, rightAccessories, indexPath);

        var buttons = ((LocationListItemTileConfiguration)Configuration).ActionButtonGroup;
        if (buttons != null && BottomAnchoredButtonGroup != null)
        {
            BottomAnchoredButtonGroup.Configuration = buttons;
            BottomAnchoredButtonGroup.Update(indexPath);
        }
    }
}
