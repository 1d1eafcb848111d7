/*
 * Passport images club tile that adds only InfoText. Both constructors forward the identifier, and
 * optionally the background color, to the base class.
 */
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PassportImagesClubTileConfiguration : ListItemTileConfiguration
	{
		public PassportImagesClubTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public PassportImagesClubTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}


		public string InfoText { get; set; }
	}
}
