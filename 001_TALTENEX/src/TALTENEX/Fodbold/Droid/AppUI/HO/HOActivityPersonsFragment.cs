/*
 * Shows the persons of one team activity as a sectioned list inside a pager. The constructor
 * builds an HOActivityPersonsViewModel from the activity and the team. Each resume asks that view
 * model to reload its person list. Once PersonsSorted has held a value, each change is redrawn
 * through FillView on the captured UI context. Tapping the sorting row opens the filter picker,
 * and tapping a team member opens a dialog with that person's details.
 */
using Android.App;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs;
using Microsoft.Maui.Media;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOActivityPersonsFragment : FragmentBase, IViewFor<HOActivityPersonsViewModel>
    {
        public new HOActivityPersonsViewModel ViewModel
        {
            get { return (HOActivityPersonsViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (HOActivityPersonsViewModel)value; }
        }

        public HOActivityPersonsFragment(TeamActivityPersonModel hoTeamActivity, HOTeamDTO hoTeam)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            UIFeatures = new[] { UIFeature.SectionedListView };

            ViewModel = new HOActivityPersonsViewModel(hoTeamActivity, hoTeam) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }



        /// <summary>
        /// Leaves ViewModel unset, so a view model has to be assigned before any member that
        /// dereferences it runs.
        /// </summary>
        public HOActivityPersonsFragment()
        {

        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();


            // SkipWhile drops only the leading nulls, so once a list has arrived, every later
            // value reaches FillView, null included. ObserveOn takes the context that is current
            // when this runs, so it needs a thread that has one, such as the UI thread.
            this.valueObservables.Add(this.ViewModel.WhenAnyValue(vm => vm.PersonsSorted)
                    .SkipWhile(x => x == null)
                    .ObserveOn(SynchronizationContext.Current!)
                    .Subscribe(x =>
                    {
                        ViewModel.FillView();
                    }));
        }

        public override void OnResume()
        {
            base.OnResume();
            // Fires the load on every resume, not just the first. The result comes back through
            // PersonsSorted and the subscription above.
            ViewModel.GetHOActivityPersonList.Execute().Subscribe();
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetupRX();
            InitView();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            this.ViewModel?.CleanUp();
        }

        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, ip => { ViewModel.SelectedListIndexPath = ip; }, UIFeatures);
          
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // The two checks are independent, so an item that matches both opens the filter picker
            // and the person dialog.
            if (listItem.CellIdentifier == TileIdentifier.SortingListItem.ToString())
                ViewModel.PickSearchFilter();

            if (listItem.Data is TeamActivityTeamMemberPersonModel ptm)
            {
                // The dialog's view model gets this view model's RuntimeID as
                // ActivityPersonsViewModelProviderId, along with the activity and team this list
                // was built for.
                var personContentView = new HOPersonContentView(Context!, ptm, ViewModel.HOActivity, ViewModel.Team) { ViewModel = { ActivityPersonsViewModelProviderId = this.ViewModel.RuntimeID } };
                var dlg = new FootballDialog<HOPersonContentView>("Person information", personContentView);
                dlg.Show();
                return;
            }
        }
    }
}
