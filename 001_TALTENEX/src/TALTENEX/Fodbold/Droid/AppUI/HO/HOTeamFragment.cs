/*
 * Shows one team as a flexible-controller page with a header and a four-page pager: team
 * activities, club activities, team board and players. The page is built only after the view model
 * publishes page header items. FlexibleDataSource then supplies the header, the content header and
 * the pager. Tab selection switches pager pages and refreshes the content header's sponsor for
 * that index. A deep link id given at construction is handed to the pager as its initial page id,
 * and message-center composer and team invitation requests are opened from here.
 */
using System;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AndroidX.RecyclerView.Widget;
using AndroidX.ConstraintLayout.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Content.Res;
using Square.Picasso;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI;
using static Android.Views.View;
using Android.Provider;
using AlreTor.BLL.Media;
using AndroidX.AppCompat.App;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL.Drawing;
using Java.Lang;
using AlreTor.BLL.UI;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.PageRequests;
using static TALTENEX.Fodbold.BLL.UIFeature;
using static Android.Resource;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs;
using AndroidX.Fragment.App;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using TALTENEX.Fodbold.Droid.AppUI.TemplateViews;
using AndroidX.Core.App;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    /// <summary>
    /// Team page; its child pages are created on request by PagerFragment.
    /// </summary>
    [AlreTor.BLL.UI.Page("HOTeamPage")]
    public class HOTeamFragment : FragmentBase, IViewFor<HOTeamViewModel>
    {

        new public HOTeamViewModel ViewModel
        {
            get { return (HOTeamViewModel)base.BaseViewModel; }
            set { base.BaseViewModel = value; }
        }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOTeamViewModel)value; }

        /// <summary>
        /// The team this page was built for; PagerFragment passes it to each of the four child
        /// pages.
        /// </summary>
        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// deeplinkId defaults to an empty string. It is kept in DeepLinkID and later given to the
        /// pager as InitialPageDeepLinkID.
        /// </summary>
        public HOTeamFragment(HOTeamDTO hoTeam, string deeplinkId = "")
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            AutoRevealPageTopBackgroundImage = true;
            // The header image reference is tagged with the team's ClubGUID and Id.
            PageTopBackgroundImageReference = new BLL.Media.PageHeaderImageReference("HOActivityPage")
            {
                KOClubId = hoTeam.ClubGUID,
                KOTeamId = hoTeam.Id,
            };
            AddUIFeatures(UIFeature.FloatingMenu, UIFeature.MediaPicker);
            DeepLinkID = deeplinkId;
            // Created after Mode and UIFeatures are set, since both values are copied into the
            // view model.
            ViewModel = new HOTeamViewModel(hoTeam, 0)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
            HOTeam = hoTeam;
        }

        /// <summary>
        /// Page-request entry point: the request's team is used, and its ChildPageIdentifier
        /// becomes the deep link id passed on to the pager.
        /// </summary>
        public HOTeamFragment(BLL.PageRequests.HOTeamPageRequest pageRequest) : this(pageRequest.HOTeam, pageRequest.ChildPageIdentifier)
        {
            
        }

        /// <summary>
        /// Leaves HOTeam and the view model unset.
        /// </summary>
        public HOTeamFragment()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Waits for non-null header items before building, since GetHeader enumerates
            // PageHeaderItems. WhenAnyValue also delivers a value that is already present when the
            // subscription starts.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// The pager may not exist yet when a tab is selected. In that case the page switch is
        /// skipped, but the sponsor still updates for the index.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            if (PagerController != null)
            {
                PagerController.ShowPage(index);
            }
            
            SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            // Message-center composers are pushed as a full page, and only when no other handler
            // has taken the request.
            if (configuration is MessageCenterComposerViewInteraction config && !configuration.IsHandled)
            {
                new AppUI.MessageCenter.MessageCenterComposerFragment(config).Push();
                configuration.IsHandled = true;
                return;
            }
            // Team invitations open a dialog page that wraps an invitation content view, titled
            // with DialogTitle. This branch sets IsHandled without checking it first.
            if (configuration is HOTeamInvitationViewInteraction hoTeamInviteConfig)
            {
                var contentView = new HOTeamInvitationDialogContentView(Context, hoTeamInviteConfig);
                GenericViewEditPageFragment<HOTeamInvitationDialogContentView> dialog = new(contentView, hoTeamInviteConfig.DialogTitle);
                dialog.Present();
                configuration.IsHandled = true;
            }
        }

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private HOTeamFragment _fragment;

            public FlexibleDataSource(HOTeamFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the same header choice as the board message page: the first
            /// PageHeaderConfiguration item, the factory header or the base header as fallback.
            /// NonPageHeaderConfigurationItems are processed only when such an item exists.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headerItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
                if (headerItem != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headerItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    return Header;
                }
                else
                {
                    Header = base.GetHeader();
                    return Header;
                }
                
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // InitialPageDeepLinkID carries the fragment's deep link id, empty by default,
                // into the new pager.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageDeepLinkID = _fragment.DeepLinkID
                };

                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private HOTeamFragment _fragment;

            /// <summary>
            /// The 4 given to the base and InitialOffscreenPageLimit = 4 match the four indexed
            /// cases in GetPage.
            /// </summary>
            public PagerFragment(HOTeamFragment fragment) : base(4, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
                InitialOffscreenPageLimit = 4;
            }
            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // A page returned by GetIndexedPage is reused; otherwise the switch builds one and
                // passes it to SetIndexedPage with its index. For example, index 2 builds the team
                // board for HOTeam with the person from LegacyHOViewModel.GetHOPerson(), tagged
                // TeamBoard. Indexes outside 0–3 get a TemplateFlexibleContentFragment.
                var indexedFragment = GetIndexedPage(index);
                Fragment fragment = indexedFragment ?? (index switch
                {
                    0 => new HOTeamActivitiesFragment(_fragment.HOTeam) { DeepLinkID = "TeamActivities" },
                    1 => new ClubActivitiesListFragment(BLL.PageMode.PagerChild, _fragment.HOTeam) { DeepLinkID = "ClubActivities" },
                    2 => new HOTeamBoardFragment(_fragment.HOTeam, _fragment.ViewModel.LegacyHOViewModel.GetHOPerson()) { DeepLinkID = "TeamBoard" },
                    3 => new HOPlayerListFragment(_fragment.HOTeam) { DeepLinkID = "Players", DynamicButtonsIdentifier = "EditTeam" },
                    _ => new TemplateFlexibleContentFragment()
                });

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
