/*
 * Shows the feedback menu as a list page on a red background, with its content supplied by
 * FeedbackViewModel. The constructor creates the view model and sets the page's look. OnFirstStart
 * adds the navigation buttons and calls SetupRX. The subscription added in SetupRXValueObservables
 * builds the header and list whenever PageHeaderItems becomes non-null. Tapping a row stores its
 * index on the view model, and OnListItemSelected either navigates or hands the item back to the
 * view model. OnDestroy lets the view model clean up.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.OS;
using Android.Text;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.About;
using TALTENEX.Fodbold.BLL.ViewModels.Internal;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.RuntimeLog;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.About;

public class FeedbackMenuFragment : FragmentBase, IViewFor<FeedbackViewModel>
{
    public FeedbackViewModel ViewModel
    {
        // The getter casts BaseViewModel, so it returns null while nothing is set and throws if
        // BaseViewModel holds another type.
        get => (FeedbackViewModel) BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        // The untyped IViewFor setter casts, so assigning a view model of any other type throws
        // InvalidCastException.
        set => ViewModel = (FeedbackViewModel) value;
    }

    public FeedbackMenuFragment()
    {
        Mode = PageMode.Normal;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

        StatusBarStyle = VisualAppearance.Light;
        
        AutoRevealPageTopBackgroundImage = false;

        UIFeatures = new UIFeature[] {UIFeature.SlimPageHeader, UIFeature.FlatListView};

        ViewModel = new FeedbackViewModel();
    }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // WhereNotNull drops null values, including a null initial value. ObserveOn with the
        // context captured at subscription time runs InitView on that context. The subscription is
        // stored in valueObservables.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x => InitView()));
    }

    protected override void OnFirstStart()
    {
        base.OnFirstStart();

        SetDefaultNavigationBarButtons();

        SetupRX();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ViewModel?.CleanUp();
    }

    private void InitView()
    {
        FillHeaderItems(ViewModel.PageHeaderItems, insertSpaceForButton: true);
        RecyclerView = RecyclerViewFactory.Add(SafeView, PageHeaderElementsContainer, 0, index =>
        {
            // The tapped row's position is stored as a row-only IndexPath on the view model.
            ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
        }, UIFeatures);
        RecyclerView.SetBackgroundColor(PageBackgroundColor);
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        // The item's NavigationIdentifier string is converted to the enum. None means the item has
        // no navigation target, so it falls through to the view model instead of to
        // NavigationUtils.
        var navigationIdentifier = listItem.NavigationIdentifier.ToEnum<NavigationIdentifier>();
        
        if(navigationIdentifier != NavigationIdentifier.None)
        {
            NavigationUtils.NavigateOrLogIn(navigationIdentifier);
            return;
        }
        
        ViewModel.OnAssociatedListItemSelected(listItem);
    }
}
