/*
 * Shows the info tab of an HO team activity as a sectioned list inside the activity pager. The
 * list is built in ViewDidLoad, and each list selection is written back to the view model as
 * SelectedListIndexPath. On the first resume it either runs HasTeamCardAccess, when the activity
 * has a match or a competition with matches, or builds the tiles directly. Any later resume
 * reloads the activity if the view model was flagged dirty. Selecting the conflict item opens a
 * conflict-handling page, which reloads the activity when the conflict is handled.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.UI;
using System;
using System.Reactive;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOActivityInfoFragment : FragmentBase, IViewFor<HOActivityInfoViewModel>
    {
        public new HOActivityInfoViewModel ViewModel
        {
            get => (HOActivityInfoViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOActivityInfoViewModel)value;
        }

        #region Constructors

        /// <summary>
        /// Sets Mode and UIFeatures before creating the view model, because the view model copies
        /// both when it is built.
        /// </summary>
        public HOActivityInfoFragment(TeamActivityPersonModel hoTeamActivity, HOTeamDTO hoTeam)
        {
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            UIFeatures = new[]
            {
                UIFeature.SectionedListView
            };

            ViewModel = new HOActivityInfoViewModel(hoTeamActivity, hoTeam)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        public HOActivityInfoFragment()
        {
        }

        #endregion
        /// <summary>
        /// Reloads the activity only when IsDirty is set, then clears the flag so the next resume
        /// skips the reload. The command starts when its result is subscribed, and the result
        /// itself is discarded.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (ViewModel.IsDirty)
            {
                ViewModel.GetHOTeamActivity.Execute().Subscribe();
                ViewModel.IsDirty = false;
            }
        }

        protected override void OnFirstResume()
        {
            base.OnFirstResume();

            // A match counts only when its Id is above 0; a competition counts only when its
            // MatchList has at least one entry. Either case runs the team-card access check, and
            // every other activity goes straight to InitTiles.
            if (ViewModel.HOTeamActivity.Match != null && ViewModel.HOTeamActivity.Match.Id > 0)
            {
                ViewModel.HasTeamCardAccess.Execute().Subscribe();
            }
            else if (ViewModel.HOTeamActivity.Competition != null && ViewModel.HOTeamActivity.Competition.MatchList.NotNullAndAny())
            {
                ViewModel.HasTeamCardAccess.Execute().Subscribe();
            }
            else
            {
                ViewModel.InitTiles();
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();

            SetupRX();
        }

        /// <summary>
        /// Releases the view model's resources when the page closes; the null check covers a
        /// fragment whose view model was never set.
        /// </summary>
        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            ViewModel?.CleanUp();
        }

        #region Private methods

        private void InitView()
        {
            // Create RecyclerView
            RecyclerView = RecyclerViewFactory.Add(SafeView,
                (ip) =>
                {
                    ViewModel.SelectedListIndexPath = ip;
                },
                UIFeatures);
        }

        #endregion

        /// <summary>
        /// Only the item with identifier "ConflictItem" gets special handling here. All other
        /// selections go only to the base handler.
        /// </summary>
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            base.OnListItemSelected(listItem);

            if (listItem.Identifier == "ConflictItem")
            {
                new HOTeamActivityConflictHandlingFragment(ViewModel.HOTeamActivity.Id, ViewModel.HOTeamActivity.ConflictText)
                {
                    // Re-runs GetHOTeamActivity once the conflict is handled, so the info list
                    // shows the updated activity.
                    ConflictHandled = () => ViewModel.GetHOTeamActivity.Execute().Subscribe()
                }.Present();
            }
        }
    }

}
