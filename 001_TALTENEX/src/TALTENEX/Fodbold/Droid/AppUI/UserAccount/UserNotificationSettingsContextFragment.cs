/*
 * Shows the notification settings for one NotificationContext as a child page of a pager, in a
 * sectioned list on a gray background. The constructor sets the page mode and features first,
 * because the view model copies them when it is built. ViewDidLoad then sets up the reactive
 * bindings, asks the view model for its data and creates the list. Tapping a row stores that row's
 * index path in the view model.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount;

public class UserNotificationSettingsContextFragment : FragmentBase, ReactiveUI.IViewFor<UserNotificationSettingsViewModel>
{
    #region IViewFor Implementation
    public UserNotificationSettingsViewModel ViewModel
    {
        get => (UserNotificationSettingsViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }
    object? ReactiveUI.IViewFor.ViewModel
    {
        get => ViewModel;
        // The cast throws InvalidCastException for any other view model type, while null passes
        // through unchanged.
        set => ViewModel = (UserNotificationSettingsViewModel)value!;
    }
    #endregion IViewFor Implementation

    public UserNotificationSettingsContextFragment(BLL.NotificationContext context)
    {
        Mode = BLL.PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        UnsubscribeValueObservablesOnDisappear = false;
        AddUIFeature(UIFeature.SectionedListView);

        // Mode and UIFeatures must already be set here, because the initializer copies their
        // current values.
        ViewModel = new UserNotificationSettingsViewModel(context, "")
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// This constructor creates no view model and sets no page options.
    /// </summary>
    public UserNotificationSettingsContextFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        SetupRX();
        ViewModel.GetData();

        InitView();
    }

    private void InitView()
    {
        // The callback stores the tapped row's index path as the view model's selection.
        RecyclerView = AppLogic.Factory.RecyclerViewFactory.Add(SafeView, ip => ViewModel.SelectedListIndexPath = ip, UIFeatures);
        RecyclerView.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
    }
}
