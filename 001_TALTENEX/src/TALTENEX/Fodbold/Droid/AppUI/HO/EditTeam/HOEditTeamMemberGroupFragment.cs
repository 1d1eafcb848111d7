/*
 * Edits one team member group as a flexible page with a header and a two-tab pager below it. The
 * constructor builds the view model from the team and an optional group. ViewDidLoad then calls
 * SetupRX, and the PageHeaderItems subscription calls InitView once those items are non-null,
 * which hands a FlexibleDataSource to the flexible controller. That data source builds the header
 * from the page header configuration item and creates the PagerFragment, storing it in
 * PagerController so tab selection and page changes can reach it. A message bus channel replaces
 * the view model's group and refreshes the header texts.
 */
#region Using
using System;
using static System.AppPageManager;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.TemplateViews;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.UI;
#endregion
namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditTeam
{
    [Page("HOEditTeamGroup")]
    public class HOEditTeamMemberGroupFragment : FragmentBase, IViewFor<HOEditTeamMemberGroupViewModel>
    {
        #region Properties
        /// <summary>
        /// Kept in BaseViewModel so the base class works on the same instance; the getter casts, so
        /// it throws if BaseViewModel holds another view model type and yields null while unset.
        /// </summary>
        public new HOEditTeamMemberGroupViewModel ViewModel { get => (HOEditTeamMemberGroupViewModel)BaseViewModel; set => BaseViewModel = value; }
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOEditTeamMemberGroupViewModel)value; }
        #endregion
        #region Init
        /// <summary>
        /// A null group is passed on unchanged; the pager's settings tab then falls back to the
        /// team's Id and ClubGUID instead of an existing group.
        /// </summary>
        public HOEditTeamMemberGroupFragment(HOTeamDTO hoTeam, TeamMemberGroupModel? teamMemberGroup = null)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("HOActivityPage"); // Defaults
            AutoRevealPageTopBackgroundImage = true;
            AddUIFeatures(UIFeature.FloatingMenu);

            // Assigned after AddUIFeatures so the view model receives the feature set including
            // the floating menu, and the page mode set above.
            ViewModel = new HOEditTeamMemberGroupViewModel(teamMemberGroup, hoTeam)
                        { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// The payload tuple is ordered (group, team) while the main constructor takes (team,
        /// group), so the items are swapped here.
        /// </summary>
        public HOEditTeamMemberGroupFragment(PageRequest<(TeamMemberGroupModel?, HOTeamDTO)> pageRequest)
                : this(pageRequest.Payload.Item2, pageRequest.Payload.Item1) {}

        /// <summary>
        /// Sets no mode, colours or view model.
        /// </summary>
        public HOEditTeamMemberGroupFragment() {}

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Every non-null PageHeaderItems value calls InitView, so each change rebuilds the
            // flexible controller with a new data source. SynchronizationContext.Current is read
            // when SetupRX runs, so the callback runs on the context of the thread that called it.
            valueObservables.Add(ViewModel
                                .WhenAnyValue(vm => vm.PageHeaderItems)
                                .Where(x => x != null)
                                .ObserveOn(SynchronizationContext.Current)
                                .Subscribe(x =>
                                {
                                    InitView();
                                }));

            // Subscribers receive updates on this named contract; the casts with as leave the
            // header untouched when the header is not a DynamicHeaderFragment with a
            // DynamicHeaderView, and any exception from UpdateTexts is swallowed.
            valueObservables.Add(MessageBus.Current.Listen<TeamMemberGroupModel?>("HOEditTeamMemberGroupUpdateHeader")
                       .Subscribe(item =>
                       {
                           // Assigned first so ViewTitle and GetHeaderSummary are read after the
                           // group has changed.
                           ViewModel.TeamMemberGroup = item;
                           {
                               // Update texts
                               try
                               {
                                   ((HeaderFragment as DynamicHeaderFragment)?
                                       .HeaderView as DynamicHeaderView)?.UpdateTexts(ViewModel.ViewTitle, ViewModel.GetHeaderSummary());
                               }
                               catch {}
                           }
                       }));
        }

        #endregion
        #region Lifecycle
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            // InitView is not called here directly; it waits for the PageHeaderItems subscription
            // set up by SetupRX.
            SetupRX();
        }
        #endregion
        #region Flexible data
        /// <summary>
        /// Supplies the header, content header and bottom pager to the flexible controller, reading
        /// everything from the owning fragment's view model.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            #region Properties
            HOEditTeamMemberGroupFragment _fragment;
            #endregion
            #region Init

            public FlexibleDataSource(HOEditTeamMemberGroupFragment fragment) : base(false)
            {
                _fragment = fragment;
            }
            #endregion
            #region Header

            public override FlexibleScrollHeaderFragment? GetHeader()
            {
                // The null-forgiving operator relies on InitView only being reached from the
                // subscription that filters out null PageHeaderItems. The first item whose Extras
                // is a PageHeaderConfiguration drives the header.
                var pageHeaderConfigurationModel = _fragment.ViewModel.PageHeaderItems!
                    .FirstOrDefault(x => x.Extras is TALTENEX.Fodbold.BLL.ControlConfiguration.PageHeaderConfiguration);
                if (pageHeaderConfigurationModel != null)
                {
                    // Falls back to the base header when the factory returns null; the non-header
                    // items are handled only when a configuration item was found.
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderConfigurationModel, _fragment.ViewModel.NonPageHeaderConfigurationItems)
                    ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                    Header = base.GetHeader();
                // Stored in Header as well as returned, in both branches.
                return Header;
            }

            #endregion
            #region Content header/bottom

            /// <summary>
            /// Uses the given colour when present, otherwise the fragment's bottom content colour;
            /// the null-forgiving Activity assumes the fragment is attached.
            /// </summary>
            public override ViewGroup? GetContentHeader(AlreTor.BLL.Drawing.ColorInfo? color)
                => new ContentViewHeader(_fragment.Activity!)
                   {
                       BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor,
                   };

            public override AndroidX.Fragment.App.Fragment? GetBottom()
            {
                // A new pager is created on each call and kept in PagerController, which
                // OnTabBarIndexSelected and OnFlexiblePageDidChange read.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
            #endregion
        }
        #endregion
        #region Pager
        class PagerFragment : FootballContentPagerFragment
        {
            HOEditTeamMemberGroupFragment _fragment;

            #region Init
            public PagerFragment(HOEditTeamMemberGroupFragment fragment)
            : base(fragment.ViewModel.Tabs.Count(), fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Leaves _fragment null, so GetPage would throw if it had to build a page.
            /// </summary>
            public PagerFragment()
            {}
            #endregion
            #region Pager implementation

            protected override AndroidX.Fragment.App.Fragment? GetPage(int index)
            {
                // Pages are cached per index: a page is built only on the first request, and
                // SetIndexedPage stores and returns it. For example, the first request for index 1
                // creates the members page and later requests return that same instance.
                AndroidX.Fragment.App.Fragment? page = GetIndexedPage(index);
                if (page == null)
                {
                    switch (index)
                    {
                        case 0: // Settings
                            {
                                // An existing group opens its settings; with no group the settings
                                // page is built from the team's Id and ClubGUID.
                                if (_fragment.ViewModel.TeamMemberGroup != null)
                                    page = new HOEditTeamMemberGroupSettingsFragment(_fragment.ViewModel.TeamMemberGroup);
                                else
                                    page = new HOEditTeamMemberGroupSettingsFragment(_fragment.ViewModel.HOTeam.Id, _fragment.ViewModel.HOTeam.ClubGUID);
                                break;
                            }
                                
                        case 1: // Members
                        {
                            // With no group this passes null despite the operator; the members
                            // page then waits until OnFlexiblePageDidChange assigns the group.
                            page = new HOEditTeamMemberGroupPlayersFragment(_fragment.ViewModel.TeamMemberGroup!);
                            break;
                        }
                                
                        default:
                            // Any index beyond 1, for example a third tab, gets an empty template
                            // page.
                            page = new TemplateFlexibleContentFragment();
                            break;
                    }
                }
                return SetIndexedPage(page, index);
            }
            #endregion
        }
        #endregion
        #region Tab bar

        protected override void OnTabBarIndexSelected(int index)
        {
            // Does nothing before GetBottom has created the pager.
            PagerController?.ShowPage(index);
        }
        #endregion
        #region List view

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void OnFlexiblePageDidChange(int pageIndex)
        {
            base.OnFlexiblePageDidChange(pageIndex);
            // Negative indexes and the no-group case are skipped. When the members tab is showing
            // and its view model still has no group, the group is copied in, which triggers that
            // page's member list load.
            if (pageIndex >= 0 && ViewModel.TeamMemberGroup != null)
            {
                // Ensure team member group is synced
                if (PagerController?.CurrentFragment is HOEditTeamMemberGroupPlayersFragment fragment && fragment.ViewModel.TeamMemberGroup == null)
                {
                    fragment.ViewModel.TeamMemberGroup = ViewModel.TeamMemberGroup;
                }
            }
        }
        #endregion
    }
}
