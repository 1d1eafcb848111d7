using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// What one tile of a page (a header, a tab bar, a list row) shows: the cell type that builds it,
/// its texts and background, the object it stands for (Payload) and its control configuration
/// (Extras).
/// </summary>
public partial class TileModel
{
    /// <summary>
    /// The name of the TileIdentifier the tile factory builds the cell from.
    /// </summary>
    public string CellIdentifier { get; set; }

    public string Title { get; set; }

    public string Subtitle { get; set; }

    /// <summary>
    /// Styled text shown below the subtitle.
    /// </summary>
    public AttributedTextItem[] SupplementaryText { get; set; }

    public ColorInfo CellBackgroundColor { get; set; }

    public object Payload { get; set; }

    /// <summary>
    /// The tile's configuration (a header or tab bar configuration), or a plain text for the
    /// no-data row.
    /// </summary>
    public object Extras { get; set; }

    /// <summary>
    /// Always present, off and disabled until a caller turns it on.
    /// </summary>
    public ActivityIndicatorModel ActivityIndicator { get; } = new ActivityIndicatorModel();
}
