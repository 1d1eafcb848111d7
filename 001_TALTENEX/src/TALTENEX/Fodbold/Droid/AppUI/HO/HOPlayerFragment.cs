/*
 * Hosts one team member's player page as a flexible controller, with a header built from the view
 * model's page-header items and a pager below it. The view model's PageHeaderItems drive
 * construction: ViewDidLoad sets up the reactive subscriptions and then asks for headers, and each
 * non-null header list rebuilds the flexible controller on the captured synchronization context.
 * Page 0 of the pager is the player info tab and page 1 is the absence tab. The pager gets two
 * pages only when the team role is Coach, so other roles see only the info page. Tab bar
 * selections are forwarded to the pager.
 */
using System;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Model;
using System.Linq;
using System.Threading;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using static Android.Views.ViewGroup;
using AndroidX.Fragment.App;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamMemberDTO;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TeamRole = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO.TeamRole;

namespace TALTENEX.Fodbold.Droid.AppUI.HO {

    public class HOPlayerFragment : FragmentBase, ReactiveUI.IViewFor<HOPlayerViewModel> {
        public HOPlayerViewModel ViewModel {
            get { return (HOPlayerViewModel) base.BaseViewModel; }
            set { BaseViewModel = value; }
        }
        object ReactiveUI.IViewFor.ViewModel {
            get => ViewModel;
            set => ViewModel = (HOPlayerViewModel) value;
        }
        /// <summary>
        /// The data source sets this to whatever header it returned, including the base fallback.
        /// </summary>
        public FlexibleScrollHeaderFragment _header;

        public HOPlayerFragment () : base () {
        }

        public HOPlayerFragment (HOTeamMemberDTO hoTeamMember, int clubId, Guid clubGuid, TeamRole teamRole, int teamId) : base () {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

            StatusBarStyle = VisualAppearance.Light;
            AutoRevealPageTopBackgroundImage = true;
            // Set before the view model is created, so AssociatedUIFeatures receives the
            // floating-menu feature.
            UIFeatures = new[] { UIFeature.FloatingMenu };

            ViewModel = new HOPlayerViewModel(hoTeamMember, clubId, clubGuid, teamRole, teamId) {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // WhereNotNull skips the state before headers arrive. Each later non-null list calls
            // InitView again, which creates a new data source.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .WhereNotNull()
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => InitView()));
        }

        public override void ViewDidLoad () {
            base.ViewDidLoad();
            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
            SetDefaultNavigationBarButtons();
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            // PagerController is assigned only in GetBottom, so a tab selection that arrives
            // before the flexible controller is built does nothing.
            PagerController?.ShowPage(index);
        }
        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private class FlexibleDataSource : FlexibleScrollDataSource {
            private HOPlayerFragment _fragment;

            public FlexibleDataSource (HOPlayerFragment fragment) : base(false) {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader () {
                // Takes the first item whose Extras is a PageHeaderConfiguration. The remaining
                // non-header items go to the factory and to HandleNonPageHeaderConfigurationItems.
                var headerConfiguration = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if (headerConfiguration != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headerConfiguration, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                    // Recorded in both branches, so _header always matches the last header this
                    // data source returned.
                    _fragment._header = Header;
                    return Header;
                }

                Header = base.GetHeader();
                _fragment._header = Header;
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom () {
                // For the page count, the Coach role gets 2 (info and absence) and any other role
                // gets 1 (info only). The pager starts at the fragment's InitialTabIndex.
                _fragment.PagerController = new PagerFragment(_fragment, _fragment.ViewModel.TeamRole == TeamRole.Coach ? 2 : 1) {
                    InitialPageIndex = _fragment.InitialTabIndex
                };
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment {
            private HOPlayerFragment _fragment;

            public PagerFragment(HOPlayerFragment fragment, int pageCount) : base(pageCount, fragment.BottomContentBackgroundColor) => _fragment = fragment;
            public PagerFragment () : base () { }

            protected override AndroidX.Fragment.App.Fragment GetPage (int index) {
                // Reuses a page already stored for this index, and builds a new one only when none
                // exists.
                var fragment = GetIndexedPage(index);

                if (fragment == null)
                {
                    switch (index)
                    {
                        case 0:
                            // The info tab is built from the same member, club and role as this
                            // page, and DynamicButtonsIdentifier tags it as "PlayerInfo".
                            fragment = new HOPlayerInfoFragment(_fragment.ViewModel.HOTeamMember, _fragment.ViewModel.ClubId, _fragment.ViewModel.ClubGuid, _fragment.ViewModel.TeamRole) { DynamicButtonsIdentifier = "PlayerInfo" };
                            break;
                        case 1:
                            // The absence tab runs in pager-child mode with the member, club guid
                            // and team id. It is reached only when the pager has two pages.
                            fragment = new HOPlayerAbsenceFragment(_fragment.ViewModel.HOTeamMember, _fragment.ViewModel.ClubGuid, _fragment.ViewModel.TeamId) { DynamicButtonsIdentifier = "PlayerAbsence" };
                            break;
                        // For any other index, fragment stays null, and that null is what goes to
                        // SetIndexedPage.
                        default:
                            break;
                    }
                }
                return SetIndexedPage(fragment, index);
            }
        }
    }
}
