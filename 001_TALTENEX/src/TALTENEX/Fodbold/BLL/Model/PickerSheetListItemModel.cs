using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// One choice of a picker sheet. Picking it calls ItemSelected with the item itself.
/// </summary>
public partial class PickerSheetListItemModel : ListItemModel
{
    public bool IsEnabled { get; set; } = true;

    public ImageReference LeftSideImage { get; set; }

    public float LeftIconAlpha { get; set; } = 1f;

    /// <summary>
    /// Shows the choice as the one currently made.
    /// </summary>
    public bool ShowSelected { get; set; }

    /// <summary>
    /// The "not chosen" choice: picking it clears the value.
    /// </summary>
    public bool IsNotChosenItem { get; set; }

    /// <summary>
    /// A new "not chosen" item on every read, so a payload set on one is not seen by others.
    /// </summary>
    public static PickerSheetListItemModel NotChosenItem => new PickerSheetListItemModel
    {
        Title = TXT.NotChosen,
        IsNotChosenItem = true
    };

    /// <summary>
    /// A new cancel item on every read; it does nothing but close the sheet.
    /// </summary>
    public static PickerSheetListItemModel CancelItem => new PickerSheetListItemModel
    {
        Title = TXT.Cancel
    };
}
