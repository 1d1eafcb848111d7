/*
 * A sorting list tile configuration holding InitialText; its identifier defaults to
 * SortingListItem, or a caller can supply one.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemSortingTileConfiguration
	public class ListItemSortingTileConfiguration : ListItemTileConfiguration
	{
		public string InitialText{get;set;}


		public ListItemSortingTileConfiguration() : base(BLL.TileIdentifier.SortingListItem)
		{

		}

		public ListItemSortingTileConfiguration(TileIdentifier identifier) : base(identifier)
		{

		}

	}
}
