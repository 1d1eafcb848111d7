/*
 * Lists a team's members as a sectioned list and opens an edit dialog for a tapped member. The
 * constructor builds the view model from the team, and ViewDidLoad creates the recycler view
 * before SetupRX. Row taps and section header toggles are stored on the view model, while
 * OnListItemSelected handles the rows whose data is a TeamMemberModel by showing a dialog built
 * from the team and that member.
 */
#region Using
using System.Reactive.Linq;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    public class HOEditTeamMembersFragment : FragmentBase, IViewFor<HOEditTeamMembersViewModel>
    {
        #region Properties
        /// <summary>
        /// The getter casts BaseViewModel, so it throws if another view model type was stored and
        /// yields null while unset.
        /// </summary>
        public new HOEditTeamMembersViewModel ViewModel { get => (HOEditTeamMembersViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMembersViewModel)value; }
        #endregion
        #region Init
        public HOEditTeamMembersFragment(HOTeamDTO hoTeam)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.SectionedListView);

            // UIFeatures is assigned after AddUIFeatures, so the view model sees the sectioned
            // list feature.
            ViewModel = new HOEditTeamMembersViewModel(hoTeam)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Leaves ViewModel unset; both the list callbacks and the dialog read it.
        /// </summary>
        public HOEditTeamMembersFragment()
        {}
        #endregion
        #region Lifecycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
        }
        #endregion
        #region List view

        void InitView()
        {
            // The first callback receives the tapped row's index path, the second the index of the
            // toggled section header.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (ip)=>
            {
                ViewModel.SelectedListIndexPath = ip;
            }, (index)=>
            {
                ViewModel.SectionHeaderCollapseToggled = index;
            }, UIFeatures);
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // Rows whose data is not a TeamMemberModel, such as other row kinds in the list, are
            // ignored here.
            if (listItem.Data is TeamMemberModel player)
            {
                // Edit team member
                var content = new iOS.AppUI.HO.Dialogs.HOEditTeamMemberContentView(Context!, ViewModel.HOTeam, player);
                // The dialog is typed to its content view and receives a fixed title and that
                // content.
                var dialog = new AppUI.Controls.FootballDialog<iOS.AppUI.HO.Dialogs.HOEditTeamMemberContentView>("Spiller information", content);
                dialog.Show();
            }
        }
        #endregion
    }
}
