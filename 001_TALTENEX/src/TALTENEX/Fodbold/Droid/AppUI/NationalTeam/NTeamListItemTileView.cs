/*
 * A list-item tile for national-team lists that keeps the base tile layout and setup but shows no
 * visual effect on touch-down.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam;

public class NTeamListItemTileView : ListItemTileView
{
    public NTeamListItemTileView(Context context, LocationListItemTileConfiguration configuration) : base(context, configuration)
    {
        TouchDownVisualEffect = TouchVisualEffect.None;

    }

    protected override void InitTile()
    {
        base.InitTile();

    }

}
