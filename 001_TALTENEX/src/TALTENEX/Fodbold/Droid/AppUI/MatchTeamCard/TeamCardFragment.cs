/*
 * Hosts the team card screen: a collapsible header built from the view model's page header items
 * above a pager with one page per entry in TabFlags. The constructor creates the view model for
 * the match and team side and listens on its message bus for the warnings dialog request. Each
 * non-null PageHeaderItems value runs InitView, which builds the flexible controller with a data
 * source. The data source supplies the header, the content header and the pager. The pager creates
 * each tab's page on first use, passing the view model's RuntimeID so child pages can reach this
 * view model. Page changes after the first are reported back to the view model as tab flags.
 */
using Android.OS;
using TALTENEX.Fodbold.BLL.Model;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using System.Reactive.Linq;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform;
using static AndroidX.ViewPager2.Widget.ViewPager2;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;

/// <summary>
/// Control which allows players and officials to register their team card status for a given match.
/// </summary>
public class TeamCardFragment : FragmentBase, IViewFor<TeamCardViewModel>
{
    public new TeamCardViewModel ViewModel { get { return (TeamCardViewModel)BaseViewModel; } set { BaseViewModel = value; } }
    object IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (TeamCardViewModel)value; } }

    /// <summary>
    /// Suppresses the tab-change report for the first page change, which comes from the initial
    /// layout rather than from the user.
    /// </summary>
    private bool _isFirstLoad = true;

    #region Init

    public TeamCardFragment(UnifiedMatch match, TeamSide teamSide)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;

        PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
        AutoRevealPageTopBackgroundImage = false;

        // Replaces any inherited features; the same array is handed to the view model as
        // AssociatedUIFeatures.
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.ContextMenu];

        ViewModel = new TeamCardViewModel(match, teamSide)
        {
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };

        // Subscribed in the constructor and kept in valueObservables. Only
        // TeamCardWarningsDialogViewInteraction opens a dialog; other configurations on this
        // channel are ignored. The dialog content is built with the fragment's Context at the time
        // the message arrives.
        valueObservables.Add(ViewModel.RxMessageBus.Listen<RxViewInteractionConfiguration>("OnStartRxViewInteraction").Subscribe(x =>
        {
            if (x is TeamCardWarningsDialogViewInteraction configuration)
            {
                var content = new TeamCardWarningsDialogContent(Context, configuration);
                var matchTeamWarningsDialog = new FootballDialog<TeamCardWarningsDialogContent>(configuration.DialogTitle, content);

                matchTeamWarningsDialog.Show();
            }
        }));
    }

    public TeamCardFragment()
    {
    }

    #endregion

    #region Events

    /// <summary>
    /// The method reacts to the calculations and changes made to page header items from the view model.
    /// </summary>
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // Every non-null PageHeaderItems value runs InitView again, so a later header change
        // rebuilds the whole flexible controller, pager included.
        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x => { this.InitView(); }));
    }

    // This method is called after the activity has been created and the view is ready
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // Navigation bar buttons are set before the reactive wiring starts.
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnTabBarIndexSelected(int index)
    {
        // PagerController is assigned by the data source's GetBottom, so this relies on InitView
        // having run.
        PagerController.ShowPage(index);
    }

    /// <summary>
    /// Example: the first call, with page 0, only clears the flag; a later call with page 2 reports
    /// TabFlags[2]. pageIndex must be within TabFlags.
    /// </summary>
    protected override void OnFlexiblePageDidChange(int pageIndex)
    {
        base.OnFlexiblePageDidChange(pageIndex);

        if (!_isFirstLoad)
        {
            ViewModel.HandleTabChanged(ViewModel.TabFlags[pageIndex]);
        }

        _isFirstLoad = false;
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// Represents abstraction of a flexible data source.
    /// </summary>
    private class FlexibleDataSource : FlexibleScrollDataSource
    {
        /// <summary>
        /// Owning fragment; every member reads its view model and colours through it.
        /// </summary>
        private TeamCardFragment _fragment;

        public FlexibleDataSource(TeamCardFragment fragment)
            : base(false)
        {
            this._fragment = fragment;
        }

        /// <summary>
        /// Uses the first item whose Extras is a PageHeaderConfiguration. If the factory returns
        /// null, or no such item exists, the base header is used. The remaining configuration items
        /// go to the fragment only when a header item was found. The result is also stored in
        /// Header.
        /// </summary>
        public override FlexibleScrollHeaderFragment GetHeader()
        {
            var pageHeaderItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

            if (pageHeaderItem != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = base.GetHeader();
            }

            return Header;
        }

        public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
        {
            // A null color falls back to the fragment's BottomContentBackgroundColor.
            return new ViewHeaders.ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
            };
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // A new pager is created on each call and stored on the fragment so tab bar selections
            // can reach it.
            _fragment.PagerController = new PagerFragment(_fragment);

            return _fragment.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
        private TeamCardFragment _fragment;

        public PagerFragment() { }

        /// <summary>
        /// Page count is fixed at TabFlags.Count when the pager is created.
        /// </summary>
        public PagerFragment(TeamCardFragment fragment) : base(fragment.ViewModel.TabFlags.Count, fragment.BottomContentBackgroundColor)
        {
            _fragment = fragment;
        }

        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            // Pages already built are taken from the pager's index cache and not re-created.
            var result = GetIndexedPage(index);

            if (result == null)
            {
                // Create a fragment depending on the given index
                var det = _fragment.ViewModel.TabFlags[index];

                // Players and Officials share one fragment type that differs only by role;
                // TeamCard and TeamCardOpponent share one that differs by the opponent flag.
                switch (det)
                {
                    case TeamCardViewModel.TabFlag.Players:
                        result = new TeamCardSelectPersonsFragment(PageMode.PagerChild, TeamCardRole.Player, _fragment.ViewModel.RuntimeID);
                        break;
                    case TeamCardViewModel.TabFlag.Officials:
                        result = new TeamCardSelectPersonsFragment(PageMode.PagerChild, TeamCardRole.Official, _fragment.ViewModel.RuntimeID);
                        break;
                    case TeamCardViewModel.TabFlag.TeamCard:
                        result = new TeamCardDisplayFragment(PageMode.PagerChild, false, _fragment.ViewModel.RuntimeID);
                        break;
                    case TeamCardViewModel.TabFlag.TeamCardOpponent:
                        result = new TeamCardDisplayFragment(PageMode.PagerChild, true, _fragment.ViewModel.RuntimeID);
                        break;
                    case TeamCardViewModel.TabFlag.Contacts:
                        var match = _fragment.ViewModel.Match;
                        // Team, stadium ids go through ToInt because the contacts fragment takes
                        // integers.
                        result = new Match.MatchContactsFragment(PageMode.PagerChild, match.MatchId, match.PoolId, match.RowId, match.HomeTeamId.ToInt(), match.AwayTeamId.ToInt(), match.StadiumId.ToInt(), false, true);
                        break;

                    default:
                        // A tab flag without its own case gets an empty template page, so the
                        // pager never receives null.
                        result = new TemplateViews.TemplateFlexibleContentFragment(); break;
                }
            }

            // Caches the page under its index and returns it.
            return SetIndexedPage(result, index);
        }
    }
    #endregion
}
