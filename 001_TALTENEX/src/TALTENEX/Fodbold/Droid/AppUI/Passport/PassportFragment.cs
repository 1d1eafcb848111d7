/*
 * Hosts the user's passport as a flexible scroll page with a header and a five-tab pager: profile,
 * images, membership, player certificates and conditions. Every constructor routes through the
 * private one, which stores a deep-link tab value as DeepLinkID and sets the mode, styling,
 * features and view model. After ViewDidLoad calls SetupRX, each non-null DataLoaded value asks
 * the view model to initialise its page headers, and each non-null PageHeaderItems value builds
 * the flexible controller. The data source then creates the header and the pager. The pager
 * creates its pages lazily and caches them by index, and tab-bar selections are forwarded to it.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AlreTor.BLL.Utilities;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Passport
{
    [Page("PassportPage")]
    public class PassportFragment : FragmentBase, IViewFor<PassportViewModel>
    {
        /// <summary>
        /// Holds whichever header GetHeader last returned; both branches there assign it.
        /// </summary>
        public FlexibleScrollHeaderFragment header;

        public new PassportViewModel ViewModel
        {
            get => (PassportViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PassportViewModel) value;
        }

        /// <summary>
        /// Private, so every public constructor has to supply the deep-link value that ends up as
        /// DeepLinkID.
        /// </summary>
        private PassportFragment(string deepLinkId)
        {
            DeepLinkID = deepLinkId;
            Mode = PageMode.FlexibleController;
            
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("Passport");
            AutoRevealPageTopBackgroundImage = false;
            // Assigned before the view model is created so that AssociatedUIFeatures receives the
            // floating menu and media picker.
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
                UIFeature.MediaPicker
            };
            
            ViewModel = new PassportViewModel
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }
        
        /// <summary>
        /// The null-conditional chain makes a null request or a null deep link give a null
        /// DeepLinkID, the same as the menu constructor.
        /// </summary>
        public PassportFragment(AppPageManager.PageRequest pageRequest) : this(pageRequest?.DeepLink?.GetSubPathTabValue())
        {}

        /// <summary>Opened from the menu: no deep link, so the first tab shows.</summary>
        public PassportFragment() : this((string)null)
        {}
        
        #region Override

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Header building waits for a non-null PageHeaderItems; every such value rebuilds the
            // flexible controller.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                }));
            
            // Every non-null DataLoaded value asks the view model to initialise page headers;
            // actually building the header is left to the subscription above.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.DataLoaded)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    ViewModel.InitPageHeadersIfNeeded();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            
            SetDefaultNavigationBarButtons();
            
            SetupRX();
            
            ViewModelProvider.Instance.Trace();
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            // The selected tab index goes straight to the pager stored in PagerController by
            // GetBottom.
            PagerController.ShowPage(index);
        }

        #endregion Override
        
        #region UI Callbacks

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }
        
        #endregion

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly PassportFragment _fragment;
            
            public FlexibleDataSource(PassportFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerConfiguration = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headerConfiguration != null)
                {
                    // If the factory returns null, the base header is used instead. The non-header
                    // items are both passed to the factory and handled by the fragment.
                    Header = PageHeaderFactory.CreateHeaderFragment(headerConfiguration, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    _fragment.header = Header;
                    return Header;
                }
                
                Header = base.GetHeader();
                _fragment.header = Header;
                return Header;
            }
            
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                var header = new ContentViewHeader(_fragment.Activity);
                header.BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor;
                return header;
            }

            public override Fragment GetBottom()
            {
                // Passing InitialTabIndex and DeepLinkID lets the pager open on the requested tab.
                // For example, a deep link value "Player" can match entry 3 of PageDeepLinkIDs.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageIndex = _fragment.InitialTabIndex,
                    InitialPageDeepLinkID = _fragment.DeepLinkID
                };
                return _fragment.PagerController;
            }
        }
        
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly PassportFragment _fragment;
            
            /// <summary>
            /// The page count of 5 and the order of PageDeepLinkIDs match the cases in GetPage, and
            /// each page's DeepLinkID repeats its entry in the list.
            /// </summary>
            public PagerFragment(PassportFragment fragment) : base(5, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
                PageDeepLinkIDs = new[] {"Profile", "Images", "Membership", "Player", "Condition"};
            }

            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // A cached page is returned as is, so only the first request for an index runs the
                // switch and the event wiring.
                var page = GetIndexedPage(index);
                if (page != null) return page;
                
                switch (index)
                {
                    case 0:
                        // The profile tab shares the host view model's passport, certificates and
                        // club relations.
                        page = new PassportProfileFragment(
                            PageMode.PagerChild,
                            _fragment.ViewModel.Passport,
                            _fragment.ViewModel.PlayerCertificates,
                            _fragment.ViewModel.PersonClubRelations){
                            DeepLinkID = "Profile"
                        };
                        ((PassportProfileFragment) page).ViewModel.OnPlayerCertificatesSelected += (s, e) =>
                        {
                            // Selecting player certificates jumps to tab 3 ("Player"), and
                            // selecting club relations jumps to tab 2 ("Membership").
                            ShowPage(3);
                        };
                        ((PassportProfileFragment) page).ViewModel.OnPersonClubRelationsSelected += (s, e) =>
                        {
                            ShowPage(2);
                        };
                        break;
                    
                    case 1:
                        page = new PassportImagesFragment(
                            PageMode.PagerChild,
                            _fragment.ViewModel.Passport,
                            _fragment.ViewModel.Image)
                        {
                            DeepLinkID = "Images"
                        };
                        break;
                    
                    case 2:
                        // Membership receives none of the host view model's data.
                        page = new PassportMembershipFragment(PageMode.PagerChild){
                            DeepLinkID = "Membership"
                        }; 
                        break;
                    
                    case 3:
                        page = new PassportPlayerCertificateFragment(
                            PageMode.PagerChild,
                            _fragment.ViewModel.Passport,
                            _fragment.ViewModel.PlayerCertificates
                        ){
                            DeepLinkID = "Player"
                        };
                        break;
                    
                    case 4:
                        // Uses the default modality, and CanUpdate is then turned off, so the
                        // conditions show in the passport without being updatable.
                        page = new PassportConditionFragment(
                            PageMode.PagerChild
                        ){
                            DeepLinkID = "Condition"
                        };
                        ((PassportConditionFragment) page).ViewModel.CanUpdate = false;
                        break;
                }

                // An index outside 0 to 4 matches no case and passes a null page to
                // SetIndexedPage.
                return SetIndexedPage(page, index);
            }
        }
    }
}
