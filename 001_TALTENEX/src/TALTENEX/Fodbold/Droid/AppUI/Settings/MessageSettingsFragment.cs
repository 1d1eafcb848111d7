/*
 * Shows message settings as a sectioned list inside a pager, and passes row selections and
 * section-header toggles to its view model. The constructor sets page mode, background and UI
 * features before it creates the view model, which takes them over. When the view loads, the list
 * is built, then SetupRX runs.
 */
using Android.Content.Res;
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Settings;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.Settings;

public class MessageSettingsFragment : FragmentBase, IViewFor<MessageSettingsViewModel>, IViewFor, IActivatableView
{
    public new MessageSettingsViewModel ViewModel
    {
        get => (MessageSettingsViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        // A value of any other type throws InvalidCastException here, while null passes through.
        set => ViewModel = (MessageSettingsViewModel)value;
    }

    public MessageSettingsFragment()
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        AddUIFeatures(UIFeature.SectionedListView);

        // Mode and UIFeatures are read here, so they must be set above first.
        ViewModel = new MessageSettingsViewModel
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        InitView();
        SetupRX();
    }

    private void InitView()
    {
        // Row taps store the index path and header taps store the section index on the view model.
        RecyclerView = RecyclerViewFactory.Add(
            SafeView,
            ip => ViewModel.SelectedListIndexPath = ip,
            index => ViewModel.SectionHeaderCollapseToggled = index,
            UIFeatures);
    }
}
