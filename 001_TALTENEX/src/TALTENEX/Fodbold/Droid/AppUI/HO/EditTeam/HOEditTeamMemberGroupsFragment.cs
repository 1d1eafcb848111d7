/*
 * Lists a team's member groups as a sectioned list. The constructor builds the view model from the
 * team; ViewDidLoad creates the recycler view first and then calls SetupRX. Row taps and section
 * header toggles are passed to the view model as SelectedListIndexPath and
 * SectionHeaderCollapseToggled, which handles what happens next.
 */
#region Using
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    public class HOEditTeamMemberGroupsFragment : FragmentBase, IViewFor<HOEditTeamMemberGroupsViewModel>
    {
        #region Properties
        /// <summary>
        /// The getter casts BaseViewModel, so it throws if another view model type was stored and
        /// yields null while unset.
        /// </summary>
        public new HOEditTeamMemberGroupsViewModel ViewModel { get => (HOEditTeamMemberGroupsViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMemberGroupsViewModel)value; }
        #endregion
        #region Init
        public HOEditTeamMemberGroupsFragment(HOTeamDTO hoTeam)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.SectionedListView);

            // UIFeatures is assigned after AddUIFeatures, so the view model sees the sectioned
            // list feature.
            ViewModel = new HOEditTeamMemberGroupsViewModel(hoTeam)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Leaves ViewModel unset; the list callbacks would then fail.
        /// </summary>
        public HOEditTeamMemberGroupsFragment()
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
            // section header whose collapse state was toggled.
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
