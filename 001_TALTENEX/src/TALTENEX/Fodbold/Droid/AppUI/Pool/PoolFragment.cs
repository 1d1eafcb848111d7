/*
 * Shows one pool's page. The constructor builds a PoolViewModel from the row/pool/team model and
 * an optional target tab. ViewDidLoad sets up the reactive subscriptions, and OnFirstResume starts
 * loading the pool info. Each non-null PageHeaderItems value triggers InitView, which builds a
 * flexible scroll controller. Its nested data source supplies the header, the content header and a
 * pager, and the pager creates each tab's child page from the view model's tab flags and caches
 * it. Message-bus events and the view model's share action open the team list or the
 * share-position editor.
 */
using System;
using static System.AppPageManager;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.TeamInfo;
using TALTENEX.Fodbold.Droid.AppUI.Pool.SubViews;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.UI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using Android.Content;
using TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool
{
    [Page("PoolPage")]
    public class PoolFragment : FragmentBase, IViewFor<PoolViewModel>
    {
        /// <summary>
        /// Copied from the model's PoolId so the share view can be given the pool without going
        /// through the view model.
        /// </summary>
        private readonly int poolId;
        /// <summary>
        /// Tab requested by the caller; when it is None, InitView leaves InitialTabIndex untouched.
        /// </summary>
        private readonly PoolViewModel.PageNodeFlag targetPage;

        /// <summary>
        /// Stored in the base class's BaseViewModel and cast back on every read.
        /// </summary>
        public PoolViewModel ViewModel { get => (PoolViewModel)BaseViewModel; set => BaseViewModel = value; }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (PoolViewModel)value; }
        
        /// <summary>
        /// Configures the page's look, keys the header background image by team and pool id, then
        /// creates the view model and hooks its share action to the share flow.
        /// </summary>
        public PoolFragment(RowPoolTeamModel model, PoolViewModel.PageNodeFlag targetPage = PoolViewModel.PageNodeFlag.None)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("PoolPage")
            {
                TeamId = model.TeamId,
                PoolId = model.PoolId
            };
            
            AutoRevealPageTopBackgroundImage = true;

            this.targetPage = targetPage;           
            UIFeatures = [UIFeature.FloatingMenu];
            poolId = model.PoolId;
            
            // The view model is created here, before ViewDidLoad subscribes to it, so the
            // subscriptions always find an instance when this constructor was used.
            ViewModel = new PoolViewModel(model, targetPage);
            ViewModel.SharePositionAction += () => 
            {
                StartSharePoolPosition();
            };
        }
        
        /// <summary>
        /// Unpacks a page request into the row/pool/team model and target tab, then delegates to
        /// the main constructor.
        /// </summary>
        public PoolFragment(PoolViewModel.PoolPageRequest pageRequest) : this(pageRequest.RowPoolTeam, pageRequest.TargetPage) { }

        /// <summary>
        /// Sets nothing: no view model is created and poolId keeps its default.
        /// </summary>
        public PoolFragment()
        {
        }

        /// <summary>
        /// Every subscription goes into valueObservables and is moved onto the synchronization
        /// context that is current when this method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Every later non-null PageHeaderItems value runs InitView again and rebuilds the
            // flexible controller, not just the first value.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => (x != null))
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x => { InitView(); })
            );
            // The bool payload of this message is ignored; any message clears the pool-info tab
            // badge.
            valueObservables.Add(
                ReactiveUI.MessageBus.Current.Listen<bool>("remove_badge_poolinfo")
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                    {
                        ViewModel.RemoveTabBarPoolInfoBadge();
                    }
                )
            );
            valueObservables.Add(
                ReactiveUI.MessageBus.Current.Listen<object>("openTeamList")
                    .ObserveOn(System.Threading.SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        ShowTeamList();
                    }
                )
            );
        }

        /// <summary>
        /// SetupRX runs last, after the base load and the default navigation bar buttons.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// Switches the pager to the chosen tab and shows the sponsor the view model gives for that
        /// index.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            PagerController.ShowPage(index);
            SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
        }

        protected override void OnFirstResume()
        {
            // The empty Subscribe only starts the command; it runs once, on the first resume.
            ViewModel.GetPoolInfo.Execute().Subscribe(); //START PULLING ALL POOLINFO ON VIW RISE!!
        }

        /// <summary>
        /// Copies the loaded row and pool names into the shared RowPoolTeam before the list page
        /// gets it, so PoolInfo must already be loaded.
        /// </summary>
        private void ShowTeamList()
        {
            ViewModel.RowPoolTeam.Row.Name = ViewModel.PoolInfo.RowName;
            ViewModel.RowPoolTeam.Pool.Name = ViewModel.PoolInfo.Name;
            var fragment = new Pool.SubViews.PoolTeamListFragment(PageMode.FlexibleController, ViewModel.RowPoolTeam);
            fragment.Push();
        }

        /// <summary>
        /// async void: the 300 ms delay happens after the controller is built and does not block
        /// the caller; only then is the badge count refreshed.
        /// </summary>
        private async void InitView()
        {
            // The target tab becomes an index through its position in TabBarViewFlags. GetBottom
            // reads InitialTabIndex, so it must be set before InitFlexibleController.
            if (targetPage != PoolViewModel.PageNodeFlag.None)
            {
                InitialTabIndex = ViewModel.TabBarViewFlags.IndexOf(targetPage);
            }

            InitFlexibleController(new FlexibleDataSource(this));
            await Task.Delay(300);
            ViewModel.UpdateTabBarPoolInfoBadgeCount();
        }

        private void StartSharePoolPosition()
        {
            // The share view receives the pool id and the union of the loaded PoolInfo.
            var shareView = new SharePoolPositionView(Context, poolId, ViewModel.PoolInfo.Union);
            shareView.OnShareUrlReceived = (url) =>
            {
                // A URL is passed to the system share sheet only when it has visible characters.
                if(url.HasVisibleCharacters())
                    ShowShareOptions(url);
            };
            // Hosts the share view in an editor page whose second right-hand button is a done icon
            // that starts sharing.
            var view = new GenericViewEditPageFragment<SharePoolPositionView>(shareView, TXT.Get("share", "position"), UIFeature.None.ToNewArray())
            {
                ShowCloseButtonAsPresentedPage = true,
                HideDefaultNavigationBar = true,
                SlimPageHeaderLayoutIsCenteredLabel = true,
                RightSideButton2 = ListItemAccessoryConfiguration.ImageButtonAccessory(new AlreTor.BLL.Media.ImageReference("ic_done_black_36dp", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), AlreTor.BLL.DataSet.IndexPath.Zero, (_) =>
                {
                    // Taps are ignored while a share runs. With no team selected, TeamID is 0.
                    if (shareView.ViewModel.IsBusySharing) return;
                    shareView.ViewModel.TeamID = shareView.TeamList.ViewModel.SelectedTeam != null ? shareView.TeamList.ViewModel.SelectedTeam.TeamID : 0;
                    shareView.ViewModel.Share.Execute().Subscribe();
                })
            };

            // The done icon is resized to 32 px after the page object is built, before it is
            // pushed.
            view.RightSideButton2.ButtonConfiguration.SetIconSize(32.Px());
            view.Push();
        }

        private void ShowShareOptions(string url)
        {
            FootballShareUtils.ShareText(Activity, url, TXT.Get("share", "position"));
        }

        /// <summary>
        /// Hands the flexible controller its header, content header and bottom pager, all read from
        /// the owning fragment.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly PoolFragment _fragment;

            public FlexibleDataSource(PoolFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // The first item whose Extras is a PageHeaderConfiguration becomes the header. If
                // the factory returns null, the base header is used. The remaining items still go
                // to the fragment.
                var headTile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headTile != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                // A null color falls back to the fragment's bottom content background.
                var clr = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor;
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = clr
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // A new pager is made on each call and stored on the fragment, because
                // OnTabBarIndexSelected drives it through PagerController; it opens at
                // InitialTabIndex.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageIndex = _fragment.InitialTabIndex
                };
                return _fragment.PagerController;
            }
        }

        /// <summary>
        /// The page count comes from the view model's TabBarNumItems when the pager is created.
        /// </summary>
        class PagerFragment : TALTENEX.Fodbold.Droid.AppUI.Base.FootballContentPagerFragment
        {
            private readonly PoolFragment _fragment;

            public PagerFragment(PoolFragment fragment) : base(fragment.ViewModel.TabBarNumItems, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Leaves _fragment null, so GetPage would fail for any page not already cached.
            /// </summary>
            public PagerFragment()
            {

            }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // A cached page is reused. Otherwise a page is created from the tab flag at that
                // index, and a flag with no case leaves view null when it is stored.
                AndroidX.Fragment.App.Fragment view = GetIndexedPage(index);
                if(view == null)
                {
                    switch (_fragment.ViewModel.TabBarViewFlags[index])
                    {
                        case PoolViewModel.PageNodeFlag.MatchProgramPool:
                            view = UnifiedMatchProgramFragment.CreatePagerChild(
                                new UnifiedMatchProgramConfiguration()
                                {
                                    PoolID = _fragment.ViewModel.RowPoolTeam.PoolId,
                                    MatchProgramKind = MatchProgramKind.Pool
                                }
                            );                            
                            break;

                        case PoolViewModel.PageNodeFlag.MatchProgramTeam:
                            view = UnifiedMatchProgramFragment.CreatePagerChild(
                                new UnifiedMatchProgramConfiguration()
                                {
                                    TeamID = _fragment.ViewModel.RowPoolTeam.TeamId,
                                    PoolID = _fragment.ViewModel.RowPoolTeam.PoolId,
                                    MatchProgramKind = MatchProgramKind.Team
                                }
                            );
                            break;

                        case PoolViewModel.PageNodeFlag.TeamList:
                            view = new PoolTeamListFragment(PageMode.PagerChild, _fragment.ViewModel.RowPoolTeam);
                            break;

                        case PoolViewModel.PageNodeFlag.Position:
                            // The position page is told whether the loaded pool uses sub-pools.
                            view = new PoolPositionFragment(PageMode.PagerChild, _fragment.ViewModel.RowPoolTeam, _fragment.ViewModel.PoolInfo.UseSubPool);
                            break;

                        case PoolViewModel.PageNodeFlag.PoolInfo:
                            view = new PoolInfoFragment(PageMode.PagerChild, _fragment.ViewModel.PoolInfo, _fragment.ViewModel.RowPoolTeam);
                            break;

                        case PoolViewModel.PageNodeFlag.TeamInfo:
                            view = new TeamInfoFragment(PageMode.PagerChild, _fragment.ViewModel.RowPoolTeam.TeamId, _fragment.ViewModel.RowPoolTeam.PoolId);
                            break;
                    }
                }
                return SetIndexedPage(view, index);
            }
        }
    }
}
