/*
 * Adds no members; both constructors pass the identifier, and optionally the cell background
 * color, straight to ListItemTileConfiguration.
 */
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PassportImagesProfileTileConfiguration : ListItemTileConfiguration
	{
		public PassportImagesProfileTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public PassportImagesProfileTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}
	}
}
