/*
 * Hosts a list page shown as a pager child. The constructor creates the view model with the
 * fragment's mode and UI features. Loading the view builds the recycler view, whose row taps set
 * the view model's selected index path. Assigning the recycler view asks the view model to refresh
 * its items, and closing the view cleans the view model up.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.CreateActivity
{
  public class HOCreateActivityAccessFragment : FragmentBase, IViewFor<HOCreateActivityAccessViewModel>, IActivatableView
  {
    #region IViewFor

    public HOCreateActivityAccessViewModel ViewModel
    {
      // The view model is stored in the base class's BaseViewModel, so a value of any other type
      // stored there makes this cast throw InvalidCastException.
      get => (HOCreateActivityAccessViewModel) BaseViewModel;
      set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
      get => ViewModel;
      set => ViewModel = (HOCreateActivityAccessViewModel) value;
    }

    #endregion


    #region Constructor...

    public HOCreateActivityAccessFragment(string underlyingViewModelProviderId)
    {
      Mode = PageMode.PagerChild;
      PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
      UnsubscribeValueObservablesOnDisappear = false;
      UIFeatures = new[] { UIFeature.FlatListView, UIFeature.FloatingArea };
      // Mode and UIFeatures are set first so that the view model gets the same values the fragment
      // uses.
      ViewModel = new HOCreateActivityAccessViewModel(underlyingViewModelProviderId)
      {
        PageMode = Mode,
        AssociatedUIFeatures = UIFeatures
      };
    }

    //--------

    public HOCreateActivityAccessFragment()
    {
    }

    #endregion


    #region Overrides

    public override void ViewDidLoad()
    {
      base.ViewDidLoad();
      // InitView runs before SetupRX, so RecyclerView is already assigned when SetupRX runs.
      InitView();
      SetupRX();
    }

    //--------

    protected override void OnRecyclerViewSet()
    {
      base.OnRecyclerViewSet();
      ViewModel.UpdateListItems();
    }

    //--------

    protected override void ViewWillClose()
    {
      base.ViewWillClose();
      ViewModel.CleanUp();
    }

    #endregion


    #region Private / Internal

    private void InitView()
    {
      // Row taps arrive as a plain index and are stored as a row-only index path; for example,
      // tapping row 3 sets IndexPath.FromRow(3).
      RecyclerView = RecyclerViewFactory.Add(SafeView,
                                             index => ViewModel.SelectedListIndexPath = IndexPath.FromRow(index),
                                             UIFeatures);
    }

    #endregion
  }
}
