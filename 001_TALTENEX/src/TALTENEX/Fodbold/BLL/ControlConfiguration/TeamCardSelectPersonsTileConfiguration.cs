/*
 * Tile configuration with no members of its own; both constructors pass the identifier and the
 * optional cell background colour to the base class.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TeamCardSelectPersonsTileConfiguration : ListItemTileConfiguration
    {
        public TeamCardSelectPersonsTileConfiguration(TileIdentifier identifier) : base(identifier) { }
        public TeamCardSelectPersonsTileConfiguration(TileIdentifier identifier, AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor)
            : base(identifier, cellBackgroundColor) { }
    }
}
