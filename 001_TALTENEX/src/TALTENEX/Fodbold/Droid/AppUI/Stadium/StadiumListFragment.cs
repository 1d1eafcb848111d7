/*
 * Shows a club's stadiums in a flat list. The constructor styles the page by mode and creates the
 * view model for the club. When the view loads, it builds the list, calls SetupRX, then fetches
 * the stadiums.
 */
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.Stadium
{
    public class StadiumListFragment : FragmentBase, IViewFor<StadiumListViewModel>
    {
        public StadiumListViewModel ViewModel { get => (StadiumListViewModel)BaseViewModel; set => BaseViewModel = value; }
        /// <summary>
        /// Forwards to the typed property, so a value that is not a StadiumListViewModel throws an
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (StadiumListViewModel)value; }

        public StadiumListFragment(PageMode mode, int clubId) : base()
        {
            Mode = mode;
            switch (Mode)
            {
                case PageMode.Normal:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    break;

                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    break;

                // Other modes keep the base class styling.
                default:
                    break;
            }
            UIFeatures = new UIFeature[] {
                UIFeature.FlatListView,
            };
            ViewModel = new StadiumListViewModel(clubId);
        }
        /// <summary>
        /// Skips mode styling and view-model creation.
        /// </summary>
        public StadiumListFragment() : base() { }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
            // In ReactiveUI, Execute returns a cold observable, so the command only runs once
            // Subscribe is called. Running it after SetupRX lets that setup come first.
            ViewModel.GetStadiums.Execute().Subscribe();
        }

        private void InitView()
        {
            // Passes no item-click action.
            RecyclerView = RecyclerViewFactory.Add(SafeView, (Action<int>)null, UIFeatures);
        }
    }
}
