/*
 * Shows a pool's info page: the constructor builds the view model from the pool info and the
 * row-pool-team, then picks background, status bar style and header image by page mode. On load it
 * adds a segmented control and a list placed against it, and writes tapped rows into the view
 * model. Each time the page resumes with a comment that has visible characters, that comment is
 * recorded as seen and a "remove_badge_poolinfo" message is sent. Taps on sorting or info-box rows
 * are passed on to the view model.
 */
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using RxObs = System.Reactive.Linq.Observable;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SubViews;

public class PoolInfoFragment : FragmentBase, IViewFor<PoolInfoViewModel>
    {
        public new PoolInfoViewModel ViewModel
        {
            get => (PoolInfoViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PoolInfoViewModel)value;
        }

        public PoolInfoFragment(PageMode mode, PoolInfoDTO poolInfo, RowPoolTeamModel rowPoolTeam)
        {
        // The view model must be assigned before RowPoolTeam is set, because the getter casts
        // BaseViewModel and would otherwise return null.
        ViewModel = new PoolInfoViewModel(poolInfo);
            ViewModel.RowPoolTeam = rowPoolTeam;

            Mode = mode;

            // A mode other than Normal or PagerChild sets no background, status bar style or
            // header image in this constructor.
            switch (Mode)
            {
                case PageMode.Normal:

                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    break;

                case PageMode.PagerChild:

                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    break;
            }

            UIFeatures = [UIFeature.SectionedListView];
        }

        /// <summary>
        /// This constructor leaves ViewModel and Mode unassigned, and the other members read
        /// ViewModel, so a view model has to be assigned before the view loads.
        /// </summary>
        public PoolInfoFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // InitView runs before SetupRX, so the segmented control and list it creates already
            // exist when SetupRX is called.
            InitView();
            SetupRX();
        }

        private void InitView()
        {
            SegmentedControl = SegmentedControlFactory.Add(SafeView, ViewModel.SegmentedControlConfiguration);

            // These value observables must not be unsubscribed, since it is used in ViewModel, to handle transition opacity effect of page header:
            SegmentedControl.UnsubscribeValueObservablesOnRemove = false;

            // The list is given the segmented control and a 10 px value, and each tapped IndexPath
            // is stored in SelectedListIndexPath.
            RecyclerView = RecyclerViewFactory.Add(SafeView,
                                                   SegmentedControl,
                                                   10.Px(),
                                                   ((IndexPath ip) => ViewModel.SelectedListIndexPath = ip),
                                                   UIFeatures);
        }

        public override void OnResume()
        {
            base.OnResume();

            // A null-free but blank or whitespace-only comment skips both the record and the
            // message, so the badge stays.
            if (ViewModel.PoolInfo.Comment.HasVisibleCharacters())
            {
                // The record is keyed by the pool id converted to int and stores the comment text
                // beside it.
                SeenPoolInfo.Insert(ViewModel.PoolInfo.Id.ToInt(), ViewModel.PoolInfo.Comment);

                MessageBus.Current.SendMessage(true, "remove_badge_poolinfo");
            }
        }

        /// <summary>
        /// The two checks are separate ifs rather than else-if, and a row with any other cell
        /// identifier is ignored.
        /// </summary>
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            if (listItem.CellIdentifier == TileIdentifier.SortingListItem.ToString())
            {
                ViewModel.PickPlayerStatSearchFilter();
            }

            if (listItem.CellIdentifier == TileIdentifier.InfoBoxTileView.ToString())
            {
                ViewModel.OpenInfoBoxLink();
            }
        }
}
