using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// The row shown when a list has no data: its description (Extras), an optional illustration and
/// an optional call-to-action button.
/// </summary>
public class NoDataDescriptionListItemModel : ListItemModel
{
    public ButtonConfiguration CallToActionButton { get; set; }

    public NoDataIllustration Illustration { get; set; }
}
