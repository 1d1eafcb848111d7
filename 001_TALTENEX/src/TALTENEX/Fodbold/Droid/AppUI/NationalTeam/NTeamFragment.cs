/*
 * Builds a national-team page for one gender, and optionally for one team type and year range, as
 * a flexible scroll page with a red background. The page is driven by a chain of view-model
 * subscriptions. A non-null TeamType loads matches and calendar data. Non-null Matches build the
 * page header items. Non-null PageHeaderItems create the flexible controller, whose data source
 * supplies the header, a content header and a one-page pager holding the match list. A separate
 * subscription subscribes the user to the calendar feed when TriggerICal becomes true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.NTeam;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.NationalTeam;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using AndroidX.Fragment;
using System;
using System.Reactive.Linq;
using Android.Views;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam;

[Page("NTeamPage")]
public class NTeamFragment : FragmentBase, IViewFor<NTeamViewModel>
{
    /// <summary>
    /// Stores the view model in the shared BaseViewModel slot and casts it back on read, so a base
    /// view model of another type makes this getter throw InvalidCastException.
    /// </summary>
    public new NTeamViewModel ViewModel { get => (NTeamViewModel)BaseViewModel; set => BaseViewModel = value; }
    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (NTeamViewModel)value; }

    private int _yearFrom;
    private int _yearTo;

    /// <summary>
    /// Leaves team type and year range to the NTeamViewModel gender-only constructor.
    /// </summary>
    public NTeamFragment(Gender gender)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

        PageTopBackgroundImageReference = new PageHeaderImageReference("NationalTeam");
        AutoRevealPageTopBackgroundImage = true;

        AddUIFeatures([UIFeature.FloatingMenu]);

        // This runs after AddUIFeatures, so AssociatedUIFeatures already contains FloatingMenu.
        ViewModel = new NTeamViewModel(gender)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    public NTeamFragment(Gender gender, NTeamTeamTypeDTO teamType, int? yearFrom=null, int? yearTo=null)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

        PageTopBackgroundImageReference = new PageHeaderImageReference("NationalTeam");
        AutoRevealPageTopBackgroundImage = true;

        AddUIFeatures([UIFeature.FloatingMenu]);

        ViewModel = new NTeamViewModel(gender, teamType, yearFrom, yearTo)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// Unpacks a page request into the full constructor, so its YearFrom and YearTo go through as
    /// given, null included.
    /// </summary>
    public NTeamFragment(NTeamPageRequest pr) : this(pr.Gender, pr.TeamType, pr.YearFrom, pr.YearTo) { }
    /// <summary>
    /// Sets no styling and no view model.
    /// </summary>
    public NTeamFragment() { }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // WhenAnyValue emits the current value on subscribe, so a TeamType already set in the
        // constructor starts loading immediately. ObserveOn uses the SynchronizationContext
        // current when this chain is built, so each handler runs on that context.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TeamType).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                ViewModel.GetICalAndMatches();
            }));
        // Second link: once Matches is non-null, the header items are built from it, which in turn
        // feeds the PageHeaderItems subscription below.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Matches).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                ViewModel.InitPageHeader();
            }));
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                InitView();
            }));
        // Only a true value passes; null and false are both filtered out by GetValueOrDefault. The
        // ICalHelper is created from the fragment's Context at trigger time.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TriggerICal).Where(x => x.GetValueOrDefault())
           .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
           {
               var helper = new ICalHelper(Context);
               helper.SubscribeWithUser(ViewModel.ICalUrl, AlreTor.BLL.ICalContentType.MatchProgram, null, null);
           }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons(null);
        // Runs after the base load and the navigation bar setup, so the subscriptions are wired
        // only once the view exists.
        SetupRX();     
    }

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    class FlexibleDataSource : FlexibleScrollDataSource
    {
        private readonly NTeamFragment _fragment;

        public FlexibleDataSource(NTeamFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Uses the first header tile whose Extras is a PageHeaderConfiguration. If the factory
            // returns null, the base header is used. The remaining items are handed to the
            // fragment only in this branch.
            TileModel model2 = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (model2 != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(model2, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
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
            // A null colour falls back to the fragment's bottom content background colour.
            return new ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
            };
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // The pager is stored on the fragment so the fragment can reach it, and it opens at
            // the fragment's InitialTabIndex.
            _fragment.PagerController = new PagerFragment(_fragment)
            {
                InitialPageIndex = _fragment.InitialTabIndex
            };

            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment
    {
        private readonly NTeamFragment _fragment;

        /// <summary>
        /// Fixes the pager to a single page and gives it the fragment's bottom background colour.
        /// </summary>
        public PagerFragment(NTeamFragment fragment) : base(pageCount:1, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        public PagerFragment()
        {
        }

        protected override Fragment GetPage(int index)
        {
            // Reuses a cached page when one exists. Otherwise it builds the match list from the
            // view model's current filter and the Matches already loaded. SetIndexedPage caches it
            // so later calls return the same fragment.
            Fragment fragment = GetIndexedPage(index) ?? new NTeamMatchListFragment(_fragment.ViewModel.Gender, _fragment.ViewModel.TeamType, _fragment.ViewModel.YearFrom, _fragment.ViewModel.YearTo,
    _fragment.ViewModel.Matches);


            return SetIndexedPage(fragment, index);
        }
    }

}
