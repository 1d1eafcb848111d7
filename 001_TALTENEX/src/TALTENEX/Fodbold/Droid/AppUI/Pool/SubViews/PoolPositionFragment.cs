/*
 * Shows a pool's standings as a list. The constructor sets mode-dependent styling and creates a
 * PoolPositionViewModel. On load it builds the list, calls SetupRX and only then asks the view
 * model for data. Tab bar selections are forwarded to the pager as page indexes.
 */
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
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

public class PoolPositionFragment : FragmentBase, IViewFor<PoolPositionViewModel>
    {
        public new PoolPositionViewModel ViewModel
        {
            get => (PoolPositionViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PoolPositionViewModel)value;
        }

        public PoolPositionFragment(PageMode mode, RowPoolTeamModel rowPoolTeam, bool subPool)
        {
        Mode = mode;

            switch (Mode)
            {
                case PageMode.Normal:

                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    // Only Normal mode changes the scroll sensitivity. PagerChild keeps the base
                    // value.
                    AdjustUIOnListViewScrolledSensitivity = 1.16F;
                    break;

                case PageMode.PagerChild:

                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    break;
            }

            UIFeatures = [UIFeature.SectionedListView];

            // The view model is created after the mode switch and is passed false as its second
            // argument, along with the subPool flag unchanged.
            ViewModel = new PoolPositionViewModel(rowPoolTeam, false, subPool);
        }

        public PoolPositionFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();

            // GetData is called last, so the list and bindings already exist when data is
            // requested.
            ViewModel.GetData();
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            // The tab index goes to ShowPage unchanged.
            PagerController.ShowPage(index);
        }

        private void InitView()
        {
            // No segmented control exists on this page, so the list is added straight to SafeView,
            // and a tapped IndexPath becomes SelectedListIndexPath.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (IndexPath indexPath) => ViewModel.SelectedListIndexPath = indexPath, UIFeatures);
        }
    }
