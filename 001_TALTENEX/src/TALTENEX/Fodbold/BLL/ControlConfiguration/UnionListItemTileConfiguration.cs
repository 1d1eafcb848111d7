/*
 * Configures a list item tile under whichever identifier it is given, adding an optional group of
 * action buttons.
 */
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class UnionListItemTileConfiguration : ListItemTileConfiguration
    {
        #region Properties
        public ButtonGroupConfiguration ActionButtonGroup { get; set; }
        #endregion

        #region Ctor(s)
        public UnionListItemTileConfiguration(TileIdentifier identifier) : base(identifier)
        {

        }
        #endregion
    }
}
