/*
 * List-item tile that wraps a TabularTextConfiguration and adds a top margin and raw vertical
 * spacing. The wrapped configuration is created by default. Both constructors use
 * TileIdentifier.TabularTextListItem.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TabularTextListItemTileConfiguration : ListItemTileConfiguration
    {
        public TabularTextConfiguration TextConfiguration { get; set; } = new TabularTextConfiguration();

        public float TopMargin { get; set; }
        public float VerticalSpacingRaw { get; set; }

        public TabularTextListItemTileConfiguration() : base(TileIdentifier.TabularTextListItem) { }

        public TabularTextListItemTileConfiguration(AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor) : base(TileIdentifier.TabularTextListItem, cellBackgroundColor) { }
    }
}
