/*
 * Shows the settings form for a team member group inside a nested scroll view. It can start either
 * from an existing group or, when none exists yet, from a team id and club GUID, each giving the
 * matching view model constructor. ViewDidLoad builds and styles the scroll view, asks the view
 * model to create its tiles, and then calls SetupRX.
 */
#region Using
using System;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Lifecycle;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    public class HOEditTeamMemberGroupSettingsFragment : FragmentBase, IViewFor<HOEditTeamMemberGroupSettingsViewModel>
    {
        #region Properties
        public new HOEditTeamMemberGroupSettingsViewModel ViewModel { get => (HOEditTeamMemberGroupSettingsViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMemberGroupSettingsViewModel)value; }
        #endregion
        #region Init
        /// <summary>
        /// Used for an existing group; both constructors set the same mode, background and scroll
        /// view feature.
        /// </summary>
        public HOEditTeamMemberGroupSettingsFragment(TeamMemberGroupModel teamMemberGroup)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.ScrollView);

            ViewModel = new HOEditTeamMemberGroupSettingsViewModel(teamMemberGroup)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Used when no group exists yet; the view model receives only the team id and club GUID.
        /// </summary>
        public HOEditTeamMemberGroupSettingsFragment(int teamId, Guid clubId)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeatures(UIFeature.ScrollView);

            ViewModel = new HOEditTeamMemberGroupSettingsViewModel(teamId, clubId)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Leaves ViewModel unset, so InitView would fail on InitTiles.
        /// </summary>
        public HOEditTeamMemberGroupSettingsFragment()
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
        #region Scroll view

        void InitView()
        {
            // The nested variant is used because this page sits inside a pager; ScrollView must be
            // assigned and styled before InitTiles is called.
            ScrollView = ScrollViewFactory.AddNested(SafeView);
            ScrollView.Alpha = 1f;
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

            // Called only after the scroll view exists, on every ViewDidLoad.
            ViewModel.InitTiles();
        }
        #endregion
    }
}
