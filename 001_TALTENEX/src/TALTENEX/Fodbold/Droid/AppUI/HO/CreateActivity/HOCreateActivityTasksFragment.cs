/*
 * Shows the last wizard step, a flat list of team tasks, as a pager child whose view model is
 * built from the parent page's RuntimeID. The list is fetched by running GetTeamTasksList once the
 * recycler view is set. Tapping a row stores its index as SelectedListIndexPath, and the view
 * model is cleaned up when the view closes.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using System.Reactive.Linq;
using IndexPath = AlreTor.BLL.DataSet.IndexPath;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.CreateActivity;

public class HOCreateActivityTasksFragment : FragmentBase, IViewFor<HOCreateActivityTasksViewModel>
{
    public HOCreateActivityTasksViewModel ViewModel
    {
        get { return (HOCreateActivityTasksViewModel)BaseViewModel; }
        set { BaseViewModel = value; }
    }

    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        set { ViewModel = (HOCreateActivityTasksViewModel)value; }
    }


    public HOCreateActivityTasksFragment(string underlyingViewModelProviderId)
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

        UnsubscribeValueObservablesOnDisappear = false;

        UIFeatures = new[]
        {               
            UIFeature.FlatListView,
            UIFeature.FloatingArea
        };           

        ViewModel = new(underlyingViewModelProviderId)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }


    /// <summary>
    /// Parameterless constructor, as Android needs when it recreates a fragment; it leaves
    /// ViewModel unset.
    /// </summary>
    public HOCreateActivityTasksFragment()
    {

    }


    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView(); 
        
        SetupRX();
       
    }


    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();

        // Fetching waits for this hook, which comes after InitView in ViewDidLoad has created the
        // recycler view.
        ViewModel.GetTeamTasksList.Execute().Subscribe();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        ViewModel.CleanUp();
    }

    private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, index =>
        {
            // The tapped position is turned into an index path with IndexPath.FromRow and handed
            // to the view model.
            ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
        }, UIFeatures);
    }
}
