/*
 * Shows the members of one team member group as a sectioned list. The constructor builds the view
 * model from the group, and ViewDidLoad creates the recycler view before SetupRX. The subscription
 * runs GetTeamMemberList each time TeamMemberGroup becomes non-null, including when the parent
 * edit page assigns the group later. Row taps and section header toggles are written to view model
 * properties.
 */
#region Using
using System;
using System.Reactive.Linq;
using System.Threading;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    public class HOEditTeamMemberGroupPlayersFragment : FragmentBase, IViewFor<HOEditTeamMemberGroupPlayersViewModel>
    {
        #region Properties
        /// <summary>
        /// The getter casts BaseViewModel, so it throws if another view model type was stored and
        /// yields null while unset.
        /// </summary>
        public new HOEditTeamMemberGroupPlayersViewModel ViewModel { get => (HOEditTeamMemberGroupPlayersViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMemberGroupPlayersViewModel)value; }
        #endregion
        #region Init
        public HOEditTeamMemberGroupPlayersFragment(TeamMemberGroupModel teamMemberGroup)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.SectionedListView);

            // UIFeatures is assigned after AddUIFeatures, so the view model sees the sectioned
            // list feature.
            ViewModel = new HOEditTeamMemberGroupPlayersViewModel(teamMemberGroup)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Leaves ViewModel unset; SetupRXValueObservables reads it.
        /// </summary>
        public HOEditTeamMemberGroupPlayersFragment()
        {}

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Null groups are filtered out, so a page created without a group loads nothing until
            // one is assigned. Execute returns a cold observable, so the empty Subscribe is what
            // actually starts the load; each new non-null group starts another load.
            valueObservables.Add(ViewModel
                                 .WhenAnyValue(vm => vm.TeamMemberGroup)
                                 .WhereNotNull()
                                 .ObserveOn(SynchronizationContext.Current)
                                 .Subscribe(x =>
                                 {
                                     ViewModel.GetTeamMemberList.Execute().Subscribe();
                                 }));
        }
        #endregion
        #region Lifecycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The list view is created before SetupRX triggers the first load.
            InitView();
            SetupRX();
        }
        #endregion
        #region List view

        void InitView()
        {
            // Tapped index paths and toggled section indexes go straight to the view model, which
            // reacts to them.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (ip)=>
            {
                ViewModel.SelectedListIndexPath = ip;
            }, (index)=>
            {
                ViewModel.SectionHeaderCollapseToggled = index;
            }, UIFeatures);
        }

        #endregion
    }
}
