/*
 * Tile configuration that wraps one button configuration; the parameterless constructor uses
 * TileIdentifier.SimpleButton.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class SimpleButtonTileConfiguration : ListItemTileConfiguration
	{
        public const string ButtonActivityIndicatorHostId = "button";

        public ButtonConfiguration ButtonConfiguration { get; set; }
        public SimpleButtonTileConfiguration() : base(TileIdentifier.SimpleButton) { }
        public SimpleButtonTileConfiguration(TileIdentifier identifier) : base(identifier) { }
	}
}
