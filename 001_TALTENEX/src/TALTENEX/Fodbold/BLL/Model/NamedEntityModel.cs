using AlreTor.BLL.Media;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// A named thing shown in a form (a person, a club): its image, its name and detail lines.
/// </summary>
public partial class NamedEntityModel
{
    public ImageReference MainImage { get; set; }

    public string TitleText { get; set; }

    public AttributedTextItem[] DetailTexts { get; set; }

    /// <summary>
    /// Puts each detail text on a line of its own.
    /// </summary>
    public bool AutoInsertLinebreaks { get; set; }
}
