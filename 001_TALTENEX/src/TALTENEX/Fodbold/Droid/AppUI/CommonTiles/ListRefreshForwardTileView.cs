using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    /// <summary>
    /// The list row that loads the next page of a list when tapped: its title with a chevron. Swipe
    /// actions leave it alone.
    /// </summary>
    public class ListRefreshForwardTileView : ListItemTileView
    {
        public ListRefreshForwardTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        public override void UpdateTile(string title, object data)
        {
            UpdateTile(title, (string)null, null, true, data, null);
        }
    }
}
