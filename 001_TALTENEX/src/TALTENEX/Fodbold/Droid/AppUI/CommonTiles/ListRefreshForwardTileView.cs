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
            // The title and chevron are set here: the fuller overload hands back to this one through the base tile.
            SetFontsIfNeeded();
            UpdateLabelText(title, (string)null);
            UpdateRightSideChevron(true);
            ContentView.ApplyDefaultConstraintSetIfNeeded();
        }
    }
}
