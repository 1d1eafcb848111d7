// A place's list tile: the list tile with the location configuration's buttons (map, phone, match
// program) anchored at its bottom; an untitled tile shows the stadium it holds.
using System.Linq;
using Android.Content;
using AlreTor.BLL.DataSet;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using StadiumModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Stadium;
using StadiumExtended = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.StadiumExtended;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class LocationListItemTileView : ListItemTileView
    {
        public LocationListItemTileView(Context context, LocationListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();
            if (((LocationListItemTileConfiguration)Configuration).ActionButtonGroup is { } buttons)
                InitBottomAnchoredButtonGroup(buttons);
        }

        public override void UpdateTile(string title, TextRow[] detailTextRows, AlreTor.BLL.Media.ImageReference leftSideImage, bool rightSideChevron, object data, ListItemAccessoryConfiguration[] rightAccessories, IndexPath indexPath)
        {
            base.UpdateTile(title, detailTextRows, leftSideImage, rightSideChevron, data, rightAccessories, indexPath);
            // The buttons act on this row.
            if (BottomAnchoredButtonGroup != null && ((LocationListItemTileConfiguration)Configuration).ActionButtonGroup is { } buttons)
            {
                BottomAnchoredButtonGroup.Configuration = buttons;
                BottomAnchoredButtonGroup.Update(indexPath);
            }
        }

        /// <summary>
        /// The stadium's name as title and, for an extended stadium, its address and its zip and
        /// city as detail rows; any other data shows as its text.
        /// </summary>
        public void UpdateTile(object data, ListItemAccessoryConfiguration[] rightAccessories)
        {
            string title = data is StadiumModel stadium ? stadium.Name : data?.ToString();
            TextRow[] details = null;
            if (data is StadiumExtended extended)
            {
                details = new[] { extended.Address, $"{extended.Zip} {extended.City}".Trim() }
                    .Where(x => !string.IsNullOrWhiteSpace(x))
                    .Select(x => new TextRow(x))
                    .ToArray();
            }

            UpdateTile(title, details, null, false, data, rightAccessories);
        }
    }
}
