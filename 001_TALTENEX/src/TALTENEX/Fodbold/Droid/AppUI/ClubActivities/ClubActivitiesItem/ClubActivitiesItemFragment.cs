/*
 * Hosts a club activity as a page with a floating header and a two-tab pager. Both data
 * constructors build a ClubActivityViewModel from the activity id and an optional contact person.
 * The flexible controller is built only when OnPageHeaderItemsWasSet fires. FlexibleDataSource
 * then supplies the header from the view model's header items and the pager as the bottom area.
 * The pager lazily creates an info tab at index 0 and an orders tab at index 1, and each tab
 * builds its own view model from the loaded ClubActivity. Switching tabs updates the header
 * subtitle and shows the matching page. Each resume reruns the view model's order-line and
 * activity loads.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.ClubActivities;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;

using Android.OS;
using Android.Views;

using AndroidX.Fragment.App;

using Newtonsoft.Json.Linq;

using ReactiveUI;

using AlreTor.BLL.Application;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
 

namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.ClubActivitiesItem
{
    [Page("ClubActivity")]
    public class ClubActivitiesItemFragment : FragmentBase, IViewFor<ClubActivityViewModel>
    {
        /// <summary>
        /// Copied from either constructor and passed on to the view model, which loads the activity
        /// from it.
        /// </summary>
        private readonly int activityId;

        public ClubActivityViewModel ViewModel
        {
            get => (ClubActivityViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubActivityViewModel)value;
        }

        /// <summary>
        /// Page setup here matches the page-request constructor line for line, so a change to one
        /// must be made in the other.
        /// </summary>
        public ClubActivitiesItemFragment(int activityId, PersonDTO? contactPerson = null)
        {
            this.activityId = activityId;

            Mode = PageMode.FlexibleController;

            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubActivities");

            UIFeatures = new[] {
                UIFeature.FloatingMenu,
                UIFeature.ContextMenu
            };

            ViewModel = new ClubActivityViewModel(activityId, contactPerson)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Same setup as the id constructor, with the id and contact person read from the page
        /// request.
        /// </summary>
        public ClubActivitiesItemFragment(ClubActivityPageRequest pageRequest) {
            activityId = pageRequest.ActivityId;

            Mode = PageMode.FlexibleController;

            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubActivities");

            UIFeatures = new []
            {
                UIFeature.FloatingMenu,
                UIFeature.ContextMenu
            };

            ViewModel = new ClubActivityViewModel(activityId, pageRequest.ContactPerson)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Leaves the id and view model unset.
        /// </summary>
        public ClubActivitiesItemFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();

            // The flexible controller is not built here but in OnPageHeaderItemsWasSet, because
            // GetHeader reads the view model's PageHeaderItems.
            SetupRX();
        }

        protected override void OnTabBarIndexSelected(int index) {
            base.OnTabBarIndexSelected(index);

            var headerView = (HeaderFragment as BaseFloatingPageHeaderFragment).HeaderView;

            // Index 1 is the orders tab, matching case 1 in PagerFragment.GetPage. With TotalPrice
            // 250, the subtitle is the "orders" text followed by " i alt kr. 250"; any other index
            // shows the activity's HeaderText.
            if (index == 1)
            {
                (headerView as BaseFloatingHeaderView).UpdateTitle(ViewModel.ClubActivity.Name, $"{TXT.Get("orders")} i alt kr. {ViewModel.TotalPrice}");
            }
            else
            {
                (headerView as BaseFloatingHeaderView).UpdateTitle(ViewModel.ClubActivity.Name, ViewModel.ClubActivity.HeaderText);
            }

            // PagerController is the pager stored by FlexibleDataSource.GetBottom.
            PagerController.ShowPage(index);
        }

        public override void OnResume() {
            base.OnResume();

            // ReactiveUI command Execute returns a cold observable, so the empty Subscribe is what
            // starts each load. Both loads repeat on every resume, not only the first.
            ViewModel.GetOrderLines.Execute().Subscribe();
            ViewModel.GetActivity.Execute().Subscribe();
        }

        protected override void OnPageHeaderItemsWasSet() {
            InitView();
        }

        private void InitView() {
            // A new data source is created each time the header items are set.
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Supplies the header, the content header and the bottom pager to the flexible scroll
        /// controller, reading state from the owning fragment.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            ClubActivitiesItemFragment _fragment;

            public FlexibleDataSource(ClubActivitiesItemFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Use default header
                var headerTile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headerTile != null)
                {
                    Header = (BaseFloatingPageHeaderFragment?)(PageHeaderFactory.CreateHeaderFragment(
                        headerTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());

                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                    Header = (BaseFloatingPageHeaderFragment?)base.GetHeader();

                // The chosen header is kept in Header as well as returned.
                return Header;
            }
            public override ViewGroup? GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null ?
                        color.NativeColor() :
                        _fragment.BottomContentBackgroundColor
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // Stored on the fragment so OnTabBarIndexSelected can switch pages; each call
                // replaces the previous pager.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        class PagerFragment : FootballContentPagerFragment
        {
            ClubActivitiesItemFragment _fragment;

            /// <summary>
            /// The 2 passed to the base sets the number of tabs, matching the two cases in GetPage.
            /// </summary>
            public PagerFragment(ClubActivitiesItemFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // A page already created for this index is reused, so each tab and its view model
                // are built once per pager.
                var result = GetIndexedPage(index);

                if (result == null) {
                    switch (index) {
                    case 0:
                        // Both tabs are built from the already loaded ClubActivity, and each tab
                        // constructs its own view model from it.
                        result = new ClubActivitiesInfoFragment(_fragment.ViewModel.ClubActivity);
                        break;
                    case 1:
                        // HOPlayerPerson is passed as the contact person for the orders view
                        // model.
                        result = new ClubActivitiesItemOrdersFragment(
                            _fragment.ViewModel.ClubActivity, _fragment.ViewModel.HOPlayerPerson);
                        break;
                    }
                }

                // An index other than 0 or 1 reaches this call with a null result.
                return SetIndexedPage(result, index);
            }

        }

    }
}
