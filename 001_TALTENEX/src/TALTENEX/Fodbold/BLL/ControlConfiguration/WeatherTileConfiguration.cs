/*
 * Configures a weather list item tile and carries a match id and a pool id; the given identifier
 * is passed to the base unchanged.
 */
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class WeatherTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        #endregion
        #region Ctor(s)
        public WeatherTileConfiguration(TileIdentifier identifier) : base(identifier)
        {

        }
        #endregion
    }
}
