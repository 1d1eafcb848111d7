/*
 * Tile configuration that attaches a team formation view model and a team side to a list item; the
 * ft alias shortens the view model namespace.
 */
using ft = TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TeamFormationTileConfiguration : ListItemTileConfiguration
    {
        public TeamFormationTileConfiguration(TileIdentifier identifier) : base(identifier) { }
        public TeamFormationTileConfiguration(TileIdentifier identifier, AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor)
            : base(identifier, cellBackgroundColor) { }

        public ft.TeamFormationViewModel AttachedTeamFormationViewModel { get; set; }
		public TeamSide Side { get; set; }
    }
}
