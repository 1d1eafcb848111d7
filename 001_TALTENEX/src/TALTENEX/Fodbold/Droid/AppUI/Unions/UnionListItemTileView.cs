/*
 * Adds a bottom-anchored group of action buttons, limited to two columns, to the common list-item
 * tile. InitTile builds the group once from the configuration's ActionButtonGroup. UpdateTile
 * fills in the base row content, then reattaches that group configuration, applies the two-column
 * limit again and refreshes the buttons with the row's index path.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using ControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;
using DataSet = AlreTor.BLL.DataSet;
using Media = AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.Unions;

public class UnionListItemTileView : CommonTiles.ListItemTileView
{
    public UnionListItemTileView(Android.Content.Context context, UnionListItemTileConfiguration configuration) : base(context, configuration)
    {
    }

    protected override void InitTile()
    {
        base.InitTile();
        var bbgConfig = ((UnionListItemTileConfiguration)Configuration).ActionButtonGroup;
        // The limit is written into the shared configuration object before the group is created,
        // so the group is laid out in at most two columns.
        bbgConfig.MaxColumns = 2;
        InitBottomAnchoredButtonGroup(bbgConfig);
    }

    public override void UpdateTile(string title, DataSet.TextRow[] detailTextRows, Media.ImageReference leftSideImage, bool rightSideChevron, object data, ControlConfiguration.ListItemAccessoryConfiguration[] rightAccessories, DataSet.IndexPath indexPath)
    {
        base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, rightAccessories, indexPath);

        var unionConfig = (UnionListItemTileConfiguration)Configuration;

        BottomAnchoredButtonGroup.Configuration = unionConfig.ActionButtonGroup;
        // The limit is set again because the group's configuration is reassigned from the tile
        // configuration on every update.
        BottomAnchoredButtonGroup.Configuration.MaxColumns = 2;
        BottomAnchoredButtonGroup.Update(indexPath);
    }
}
