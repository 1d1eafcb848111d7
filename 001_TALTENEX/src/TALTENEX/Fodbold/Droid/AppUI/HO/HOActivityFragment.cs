/*
 * Shows one HO team activity as a flexible-scroll page: a header area on top and a tab pager below
 * whose pages depend on the view model's flags. The constructor builds the view model. ViewDidLoad
 * calls SetupRX, and once the view model's PageHeaderItems turn non-null, InitView hands a
 * FlexibleDataSource to InitFlexibleController. That data source builds the header, the content
 * header and the PagerFragment. The PagerFragment creates each tab's fragment on demand and stores
 * itself on the outer fragment so tab-bar taps can reach it. A message-bus contract opens the
 * message-center composer for the same team and activity.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommentStream;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppUI.MessageCenter;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    [Page("HOActivityPage")]
    public class HOActivityFragment : FragmentBase, IViewFor<HOActivityViewModel>
    {
        /// <summary>
        /// Typed view of BaseViewModel: the getter casts whatever the base holds, and the setter
        /// writes through to the base.
        /// </summary>
        public new HOActivityViewModel ViewModel
        {
            get => (HOActivityViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor member for ReactiveUI. Setting a value that is not an
        /// HOActivityViewModel throws InvalidCastException from the cast.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (HOActivityViewModel)value;
        }

        #region Constructors

        /// <summary>
        /// Sets the page mode, colours and header image before the view model is built, because the
        /// view model copies Mode and UIFeatures when it is created. The header image reference is
        /// keyed to the team's club GUID and team id.
        /// </summary>
        public HOActivityFragment(int activityId, HOTeamDTO hoTeam, int initialTabIndex = 0)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            AutoRevealPageTopBackgroundImage = true;
            PageTopBackgroundImageReference = new PageHeaderImageReference("HOActivityPage")
            {
                KOClubId = hoTeam.ClubGUID,
                KOTeamId = hoTeam.Id
            };

            // Adds the floating menu before the view model is constructed, so AssociatedUIFeatures
            // below already includes it.
            AddUIFeatures(new[] { UIFeature.FloatingMenu });

            ViewModel = new HOActivityViewModel(activityId, hoTeam)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };

            // Read later by FlexibleDataSource.GetBottom, where it becomes the pager's first
            // visible page.
            InitialTabIndex = initialTabIndex;
        }

        /// <summary>
        /// Unpacks a page request into the main constructor; an omitted tab index in the request
        /// reaches here as whatever the request carries.
        /// </summary>
        public HOActivityFragment(HOActivityPageRequest pageRequest) : this(pageRequest.ActivityId, pageRequest.HOTeam, pageRequest.InitialTabIndex)
        {
        }

        public HOActivityFragment()
        {
        }

        #endregion

        /// <summary>
        /// Adds two subscriptions to valueObservables. Both observe on the SynchronizationContext
        /// that is current when this method runs, so their handlers run on that context and not on
        /// the thread that raised the change.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // The view is built only after PageHeaderItems becomes non-null, because GetHeader
            // reads that collection. Each later non-null assignment calls InitView again.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    // Init view
                    InitView();
                }));

            // The bool payload is ignored: any message published on the "OpenHoComposer" contract
            // opens the composer.
            valueObservables.Add(MessageBus.Current.Listen<bool>("OpenHoComposer")
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current!)
                .Subscribe(x =>
                {
                    OpenMessageCenterComposer();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Set default navigation buttons ie. back button on push and on modal the close and expand
            SetDefaultNavigationBarButtons();

            // SetupRX runs after base.ViewDidLoad and the navigation buttons, so the subscriptions
            // above start only once the view exists.
            SetupRX();
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            // PagerController is set only in FlexibleDataSource.GetBottom. Until then, a tab
            // selection does nothing.
            PagerController?.ShowPage(index);
        }

        public override void OnPopWithoutAnimation()
        {
            // Clears IsDirty when the page is popped without animation; the null check covers an
            // instance whose view model was never assigned.
            if (ViewModel != null)
            {
                ViewModel.IsDirty = false;
            }
        }

        private void InitView()
        {
            // Init FlexibleController
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Builds the composer in HOTeam mode for the current team and activity. The team's Role is
        /// cast to TeamRole, so the two enums must keep matching numeric values.
        /// </summary>
        private void OpenMessageCenterComposer()
        {
            var composer = new MessageCenterComposerFragment(new MessageCenterComposerConfigurationHO(
                MessageCenterComposerMode.HOTeam,
                ViewModel.HOTeam.Id,
                ViewModel.HOTeam.ClubGUID,
                (TeamRole)ViewModel.HOTeam.Role,
                ViewModel.ActivityId));
            composer.Push();
        }

        /// <summary>
        /// Supplies the three parts of the flexible scroll layout: the header, the content header
        /// and the bottom pager. Each part is read from the owning fragment's view model.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private HOActivityFragment _fragment;

            public FlexibleDataSource(HOActivityFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // This should not be sent to here..... :/ The ViewModel.PageHeaderItems should be the headerconfiguration
                var headerConfigurationTileModel = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);

                if (headerConfigurationTileModel != null)
                {
                    // Create header
                    Header = PageHeaderFactory.CreateHeaderFragment(headerConfigurationTileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // When no colour is passed, the fragment's BottomContentBackgroundColor is used.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // Stores the pager on the outer fragment so OnTabBarIndexSelected can switch
                // pages. It opens at InitialTabIndex, for example 2 to start on the comments tab
                // when the full tab set is shown.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageIndex = _fragment.InitialTabIndex
                };
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private HOActivityFragment _fragment;

            /// <summary>
            /// The tab count comes from ViewModel.NumberOfTabs. It must match the indexes that
            /// GetPage handles for the current flags.
            /// </summary>
            public PagerFragment(HOActivityFragment fragment) : base(fragment.ViewModel.NumberOfTabs, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Returns a cached page when GetIndexedPage has one; otherwise it builds the page from
            /// the view model flags and caches it through SetIndexedPage. With IsVisibleOnly set,
            /// only index 0 (info) has a page. With HideSelection set, index 0 is info and 1 is
            /// comments. With neither, index 0 is info, 1 is persons, 2 is comments and 3 is tasks.
            /// So the same index 1 yields comments in one mode and persons in the other.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                // The comment stream uses the team's contact person's ID when the team role is
                // ContactPerson. For any other role it uses the signed-in local person's ID.
                var personId = _fragment.ViewModel.HOTeam.Role == HOTeamDTO.TeamRole.ContactPerson ? _fragment.ViewModel.HOTeam.ContactPerson.ID : AuthorizationUtils.LocalPerson.ID;

                Fragment contentFragment = GetIndexedPage(index);
                if (contentFragment == null)
                {
                    if (_fragment.ViewModel.IsVisibleOnly)
                    {
                        if (index == 0)
                        {
                            contentFragment = new HOActivityInfoFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam);
                        }
                    }
                    else
                    {
                        if (_fragment.ViewModel.HideSelection)
                        {
                            switch (index)
                            {
                                case 0:
                                    contentFragment = new HOActivityInfoFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam);
                                    break;
                                case 1:
                                    contentFragment = new CommentStreamFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam, personId);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (index)
                            {
                                case 0:
                                    contentFragment = new HOActivityInfoFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam);
                                    break;
                                case 1:
                                    contentFragment = new HOActivityPersonsFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam);
                                    break;
                                case 2:
                                    contentFragment = new CommentStreamFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam, personId);
                                    break;
                                case 3:
                                    contentFragment = new HOActivityTasksFragment(_fragment.ViewModel.HOTeamActivityPerson, _fragment.ViewModel.HOTeam);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

                return SetIndexedPage(contentFragment, index);
            }
        }
    }
}
