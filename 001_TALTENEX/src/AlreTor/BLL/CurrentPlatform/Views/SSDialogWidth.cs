/*
 * Named dialog widths, ordered from Full down to Narrow; no pixel sizes are defined here.
 */
namespace AlreTor.BLL.CurrentPlatform.Views;

public enum SSDialogWidth {
    Full,
    Wide,
    Medium,
    Normal,
    Narrow
}
