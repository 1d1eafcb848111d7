using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// One row of a flat or sectioned list: where it stands (Index, IndexPath, Section), what happens
/// on a tap and how the row cell is dressed.
/// </summary>
public partial class ListItemModel : TileModel
{
    /// <summary>
    /// The row's position counted over the whole list, across sections.
    /// </summary>
    public int Index { get; set; }

    public IndexPath IndexPath { get; set; }

    /// <summary>
    /// Null in a flat list.
    /// </summary>
    public SectionInfo Section { get; set; }

    public string Identifier { get; set; }

    /// <summary>
    /// The name of a NavigationIdentifier the row opens, if any.
    /// </summary>
    public string NavigationIdentifier { get; set; }

    /// <summary>
    /// The row's object: the same as its Payload (what the list factory wraps).
    /// </summary>
    public object Data
    {
        get => Payload;
        set => Payload = value;
    }

    public Action ClickAction { get; set; }

    /// <summary>
    /// Called with the row (or, for a detail row, the detail's attachment) when it is picked.
    /// </summary>
    public Action<object> ItemSelected { get; set; }

    public bool ShowChevron { get; set; }

    /// <summary>
    /// Null leaves the touch effect to the tile configuration.
    /// </summary>
    public bool? ShowVisualClickEffect { get; set; }

    public ColorInfo TileContentBackgroundColor { get; set; }

    /// <summary>
    /// The row's place in a visual group of rows (top, middle, bottom), or none.
    /// </summary>
    public CellGroupStyle CellGroupStyle { get; set; }

    public int? CellGroupStyleTopPadding { get; set; }

    /// <summary>
    /// Detail lines shown under the title.
    /// </summary>
    public TextRow[] TextDetails { get; set; }

    public int PresetCellHeight { get; set; }

    /// <summary>
    /// Marks the row that asks for the next page of a list.
    /// </summary>
    public bool IsFetchForwardItem { get; set; }

    public bool DidPressListItemAccessoryView { get; set; }

    /// <summary>
    /// Null unless the list offers selection of its rows.
    /// </summary>
    public SelectorModel ListSelector { get; set; }

    /// <summary>
    /// Controls drawn before the title and after the detail lines; null draws none.
    /// </summary>
    public ListItemAccessoryConfiguration[] LeftAccessories { get; set; }

    public ListItemAccessoryConfiguration[] RightAccessories { get; set; }

    /// <summary>
    /// The first right accessory with the given identifier; null when there is none.
    /// </summary>
    public ListItemAccessoryConfiguration GetRightAccessory(string identifier)
        => RightAccessories?.FirstOrDefault(x => x != null && x.Identifier == identifier);

    /// <summary>
    /// Shared with the row's view to expand and collapse its extra content; null when the row
    /// has none.
    /// </summary>
    public ExpandableContentConfiguration.Broker ExpandableContentBroker { get; set; }

    /// <summary>
    /// Numbers the rows of a flat list: Index and IndexPath row are the position, section 0.
    /// </summary>
    public static void AlignIndexes(List<ListItemModel> list)
    {
        if (list == null)
        {
            return;
        }

        for (var i = 0; i < list.Count; i++)
        {
            list[i].Index = i;
            list[i].IndexPath = IndexPath.FromRowSection(i, 0);
        }
    }

    /// <summary>
    /// Numbers the rows of a sectioned list: Index runs on across sections, IndexPath restarts its
    /// row at each section.
    /// </summary>
    public static void AlignIndexes(List<List<ListItemModel>> sections)
    {
        if (sections == null)
        {
            return;
        }

        var index = 0;
        for (var section = 0; section < sections.Count; section++)
        {
            var rows = sections[section];
            if (rows == null)
            {
                continue;
            }

            for (var row = 0; row < rows.Count; row++)
            {
                rows[row].Index = index++;
                rows[row].IndexPath = IndexPath.FromRowSection(row, section);
            }
        }
    }
}
