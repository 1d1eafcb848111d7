/*
 * Configures a list item tile that shows one two-column text row, with its tile identifier fixed
 * to TwoColumnTableListItem.
 */
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TwoColumnTextListItemTileConfiguration : ListItemTileConfiguration
    {
        public TwoColumnTextListItemTileConfiguration() : base(TileIdentifier.TwoColumnTableListItem)
        {
        }

        /// <summary>
        /// Passes the color to the base constructor, which overrides the transparent cell
        /// background default.
        /// </summary>
        public TwoColumnTextListItemTileConfiguration(ColorInfo cellBackgroundColor) : base(TileIdentifier.TwoColumnTableListItem, cellBackgroundColor)
        {
        }

        #region Properties
        /// <summary>
        /// Starts as a parameterless TwoColumnTextConfiguration, so it has a GUID identifier and a
        /// 0.5/0.5 split; Spacing defaults to 10.
        /// </summary>
        public TwoColumnTextConfiguration TextConfiguration { get; set; } = new TwoColumnTextConfiguration();
        public float Spacing { get; set; } = 10f;
        #endregion
    }
}
