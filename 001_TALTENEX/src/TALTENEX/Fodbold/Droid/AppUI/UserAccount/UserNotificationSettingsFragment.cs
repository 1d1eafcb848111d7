// The notifications page of the menu: a header with a tab bar over a pager of the news and the favourite-team settings.
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Favorites;
using TALTENEX.Fodbold.Droid.AppUI.News;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    [Page("UserNotificationSettingsPage")]
    public class UserNotificationSettingsFragment : FragmentBase, IViewFor<UserNotificationSettingsViewModel>
    {
        /// <summary>
        /// Kept so OnDestroyView can clear the data source's back-reference to this fragment; it is
        /// reassigned each time the header items are set.
        /// </summary>
        FlexibleDataSource _flexibleDataSource;

        public UserNotificationSettingsViewModel ViewModel
        {
            get => (UserNotificationSettingsViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (UserNotificationSettingsViewModel)value;
        }

        /// <summary>
        /// Mode and the floating-menu feature are set before the view model is created, because its
        /// initializer copies Mode and UIFeatures into PageMode and AssociatedUIFeatures at that
        /// moment.
        /// </summary>
        public UserNotificationSettingsFragment()
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;

            AddUIFeatures(UIFeature.FloatingMenu);

            // The page's own view model only builds the header; each pager page has its own.
            ViewModel = new UserNotificationSettingsViewModel(NotificationContext.None)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        public UserNotificationSettingsFragment(UserNotificationSettingsViewModel.UserNotificationSettingsPageRequest pageRequest) : this()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Each flag is set back to null before the push, so that a later true is a change
            // WhenAnyValue reports again; the null it emits is dropped by the Where.
            // SynchronizationContext.Current is read when this chain is built, so the push runs on
            // that context.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.GoToNewsSettings)
                .Where(x => x == true)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ =>
                {
                    ViewModel.GoToNewsSettings = null;
                    new NewsSettingsFragment().Push();
                }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.GoToFavorites)
                .Where(x => x == true)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(_ =>
                {
                    ViewModel.GoToFavorites = null;
                    new FavoritesFragment().Push();
                }));
        }

        /// <summary>
        /// SetupRX comes before InitPageHeadersIfNeeded so the navigation subscriptions already
        /// exist when the view model starts filling its state.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
        }

        /// <summary>
        /// Clears the back-references held by the data source and the pager before the base
        /// teardown; the pager is cleaned only when PagerController is this file's PagerFragment.
        /// </summary>
        public override void OnDestroyView()
        {
            _flexibleDataSource?.CleanUp();
            _flexibleDataSource = null;
            (PagerController as PagerFragment)?.CleanUp();
            base.OnDestroyView();
        }

        /// <summary>
        /// Each arrival of header items makes a new data source, keeps it in _flexibleDataSource
        /// and hands it to the flexible controller; its overrides supply the header, the content
        /// header and the bottom pager.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            InitFlexibleController(_flexibleDataSource = new FlexibleDataSource(this));
        }

        /// <summary>
        /// The tab index goes straight to the pager, so tab 0 shows the news settings and tab 1 the
        /// favourite-team settings, as GetPage builds them; a tap while PagerController is null is
        /// ignored.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            PagerController?.ShowPage(index);
        }

        class FlexibleDataSource : FlexibleScrollDataSource
        {
            UserNotificationSettingsFragment _fragment;

            public FlexibleDataSource(UserNotificationSettingsFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration. With none, or
            /// with a null from the factory, the base header is used. The remaining configuration
            /// items reach the fragment only when such an item exists, even if the factory returned
            /// null.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (item != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            /// <summary>
            /// A given colour wins; a null colour falls back to the page's bottom content colour,
            /// the gray set in the constructor.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color) => new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
            };

            /// <summary>
            /// A new pager is made on every call and stored on the fragment, so tab selection and
            /// OnDestroyView act on the latest one.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }

            public void CleanUp()
            {
                _fragment = null;
            }
        }

        class PagerFragment : FootballContentPagerFragment
        {
            UserNotificationSettingsFragment _fragment;

            /// <summary>Two pages: the news settings and the favourite-team settings.</summary>
            public PagerFragment(UserNotificationSettingsFragment fragment) : base(2, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            { }

            /// <summary>
            /// A page already cached for the index is reused. Otherwise index 0 makes the news
            /// context page and 1 the my-teams page; any other index gives null, which is still
            /// passed to SetIndexedPage.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var page = GetIndexedPage(index) ??
                    index switch
                    {
                        0 => new UserNotificationSettingsContextFragment(NotificationContext.News),
                        1 => new UserNotificationSettingsContextFragment(NotificationContext.MyTeams),
                        _ => null,
                    };
                return SetIndexedPage(page, index);
            }

            public void CleanUp()
            {
                _fragment = null;
            }
        }
    }
}
