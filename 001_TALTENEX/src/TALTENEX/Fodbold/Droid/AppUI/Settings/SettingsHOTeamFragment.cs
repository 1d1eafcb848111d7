/*
 * Shows one team's message settings as a flexible-scroll page: a header made from page header
 * items over a pager with one list. The path runs in a set order. ViewDidLoad asks the view model
 * to set up page headers. Once they are set, the flexible controller is built with
 * FlexibleDataSource, whose GetBottom creates the pager. The pager's GetPage creates the recycler
 * view and hands it to this fragment. When the recycler view is set, the command that loads the
 * team's settings runs.
 */
using System;
using System.Linq;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Settings;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using ReactiveUI;
using PageMode = TALTENEX.Fodbold.BLL.PageMode;

namespace TALTENEX.Fodbold.Droid.AppUI.Settings
{
    /// <summary>
    /// One team's message settings: a flexible header over one list page.
    /// </summary>
    [Page("SettingsHOTeam")]
    public class SettingsHOTeamFragment : FragmentBase, IViewFor<MessageSettingsHOTeamItemViewModel>
    {
        /// <summary>
        /// The view model gets the page title and the team and club ids from the request, plus the
        /// page mode and UI features set just above. Those two must be set before the view model is
        /// built.
        /// </summary>
        public SettingsHOTeamFragment(SettingsHOTeamPageRequest pageRequest)
        {
            this.Mode               = PageMode.FlexibleController;
            this.PageBackgroundColor= StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle     = VisualAppearance.Light;

            AddUIFeatures(UIFeature.FloatingMenu, UIFeature.SectionedListView);

            ViewModel               = new MessageSettingsHOTeamItemViewModel(pageRequest.PageTitle, pageRequest.TeamId, pageRequest.ClubId)
            {
                PageMode            = Mode,
                AssociatedUIFeatures= UIFeatures
            };
        }

        /// <summary>
        /// Sets no mode, colors, features or view model.
        /// </summary>
        public SettingsHOTeamFragment()
        {
        }

        public MessageSettingsHOTeamItemViewModel ViewModel
        {
            get => (MessageSettingsHOTeamItemViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MessageSettingsHOTeamItemViewModel)value;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            // SetupRX comes before InitPageHeadersIfNeeded, so bindings are ready when the header
            // items arrive and OnPageHeaderItemsWasSet fires.
            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            // Execute returns an observable that does nothing until it is subscribed, so the
            // Subscribe call is what actually starts the load.
            ViewModel.GetMessageSettingHOTeamMessage.Execute().Subscribe();
        }

        class FlexibleDataSource(SettingsHOTeamFragment fragment) : FlexibleScrollDataSource(false)
        {
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Only the first header item whose Extras is a PageHeaderConfiguration becomes the
                // header. Without one, the base header is used and the other items are not passed
                // on.
                var item = fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (item != null)
                {
                    // Falls back to the base header when the factory returns null. Header is
                    // stored on the data source before it is returned.
                    Header = PageHeaderFactory.CreateHeaderFragment(item, fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    fragment.HandleNonPageHeaderConfigurationItems(fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            /// <summary>
            /// Uses the given color when there is one; otherwise it uses the fragment's bottom
            /// content background.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo? color) => new ContentViewHeader(fragment.Activity!)
            {
                BackgroundColor = color?.NativeColor() ?? fragment.BottomContentBackgroundColor
            };

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // The pager is stored on the fragment so the fragment can reach it.
                fragment.PagerController = new PagerFragment(fragment);
                return fragment.PagerController;
            }
        }

        class PagerFragment : FootballContentPagerFragment
        {
            readonly SettingsHOTeamFragment? _fragment;

            public PagerFragment(SettingsHOTeamFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            { }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // Row taps and section header collapse toggles are written into the view model
                // through these two callbacks. The new recycler view comes back through the out
                // parameter.
                var page = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment!.Context, _fragment.UIFeatures,
                    ip => _fragment.ViewModel.SelectedListIndexPath = ip,
                    i => _fragment.ViewModel.SectionHeaderCollapseToggled = i,
                    out var recyclerView);
                // Handing the recycler view to the fragment gives the fragment the list it shows.
                _fragment.RecyclerView = recyclerView;
                return SetIndexedPage(page, index);
            }
        }
    }
}
