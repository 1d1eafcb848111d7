/*
 * Shows a team card as a sectioned list page backed by a TeamCardDisplayViewModel built from the
 * opponent flag and the team card id. The constructor picks colours and header settings by page
 * mode. On load the list view is created, then Rx bindings are set up. List selections flow back
 * into the view model, and closing the page cleans the view model up. Player-attribute edit
 * interactions arriving through the Rx interaction hook open a separate edit fragment.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.TeamCard;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard
{
    public class TeamCardDisplayFragment : FragmentBase, IViewFor<TeamCardDisplayViewModel>
    {
        #region Properties    

        private TeamCardEditPlayerAttributesFragment _playerAttributesFragment;

        /// <summary>
        /// Typed view over the base class's view model; the cast throws if BaseViewModel holds a
        /// different type.
        /// </summary>
        public TeamCardDisplayViewModel ViewModel
        {
            get { return (TeamCardDisplayViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (TeamCardDisplayViewModel)value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Modes other than Normal and PagerChild keep the base class's colour and header defaults.
        /// The sectioned list feature is declared here, before ViewDidLoad builds the list from
        /// UIFeatures.
        /// </summary>
        public TeamCardDisplayFragment(BLL.PageMode mode, bool isOpponent, string teamCardViewModelId) : base()
        {
            Mode = mode;
            switch (Mode)
            {
                case BLL.PageMode.Normal:
                    PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    break;
                case BLL.PageMode.PagerChild:
                    PageBackgroundColor = BLL.Styling.StyleManager.AppColor.BackgroundGray.Color;
                    UnsubscribeValueObservablesOnDisappear = false;
                    break;
            }
            ViewModel = new TeamCardDisplayViewModel(isOpponent, teamCardViewModelId);
            UIFeatures = [BLL.UIFeature.SectionedListView];
        }

        /// <summary>
        /// Sets no mode or view model, so ViewModel is whatever BaseViewModel already holds.
        /// </summary>
        public TeamCardDisplayFragment() : base() { }

        #endregion

        #region Overrides

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            ViewModel?.CleanUp();
        }

        #endregion

        #region Functions

        private void InitView()
        {
            // Each tapped row's index path is written to the view model, which is how selections
            // reach it.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (indexPath) => { ViewModel.SelectedListIndexPath = indexPath; }, UIFeatures);
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // Only player-attribute interactions are handled; any other configuration is ignored.
            // The started edit fragment is kept in a field.
            if (configuration is TeamCardEditPlayerAttributesViewInteraction playerAttributesInteraction)
            {
                _playerAttributesFragment = TeamCardEditPlayerAttributesFragment.Start(playerAttributesInteraction);
            }
        }

        #endregion
    }
}
