using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.Model;

public partial class ListItemModel
{
    /// <summary>
    /// How the row's tile is built; the tile factory picks the tile by its TileIdentifier and
    /// reads the configuration as the tile's Extras.
    /// </summary>
    public TileConfigurationBase TileConfiguration
    {
        get => Extras as TileConfigurationBase;
        set => Extras = value;
    }

    /// <summary>
    /// The header shown above the row when it opens a section; null for no header.
    /// </summary>
    public ListSectionHeaderConfiguration SectionHeaderConfiguration { get; set; }
}
