// The match page: the match header with a tab bar over the match's pages (info, live or facts, line-ups, contacts, team cards, referee report).
using System;
using System.Linq;
using Android.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.MatchEvent;
using TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;
using TALTENEX.Fodbold.Droid.AppUI.TeamFormation;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using TabFlag = TALTENEX.Fodbold.BLL.ViewModels.Match.MatchViewModel.TabFlag;

namespace TALTENEX.Fodbold.Droid.AppUI.Match;

/// <summary>
/// Hosts a flexible scroll page. Once the view model has set its header items, the header fragment
/// is built from them and the bottom becomes a pager. The pager creates one child fragment per tab
/// flag lazily. Selecting a tab shows its pager page and swaps the content header's sponsor.
/// </summary>
[Page("MatchPage")]
public class MatchFragment : FragmentBase, IViewFor<MatchViewModel>
{
    /// <summary>
    /// Only the club-match constructor sets this; it is passed on to the info page.
    /// </summary>
    readonly int? _teamId;

    public MatchViewModel ViewModel
    {
        get => (MatchViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (MatchViewModel)value;
    }

    /// <summary>
    /// A club match, fetched by its match and pool; teamId is the team the info page is seen from.
    /// </summary>
    public MatchFragment(int matchId, int poolId, int? teamId = null, string deepLinkID = "")
        : this(new MatchViewModel(matchId, poolId, deepLinkID ?? ""))
    {
        _teamId = teamId;
    }

    /// <summary>
    /// A national team match.
    /// </summary>
    public MatchFragment(int matchId, Gender gender, NTeamTeamTypeDTO teamType, string deepLinkID = "")
        : this(new MatchViewModel(matchId, gender, teamType, deepLinkID ?? ""))
    {
    }

    /// <summary>
    /// A match already loaded, such as a referee's match.
    /// </summary>
    public MatchFragment(UnifiedMatch match, string deepLinkID = "")
        : this(new MatchViewModel(match, deepLinkID ?? ""))
    {
    }

    /// <summary>
    /// The request's ChildPageIdentifier becomes the deep link id of a club match.
    /// </summary>
    public MatchFragment(MatchPageRequest pageRequest)
        : this(pageRequest.MatchId, pageRequest.PoolId, pageRequest.TeamId, pageRequest.ChildPageIdentifier)
    {
    }

    /// <summary>
    /// Android recreates fragments through a public parameterless constructor; no view model is set
    /// here.
    /// </summary>
    public MatchFragment()
    {
    }

    MatchFragment(MatchViewModel viewModel)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("MatchPage");
        AutoRevealPageTopBackgroundImage = true;

        // A null Match counts as not a referee match, so a match fetched after construction gets
        // only the floating menu.
        UIFeatures = viewModel.Match?.IsRefMatch == true ? new[] { UIFeature.FloatingMenu, UIFeature.ContextMenu } : new[] { UIFeature.FloatingMenu };

        // The view model receives the same mode and feature list before it is assigned.
        viewModel.PageMode = Mode;
        viewModel.AssociatedUIFeatures = UIFeatures;
        ViewModel = viewModel;
    }

    public override void OnStart()
    {
        base.OnStart();
        // Only on the first start, so navigation buttons and Rx bindings are set once even across
        // stop and restart.
        if (startCount == 1)
        {
            SetDefaultNavigationBarButtons();

            SetupRX();
        }
    }

    public override void OnResume()
    {
        base.OnResume();
        // A match given to the constructor is shown at once and is not fetched again here.
        if (resumeCount == 1 && ViewModel.Match == null)
        {
            (ViewModel.GetMatch ?? ViewModel.GetNationalMatch)?.Execute().Subscribe();
        }
    }

    /// <summary>
    /// The tabs are known once the match is loaded and its header items are set.
    /// </summary>
    protected override void OnPageHeaderItemsWasSet()
    {
        // The data source reads the header items, so it is created only after they exist.
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // PagerController is null until the data source's GetBottom has built the pager.
        PagerController?.ShowPage(index);
        SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
    }

    AndroidX.Fragment.App.Fragment CreatePage(TabFlag flag)
    {
        var match = ViewModel.Match;

        // The Live tab shows the live score report while the match is live and match facts
        // otherwise. An unknown flag gives null, which GetPage passes on to SetIndexedPage.
        return flag switch
        {
            TabFlag.Info => new MatchInfoFragment(match, _teamId),
            TabFlag.Live => new MatchEventReportFragment(match, match.LiveScoreStatus == LiveScoreStatus.Live ? MatchEventReportType.Livescore : MatchEventReportType.MatchFact, true),
            TabFlag.TeamFormation => new TeamFormationFragment(PageMode.PagerChild, match),
            TabFlag.Contact => new MatchContactsFragment(PageMode.PagerChild, match.MatchId, match.PoolId, match.RowId, match.HomeTeamId.ToInt(), match.AwayTeamId.ToInt(), match.StadiumId.ToInt(), match.IsRefMatch),
            TabFlag.HomeTeamCard => RefereeTeamCard(match, match.HomeTeamId.ToInt()),
            TabFlag.AwayTeamCard => RefereeTeamCard(match, match.AwayTeamId.ToInt()),
            TabFlag.RefReport => new MatchEventReportFragment(match.RefMatch, false),
            _ => null
        };
    }

    /// <summary>
    /// A referee's match (only it has the team card tabs): the team's card, whose players and officials the referee books.
    /// </summary>
    static iOS.AppUI.Match.MatchTeamCardFragment RefereeTeamCard(UnifiedMatch match, int teamId)
    {
        // RefMatch and RefereeMatch are read without null checks, so these tabs need a referee
        // match; a missing card type gives 0.
        var refMatch = match.RefMatch.RefereeMatch;
        var page = new iOS.AppUI.Match.MatchTeamCardFragment(match.MatchId, match.PoolId, teamId, refMatch.MatchTeamCardType?.Id ?? 0, refMatch.ShowOfficials);
        // Booking state is copied onto the card page's view model after it is built.
        page.ViewModel.RefIsBookingOpen = refMatch.IsBookingOpen;
        page.ViewModel.RefIsBookingText = refMatch.IsBookingText;
        page.ViewModel.RefIsTALTENEXBookingText = refMatch.IsTALTENEXBookingText;
        return page;
    }

    class FlexibleDataSource(MatchFragment fragment) : FlexibleScrollDataSource(false)
    {
        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Only the first item whose Extras is a PageHeaderConfiguration builds the header; the
            // other items go to HandleNonPageHeaderConfigurationItems.
            var pageHeaderModel = fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

            if (pageHeaderModel != null)
            {
                // A null result from the factory falls back to the base header.
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel, fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();

                fragment.HandleNonPageHeaderConfigurationItems(fragment.ViewModel.NonPageHeaderConfigurationItems);

                return Header;
            }

            Header = base.GetHeader();

            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo color)
        {
            // A null colour falls back to the page's bottom background colour.
            return new ContentViewHeader(fragment.Activity) { BackgroundColor = color?.NativeColor() ?? fragment.BottomContentBackgroundColor };
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // Stored on the fragment so that tab selection can reach the pager.
            fragment.PagerController = new PagerFragment(fragment);

            return fragment.PagerController;
        }
    }

    public class PagerFragment : FootballContentPagerFragment
    {
        readonly MatchFragment _fragment;

        /// <summary>
        /// One page a tab of the view model's TabFlags.
        /// </summary>
        public PagerFragment(MatchFragment fragment) : base(fragment.ViewModel.TabFlags.Count, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor; no owning
        /// fragment is set here.
        /// </summary>
        public PagerFragment()
        {
        }

        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            // A cached page is reused. Otherwise one is created from the flag at that index and
            // cached by SetIndexedPage. An out-of-range index skips creation.
            var page = GetIndexedPage(index);

            if (page == null && index >= 0 && index < _fragment.ViewModel.TabFlags.Count)
            {
                page = _fragment.CreatePage(_fragment.ViewModel.TabFlags[index]);
            }

            return SetIndexedPage(page, index);
        }
    }
}
