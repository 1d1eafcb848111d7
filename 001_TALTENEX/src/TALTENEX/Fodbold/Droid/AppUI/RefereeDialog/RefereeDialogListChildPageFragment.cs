/*
 * Serves as one tab page inside the pager of RefereeDialogListFragment and shows a sectioned list.
 * Its view model is given the parent view model's RuntimeID as a provider id, plus a flag chosen
 * by tab index. User actions in the list flow back as property assignments: the selected index
 * path and section header collapse toggles are written to the view model.
 */
using Android.Views;
using ReactiveUI;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Communication;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.RefereeDialog;
using TALTENEX.Fodbold.BLL.ViewModels.Unions;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;

namespace TALTENEX.Fodbold.Droid.AppUI.RefereeDialog;

public class RefereeDialogListChildPageFragment : FragmentBase, IViewFor<RefereeDialogListChildPageViewModel>
{
    #region IViewFor

    public RefereeDialogListChildPageViewModel ViewModel
    {
        get => (RefereeDialogListChildPageViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (RefereeDialogListChildPageViewModel)value;
    }

    #endregion IViewFor

    #region Constructors

    /// <summary>
    /// The provider id is the parent list view model's RuntimeID, which ties this child to that
    /// model. Mode is PagerChild, and UIFeatures is set before the view model copies it.
    /// </summary>
    public RefereeDialogListChildPageFragment(string underlyingViewModelProviderId, bool showAllItems)
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        UIFeatures = new[]
        {
            UIFeature.SectionedListView,
        };

        ViewModel = new RefereeDialogListChildPageViewModel(underlyingViewModelProviderId, showAllItems)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    #endregion Constructors

    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // InitView comes before SetupRX, so the recycler view exists by the time reactive setup
        // runs.
        InitView();
        SetupRX();
    }

    #endregion Lifecycle

    #region Methods

    private void InitView()
    {
        // Each callback assigns the value it receives straight to the view model, so reactions to
        // selection and collapse live in the view model, not here.
        RecyclerView = RecyclerViewFactory.Add(SafeView
            , (x) => ViewModel.SelectedListIndexPath = x
            , (x) => ViewModel.SectionHeaderCollapseToggled = x
            , UIFeatures);
    }

    #endregion Methods
}
