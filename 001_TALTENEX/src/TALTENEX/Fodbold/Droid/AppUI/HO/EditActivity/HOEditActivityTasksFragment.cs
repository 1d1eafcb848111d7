/*
 * Shows an activity's team tasks as a sectioned list inside a pager. The constructor that takes a
 * provider id creates the view model, passing it this page's mode and UI features. Loading the
 * view builds the list. The first resume fetches the tasks, and closing the page tells the view
 * model to clean up. Tapping a row stores its index path on the view model.
 */
using Android.Runtime;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System;
using System.Reactive.Disposables;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity
{
    public class HOEditActivityTasksFragment : FragmentBase, IViewFor<HOEditActivityTasksViewModel>
    {
        public new HOEditActivityTasksViewModel ViewModel
        {
            get => (HOEditActivityTasksViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOEditActivityTasksViewModel)value;
        }

        public HOEditActivityTasksFragment(string underlyingViewModelProviderId)
        {
            // Mode and features are set before the view model is created, so it receives the same
            // values.
            this.Mode = PageMode.PagerChild;
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            this.UnsubscribeValueObservablesOnDisappear = false;
            this.UIFeatures = new UIFeature[] { UIFeature.SectionedListView };
            this.ViewModel = new HOEditActivityTasksViewModel(underlyingViewModelProviderId) { PageMode = this.Mode, AssociatedUIFeatures = this.UIFeatures };
        }

        /// <summary>
        /// Leaves ViewModel unset. That is why ViewWillClose uses a null check before cleaning up.
        /// </summary>
        public HOEditActivityTasksFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            this.InitView();
            this.SetupRX();
        }

        protected override void OnFirstResume()
        {
            base.OnFirstResume();

            // A ReactiveUI command's Execute runs only once subscribed, so Subscribe starts the
            // fetch. The result is discarded, and this runs on the first resume only.
            _ = this.ViewModel.GetTeamTasksList.Execute().Subscribe();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            // Called before the page goes away so the view model can release what it holds.
            this.ViewModel?.CleanUp();
        }

        private void InitView()
        {
            this.RecyclerView = RecyclerViewFactory.Add(this.SafeView, delegate (AlreTor.BLL.DataSet.IndexPath ip)
            {
                // A selection only records the index path; the view model decides what it means.
                this.ViewModel.SelectedListIndexPath = ip;
            }, this.UIFeatures);
        }
    }
}
