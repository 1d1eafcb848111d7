/*
 * A list tile for an ad slot, with one flag to drop vertical padding.
 */
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class GoogleAdsListItemTileConfiguration : ListItemTileConfiguration
	{
		/// <summary>
		/// False by default, so vertical padding is kept unless this is set.
		/// </summary>
		public bool NoVerticalPadding { get; set; }

		public GoogleAdsListItemTileConfiguration(TileIdentifier identifier) : base( identifier )
		{
		}
	}
}
