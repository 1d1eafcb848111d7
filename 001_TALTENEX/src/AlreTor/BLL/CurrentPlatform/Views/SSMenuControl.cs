namespace AlreTor.BLL.CurrentPlatform.Views;

using Android.Content;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.MenuControl;

/// <summary>
/// The menu control (tab bar, segmented control, floating and grid menus): a layout whose items
/// are the item models of its view model.
/// </summary>
public partial class SSMenuControl : FrameLayout
{
    public SSMenuControl(Context context) : base(context)
    {
    }

    public SSMenuControlViewModel ViewModel { get; set; } = new SSMenuControlViewModel();

    /// <summary>
    /// While false, item changes are applied without animation.
    /// </summary>
    public bool AnimateChangesEnabled { get; set; } = true;

    public bool IsBuilt { get; private set; }

    public void AddItem(SSMenuControlItemModel item)
    {
        ViewModel.ItemModels.Add(item);
    }

    public void Build()
    {
        IsBuilt = true;
    }

    /// <summary>
    /// Makes the menu visible; animated and delay (milliseconds) only affect how it appears.
    /// </summary>
    public void Show(bool animated, int delay)
    {
        Visibility = ViewStates.Visible;
    }
}
