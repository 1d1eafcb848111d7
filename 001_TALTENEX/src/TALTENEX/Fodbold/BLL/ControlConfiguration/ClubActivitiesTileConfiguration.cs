/*
 * Tile configuration for a club activity list item. It carries the ClubActivityDTO to show and a
 * ShowPerson flag, and has only the base constructor that takes an identifier.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class ClubActivitiesTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        public ClubActivityDTO Activity { get; set; }
        public bool ShowPerson { get; set; }
        #endregion

        #region Computed properties
        #endregion

        #region ctor
        public ClubActivitiesTileConfiguration(TileIdentifier identifier) : base(identifier)
        {
        }
        #endregion
    }
}
