/*
 * Backs a match page. It loads one match or takes one already loaded, and turns it into header
 * tiles, a tab bar and a sponsor banner. Regular and referee matches load through the match
 * service, and national-team matches through the national-team service. Assigning Match is what
 * builds the header, and once PageHeaderItems exists, later assignments do not rebuild it. For
 * matches that are neither national nor referee, the share, calendar and notification buttons are
 * rebuilt after tab clicks and order fetches, so they follow the selected tab and the user's
 * live-score order. Referee matches instead get a remove button and booking and report entries in
 * the context menu, which call the referee service or post bus messages.
 */
using System;
using System.Linq;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Auth;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.ViewModels.Referee;
using TALTENEX.Fodbold.BLL.Sponsor;

using Newtonsoft.Json;
using System.Collections.Generic;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Reactive;
using Splat;

using System.Diagnostics;

using AlreTor.BLL;
using AlreTor.BLL.RxUI;

using static AlreTor.BLL.RxUI.ReactiveCommandExtensions;
using TALTENEX.Fodbold.BLL.Styling;
using Microsoft.Maui.Graphics.Text;
using API = TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels.Match
{
    /// <summary>
    /// Each constructor registers the instance with ViewModelProvider under its RuntimeID. The
    /// id-based and ready-match constructors create GetMatch, while the national constructor
    /// creates only GetNationalMatch, so the other command stays null on that instance.
    /// </summary>
    public class MatchViewModel : ViewModelBase
    {
        /// <summary>
        /// Tab kinds. TabFlags holds the ones a given match shows, in tab order, and a tab's
        /// position in that list is the page index used for sponsors, deep links and the share
        /// button.
        /// </summary>
        public enum TabFlag { Info, Live, TeamFormation, Contact, HomeTeamCard, AwayTeamCard, RefReport };

        //datasource
        public ReactiveCommand<Unit, Model.UnifiedMatch> GetMatch { get; private set; }
        /// <summary>
        /// Created only by the national-team constructor; its output is the loaded match or null.
        /// </summary>
        public ReactiveCommand<Unit, Model.UnifiedMatch> GetNationalMatch { get; private set; }

        /// <summary>
        /// Run by the share button when the selected tab is not the formation tab; if it is
        /// unassigned, nothing happens.
        /// </summary>
        public Action BeginShare;

        //object
        private UnifiedMatch _match;
        public UnifiedMatch Match
        {
            get
            {
                return _match;
            }
            private set
            {
                _match = value;
                // Every assignment calls the header builder, but the builder returns at once when
                // PageHeaderItems already exists, so only the first match that gets through shapes
                // the tabs and header.
                InitPageHeaderItems();
            }
        }

        /// <summary>
        /// Created in InitPageHeaderItems and dereferenced without a null check by the button
        /// update, which runs from the builder itself, from tab clicks and after each order fetch
        /// that returns a non-null order.
        /// </summary>
        MatchPageHeaderConfiguration _pageHeaderConfiguration;

        /// <summary>
        /// Set by InitPageHeaderItems and null before that; the share-button code and
        /// OpenBookingView index into it.
        /// </summary>
        public List<TabFlag> TabFlags { get; set; }

        /// <summary>
        /// The user's notification order for this match. FetchOrderMatch stores it only when the
        /// service returns one, so null means no order is known yet.
        /// </summary>
        public OrderMatchDTO orderMatch;
        public Gender Gender { get; set; }
        public NTeamTeamTypeDTO TeamType { get; set; }

        /// <summary>
        /// True only when the id-and-pool constructor receives the deep link MatchFact.
        /// </summary>
        public bool IsMatchFactInitialTab { get; private set; } = false;

        /// <summary>
        /// Read once, when the header is built, to choose which tab's sponsor goes into the content
        /// header.
        /// </summary>
        private string _deepLink;
        /// <summary>
        /// Loads by id. Nothing is fetched until GetMatch is executed, and a successful run assigns
        /// Match and so builds the header.
        /// </summary>
        public MatchViewModel(int matchId, int poolId, string deepLink = "")
        {
            GetMatch = ReactiveUI.ReactiveCommand.CreateFromTask(_ => GetMatchImpl(matchId, poolId));

            // Registration is what lets the static SharedMatchVideo getter return a value while
            // this page exists.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            _deepLink = deepLink;
            if (deepLink == "MatchFact")
            {
                IsMatchFactInitialTab = true;
            }

            // Screen tracking is manual here, and each constructor sets its own tracking segment.
            AnalyticsScreenTrackingMode = ViewModelBase.AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.TU;
        }

        /// <summary>
        /// Gender and TeamType are stored before any load. The national sponsor banners read them
        /// when the header is built after GetNationalMatch succeeds.
        /// </summary>
        public MatchViewModel(int matchId, Gender gender, NTeamTeamTypeDTO teamType, string deepLink = "")
        {
            GetNationalMatch = ReactiveUI.ReactiveCommand.CreateFromTask(_ => GetNationalMatchImpl(matchId));
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            _deepLink = deepLink;
            Gender = gender;
            TeamType = teamType;

            AnalyticsScreenTrackingMode = ViewModelBase.AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.LH;
        }

        /// <summary>
        /// For a match already in hand, the header is built at once by the assignment below.
        /// GetMatch can later reload the same match id and pool.
        /// </summary>
        public MatchViewModel(UnifiedMatch match, string deepLink = "")
        {
            _deepLink = deepLink;

            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            GetMatch = ReactiveUI.ReactiveCommand.CreateFromTask(_ => GetMatchImpl(match.MatchId, match.PoolId));
            this.Match = match; 

            AnalyticsScreenTrackingMode = ViewModelBase.AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        /// <summary>
        /// Builds three tiles in order: the match header, the tab bar, and a content header
        /// carrying the sponsor of the starting tab. TabFlags is chosen by match kind, and every
        /// tab item forwards its click to the tab bar's handler and then refreshes the header
        /// buttons.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems is not null)
            {
                return;
            }

            // A failed load arrives here with null. The user sees an alert and PageHeaderItems
            // stays null, so a later non-null assignment can still build the header.
            if (Match is null)
            {
                RxInteraction.Command.ShowAlertDialog("Der skete en fejl under hentning af kampdata.");
                return;
            }

            var items = new List<TileModel>();

            _pageHeaderConfiguration = new MatchPageHeaderConfiguration(Match, true);
            // TabFlags is normally still null at this point. The share button built here therefore
            // compares against a formation index of -1, until a tab click or order fetch rebuilds
            // it.
            UpdatePageHeaderButtonsIfNeeded();

            _pageHeaderConfiguration.ShowMatchTeamCardConditionRequiredTextIfAvailable = false;

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.MatchPageHeader.ToString(),
                Extras = _pageHeaderConfiguration
            });

            var tabBarConfiguration = new TabBarConfiguration();

            var tabBarItemModels = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>();

            var tabIndex = 0;
            // National matches get Info at index 0 and Live at index 1.
            if (Match.National.IsNationalMatch)
            {
                TabFlags = new List<TabFlag> { TabFlag.Info, TabFlag.Live };
                TabFlags.ForEach(flag =>
                {
                    switch (flag)
                    {
                        case TabFlag.Info:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("Info_80"))
                                    .SetTitle(TXT.Get("match_info"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        // The tab bar's own ItemClicked runs first, then the
                                        // header buttons are rebuilt, because the share button's
                                        // text and action depend on the page now selected.
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.Live:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("Fact_Inverse_80"))
                                    .SetTitle(TXT.Get("match_facts"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                    }
                    tabIndex++;
                });
            }
            else if (Match.IsRefMatch)
            {
                // Referee matches with a team card type get the report tab inserted after Info:
                // Info, RefReport, HomeTeamCard, AwayTeamCard, Contact. Without a card type the
                // list is Info, HomeTeamCard, AwayTeamCard, Contact.
                TabFlags = new List<TabFlag> { TabFlag.Info, TabFlag.HomeTeamCard, TabFlag.AwayTeamCard, TabFlag.Contact };
                if (Match.RefMatch.RefereeMatch.MatchTeamCardType is not null)
                {
                    TabFlags.Insert(1, TabFlag.RefReport);
                }

                TabFlags.ForEach(flag =>
                {
                    switch (flag)
                    {
                        case TabFlag.Info:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("Info_80"))
                                    .SetTitle(TXT.Get("match_info"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.RefReport:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("MO_Whistle_80"))
                                    .SetTitle(TXT.Get("the_match"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.HomeTeamCard:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("TeamCard_80"))
                                    .SetTitle(TXT.Get("teamcard", "hometeam_short"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.AwayTeamCard:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("TeamCard_80"))
                                    .SetTitle(TXT.Get("teamcard", "awayteam_short"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.Contact:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("MO_Person_80"))
                                    .SetTitle(TXT.Get("contact"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                    }
                });
            }
            else
            {
                // Other matches get Info, then Live only when a result is shown, then
                // TeamFormation. The formation tab therefore sits at index 2 with a result and at
                // index 1 without.
                TabFlags = new List<TabFlag>();
                TabFlags.Add(TabFlag.Info);

                if (Match.ShowResult)
                {
                    TabFlags.Add(TabFlag.Live);
                }

                TabFlags.Add(TabFlag.TeamFormation);

                TabFlags.ForEach(flag =>
                {
                    switch (flag)
                    {
                        case TabFlag.Info:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("Info_80"))
                                    .SetTitle(TXT.Get("match_info"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.Live:
                            // The Live tab doubles as the facts tab. It shows the live icon and
                            // title only while the live-score status is Live, and the facts ones
                            // otherwise.
                            var isLive = Match.LiveScoreStatus == LiveScoreStatus.Live;
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference(isLive ? "Live_Inverse_80": "Fact_Inverse_80"))
                                    .SetTitle(isLive ? TXT.Get("live") : TXT.Get("match_facts"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                        case TabFlag.TeamFormation:
                            tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                    .SetIndexPath(tabIndex)
                                    .SetIcon(new AlreTor.BLL.Media.ImageReference("Formation_80"))
                                    .SetTitle(TXT.Get("lineups"))
                                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                    .SetVerticalSpacing(5)
                                    .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                    {
                                        tabBarConfiguration.ItemClicked.Invoke(item);
                                        OnTabBarItemClicked(item);
                                    })
                            );
                            break;
                    }
                    tabIndex++;
                });
            }
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            // IndexOf returns -1 when the deep-linked tab is absent, for example "TeamFormation"
            // on a national match, or "MatchFact" when no result is shown. Such links, like unknown
            // ones, keep index 0, the Info tab.
            int pageIndex = 0;
            switch (_deepLink)
            {
                case "MatchInfo":
                    pageIndex = TabFlags.IndexOf(TabFlag.Info);
                    break;

                case "MatchFact":
                    pageIndex = TabFlags.IndexOf(TabFlag.Live);
                    break;

                case "TeamFormation":
                    pageIndex = TabFlags.IndexOf(TabFlag.TeamFormation);
                    break;
            }
            if (pageIndex < 0)
            {
                pageIndex = 0;
            }

            // The sponsor follows pageIndex. For example, a TeamFormation deep link on a match
            // with a shown result gives index 2 and the formation banner.
            items.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = GetContentPageSponsorInfo(pageIndex)
            });

            // Assigned last, so the guard at the top of this method only takes effect after a full
            // build.
            PageHeaderItems = items;
        }

        public override void OnAssociatedViewFinish()
        {
            base.OnAssociatedViewFinish();
            // Clearing the static video when a match view finishes means it is not offered to the
            // next match page.
            SharedMatchVideo = null;
        }

        void OnTabBarItemClicked(AlreTor.BLL.MenuControl.SSMenuControlItemModel item)
        {
            // Tab clicks rebuild the header buttons so the share button switches between sharing
            // the match and sharing the formation.
            UpdatePageHeaderButtonsIfNeeded();
        }

        /// <summary>
        /// Called from the header builder, from every tab click, and after each order fetch that
        /// returns a non-null order. The share group may be replaced many times, while the remove
        /// group is added once.
        /// </summary>
        void UpdatePageHeaderButtonsIfNeeded()
        {
            // A referee match that allows removal gets a remove button. Other referee matches and
            // national matches get no extra buttons. The remove group never changes, so it is
            // added on the first call only.
            if (Match.IsRefMatch && Match.RefMatch.RefereeMatch.ShowRemoveButton)
            {
                if (_pageHeaderConfiguration.ChildControlConfigurations.Any(x => x.Identifier == "remove"))
                {
                    return;
                }

                // Add a remove button if specified
                _pageHeaderConfiguration.ChildControlConfigurations.Add(
                    new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.All, new ButtonConfiguration[]
                    {
                        new ButtonConfiguration()
                            .SetText("Fravælg kamp")
                            .SetIconBundleResource("RefereeMatchSelect_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetAction(() => { BeginUpdateMatchSelect(); })
                    })
                    { Identifier = "remove" }
                );
            }
            else if (!Match.National.IsNationalMatch && !Match.IsRefMatch)
            {
                if (_pageHeaderConfiguration.ChildControlConfigurations is null)
                {
                    return;
                }

                // At most one group is tagged buttons, because the old group is removed before a
                // new one is added. SingleOrDefault therefore finds none on the first call and one
                // on later calls.
                var previousButtons = (ButtonGroupConfiguration)_pageHeaderConfiguration.ChildControlConfigurations.SingleOrDefault(x => x.Identifier == "buttons");

                // Only a replacement is pushed to the view through CommitUpdates. On the first
                // build the group is added before the configuration reaches the header tile, so no
                // commit is made then.
                var shouldCommitUpdates = false;
                if (previousButtons is not null)
                {
                    _pageHeaderConfiguration.ChildControlConfigurations.Remove(previousButtons);

                    shouldCommitUpdates = true;
                }

                // The formation index comes from list order, for example 2 for Info, Live,
                // TeamFormation. It is -1 while TabFlags is null or has no formation tab, which
                // selects the match share.
                var teamFormationIndex = TabFlags is null ? -1 : TabFlags.IndexOf(TabFlag.TeamFormation);
                // Both local functions compare FlexiblePageIndex at build time. The chosen text
                // and action stay fixed in the button until the next rebuild.
                string ShareButtonText() => FlexiblePageIndex == teamFormationIndex ? "Del formation" : "Del kampen";
                Action ShareAction() => FlexiblePageIndex == teamFormationIndex ? ShareFormation : ShareMatch;
                // The notification icon uses the filled variant while the stored order has live
                // score turned on, which is why FetchOrderMatch triggers this rebuild.
                _pageHeaderConfiguration.ChildControlConfigurations.Add(
                    new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.NoBottom, new ButtonConfiguration[]
                    {
                        new ButtonConfiguration()
                            .SetText(ShareButtonText())
                            .SetIdentifier("share")
                            .SetIconBundleResource("Share_48")
                            .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                            .SetAction(ShareAction()),

                        new ButtonConfiguration()
                            .SetText("iCal")
                            .SetIdentifier("calendar")
                            .SetIconBundleResource("MO_Calendar_80")
                            .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                            .SetAction(AddToCalendar),

                        new ButtonConfiguration()
                            .SetText("Notifikationer")
                            .SetIdentifier("notifications")
                            .SetIconBundleResource("Notification_" + (HasLivescoreOrder() ? "Filled_" : "") + "80")
                             .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                            .SetAction(NoticitationButtonAction)
                    })
                    { Identifier = "buttons" }
                );

                if (shouldCommitUpdates)
                {
                    _pageHeaderConfiguration.CommitUpdates?.Invoke();
                }
            }
        }
        void ShareMatch()
        {
            // Sharing the match is left to whoever assigned BeginShare.
            BeginShare?.Invoke();
        }

        void ShareFormation()
        {
            // The formation share only posts ShareTeamFormation on the message bus; this class
            // does nothing more for it.
            RxMessageBus.SendMessage(Unit.Default, "ShareTeamFormation");
        }

        void AddToCalendar()
        {
            RequestIcal(Match.ICalUrl, AlreTor.BLL.ICalContentType.Match);
        }

        void NoticitationButtonAction()
        {
            // Runs the login check, confirmation and subscribe-or-unsubscribe flow.
            SubscribeLivescore();
        }

        /*********************************************************
            DETAIL CONTEXT MENU
        *********************************************************/
        public override void InitContextMenu()
        {
            // Items depend on the match kind and the page currently shown. Matches that are not
            // referee matches end with an empty list.
            base.InitContextMenu();

            var items = new List<ContextMenuViewModel.ItemViewModel>();

            // Booking card
            if (Match.IsRefMatch && FlexiblePageName == "MatchTeamCard")
            {
                // Creating a booking is offered only while the match has no team card type. The
                // help entry appears on the team card page either way.
                if (Match.RefMatch.RefereeMatch.MatchTeamCardType is null)
                {
                    items.Add(new ContextMenuViewModel.ItemViewModel()
                    {
                        Title = TXT.Get("create", "ref_booking_title"),
                        Icon = IconType.Add,
                        SelectAction = () => { OpenBookingView(); }
                    });
                }

                items.Add(new ContextMenuViewModel.ItemViewModel()
                {
                    Title = "Hjælp",
                    Icon = IconType.Help_Outline,
                    SelectAction = () => { RequestHelpContent("RefMatchTeamCard"); }
                });
            }

            if (Match.IsRefMatch && FlexiblePageName == "MatchEventReport")
            {
                items.Add(new ContextMenuViewModel.ItemViewModel()
                {
                    Title = TXT.Get("report_match"),
                    Icon = IconType.Checkmark,
                    SelectAction = () =>
                    {
                        // The approve item only posts ApproveRefereeReport on the message bus; no
                        // approval is done in this class.
                        ReactiveUI.MessageBus.Current.SendMessage(true, "ApproveRefereeReport");
                    }
                });
            }

            // The list is replaced on each call, so items from an earlier page do not remain.
            ContextMenuItems = items;
        }

        /// <summary>
        /// Backs GetMatch. It returns the loaded match as the command's output, or null when the
        /// request threw or came back empty, and in that case Match is left as it was.
        /// </summary>
        async Task<UnifiedMatch> GetMatchImpl(int matchId, int poolId)
        {
            IsBusy = true;

            AlreTor.BLL.DAL.Remote.Service.ServiceResult<MatchExtended> result = null;
            try
            {
                result = await API.ServiceAPI.Match.GetMatchExtended(matchId, poolId);
            }
            catch
            {
                // A request that gets no answer throws; it gives no match, as an empty response
                // does.
            }

            // IsBusy is cleared before the order fetch below, so the busy state does not wait on
            // the notification request.
            IsBusy = false;

            if ((result is not null) && (result.Single is not null))
            {
                // success
                this.Match = UnifiedMatch.From(result.Single);
                // The assignment above has already built the header. The order fetch then rebuilds
                // the buttons so the notification icon matches the user's order. Its exceptions
                // are not caught here and propagate out of the command.
                await FetchOrderMatch();

                // ShowResult is switched on when the result text has visible characters; it is
                // never switched off here.
                if (_match.MatchResult.HasVisibleCharacters())
                {
                    _match.ShowResult = true;
                }

                return _match;
            }

            return null;
        }

        /// <summary>
        /// Backs GetNationalMatch. It follows the same flow as GetMatchImpl, without the
        /// notification order fetch.
        /// </summary>
        async Task<UnifiedMatch> GetNationalMatchImpl(int matchId)
        {
            IsBusy = true;

            AlreTor.BLL.DAL.Remote.Service.ServiceResult<NTeamMatchDTO> result = null;
            try
            {
                result = await API.ServiceAPI.NTeam.GetMatch(matchId);
            }
            catch
            {
                // A failed request (no answer, or a reply that is not XML) throws; it leaves Match
                // unchanged, as an empty response does, instead of leaving the page busy and
                // ending the app through the command's error.
            }

            IsBusy = false;

            if ((result is not null) && (result.Single is not null))
            {
                // success
                this.Match = UnifiedMatch.From(result.Single);

                if (this.Match.MatchResult.HasVisibleCharacters())
                {
                    this.Match.ShowResult = true;
                }

                return this.Match;
            }

            return null;
        }

        /// <summary>
        /// Static, so one video is shared by all instances. Reads return it only while
        /// ViewModelProvider holds at least one MatchViewModel, and writes always store it.
        /// </summary>
        public static MatchVideoDTO SharedMatchVideo
        {
            get
            {
                if (ViewModelProvider.Instance.GetFirst<MatchViewModel>() is not null)
                {
                    return _sharedMatchVideo;
                }
                return null;
            }
            set
            {
                _sharedMatchVideo = value;
            }
        }

        static MatchVideoDTO _sharedMatchVideo;

        /// <summary>
        /// Reached from the context menu's create-booking item. When booking is closed, the match's
        /// own booking text is shown in an alert and no page opens.
        /// </summary>
        public void OpenBookingView()
        {
            if (!Match.RefMatch.RefereeMatch.IsBookingOpen)
            {
                RxInteraction.Command.ShowAlertDialog(Match.RefMatch.RefereeMatch.IsBookingText);
                return;
            }

            // The home team card's tab selects the home team; any other tab selects the away team.
            // The home card sits at index 1, or at index 2 after a report tab.
            var teamId = FlexiblePageIndex == TabFlags.IndexOf(TabFlag.HomeTeamCard)
                    ? Match.HomeTeamId.ToInt() 
                    : Match.AwayTeamId.ToInt();

            var teamName = FlexiblePageIndex == TabFlags.IndexOf(TabFlag.HomeTeamCard)
                    ? Match.HomeTeamName
                    : Match.AwayTeamName;

            var viewModel = new RefereeBookingViewModel(Match.MatchId, Match.PoolId, teamId);
            RequestPage(new MatchTeamCardBookingPageRequest(TXT.Get("ref_booking_title"), teamName, viewModel));
        }

        /// <summary>
        /// Kept so that DeleteMatchSelect can close the confirmation dialog after a successful
        /// removal.
        /// </summary>
        Referee.RefereeMatchSelectViewModel.UpdateDialogViewInteraction _updateInteraction;

        /// <summary>
        /// First step of the remove button. It asks the referee service whether the local person
        /// may drop this match, then shows a confirmation whose submit runs DeleteMatchSelect. Any
        /// exception, including one from reading a null result, lands in the catch, which logs it,
        /// closes the spinner and shows the generic retry message.
        /// </summary>
        async void BeginUpdateMatchSelect()
        {
            DBReturnStatus result = null;
            ShowHudSpinner();
            try
            {
                result = await RefereeAPI.GetInitialRefereeMatchDeleteCheck(
                    (decimal)AuthorizationUtils.LocalPerson.ID,
                    Match.MatchId,
                    Match.PoolId);

                DismissHud();

                if (result.IsSuccess)//if successful, go!
                {
                    RefereeMatchSelect selectObj = new RefereeMatchSelect
                    {
                        IsSelected = true
                    };

                    // The dialog carries the service's message and a selection marked as selected.
                    // Confirming with the submit action starts the delete.
                    _updateInteraction = new Referee.RefereeMatchSelectViewModel.UpdateDialogViewInteraction(selectObj, result.MessageText);
                    _updateInteraction.OnSubmit = new SSAction("Ja, afmeld mig!", _ => DeleteMatchSelect());
                    StartViewInteraction(_updateInteraction);
                }
                else//If no success ?
                {
                    // A refusal from the check shows the service's message as an info dialog, and
                    // no dialog with a delete action opens.
                    ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                }
            }
            catch (Exception e)
            {
                e.WriteToConsole();
                DismissHud();
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// Second step. On success it closes the dialog, posts RefereeMatchProgramListIsDirty on
        /// the bus and closes this page. A failure from the service shows its message as an info
        /// dialog.
        /// </summary>
        async void DeleteMatchSelect()
        {
            try
            {
                ShowHudSpinner();
                var result = await RefereeAPI.DeleteRefereeMatchSelect(
                    (decimal)AuthorizationUtils.LocalPerson.ID,
                    Match.MatchId,
                    Match.PoolId,
                    AuthorizationUtils.LocalUser.UserID);
                DismissHud();

                if (result.IsSuccess)//if successful, go!
                {
                    _updateInteraction.Exit?.Invoke();//Dispose of viewmodelview
                    RxMessageBus.SendMessage(true, "RefereeMatchProgramListIsDirty");
                    RequestCloseView();
                }
                else//If no success ?
                {
                    ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Loads the user's notification order for this match, and a null answer keeps the previous
        /// order. The task's result is always null; callers await it only to run their next step
        /// after the refresh.
        /// </summary>
        async Task<object> FetchOrderMatch()
        {
            var apiResult = await TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI.UserNotification.GetUserNotificationMatch(AuthorizationUtils.LocalUser.UserID, this.Match.MatchId, this.Match.PoolId);
            if (apiResult is not null)
            {
                orderMatch = apiResult;
                UpdatePageHeaderButtonsIfNeeded();
            }
            return null;
        }

        /// <summary>
        /// Sends the new live-score choice for this device, with the three other flags passed as
        /// false. A successful call whose Value is below 1 shows the returned message; otherwise
        /// the order is fetched again so the icon updates.
        /// </summary>
        async Task<object> UpdateOrderMatch(bool subscribe)
        {
            ShowHudSpinner();
            // A fixed device id replaces the real one while a debugger is attached.
            var deviceID = Debugger.IsAttached ? 71257 : Lib.AppResources.GetDeviceID();
            var result = await API.ServiceAPI.UserNotification.UpdateUserNotificationMatch(AuthorizationUtils.LocalUser.UserID, deviceID, this.Match.MatchId, this.Match.PoolId, false, false, false, subscribe);
            DismissHud();

            if (result.IsSuccess)
            {
                if (result.Value < 1)
                {
                    DismissHud();
                    ShowAlertDialog(result.Message);
                }
                else
                {
                    await FetchOrderMatch();
                }
            }
            else
            {
                // A failed request picks the error text that matches the direction the user asked
                // for.
                ShowAlertDialog(subscribe ? TXT.Get("livescore_subscribe_notifications_error") : TXT.Get("livescore_unsubscribe_notifications_error"));
            }
            return null;
        }

        /// <summary>
        /// Returns a new empty order when none is stored, so callers can read its fields without a
        /// null check.
        /// </summary>
        private OrderMatchDTO GetCurrentOrderMatch()
        {
            if (orderMatch is null)
            {
                return new OrderMatchDTO();
            }
            else
            {
                return orderMatch;
            }
        }

        /// <summary>
        /// True only when an order is stored and has live score turned on.
        /// </summary>
        private bool HasLivescoreOrder()
        {
            if (orderMatch is not null && orderMatch.Livescore)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Entry point for the notification button. It requires a logged-in user, refreshes the
        /// order, then asks the user to confirm the toggle. The dialog's action title and text
        /// follow the refreshed order.
        /// </summary>
        public async void SubscribeLivescore()
        {
            if (!AuthorizationUtils.IsUserLoggedIn())
            {
                ShowAlertDialog(TXT.Get("login_required_in_able_to_order_livescore_notifications"));
                return;
            }

            // Refresh orderMatch
            await FetchOrderMatch();

            var actionTitle = HasLivescoreOrder() ? "Afmeld" : "Tilmeld";
            var msg = GetCurrentOrderMatch().LivescoreMatchSubscriptionText;

            var dialog = await AwaitConfirmationDialog(msg, RxInteraction.Command.Custom1Option(actionTitle), RxInteraction.Command.CancelOption());

            if (dialog == RxInteraction.Command.RecoveryOption.Custom1)
            {
                // Requests the opposite of the current state: subscribe when there is no
                // live-score order, unsubscribe when there is. The call is not awaited, so this
                // method returns before the update finishes.
                UpdateOrderMatch(!HasLivescoreOrder());
            }
        }

        /// <summary>
        /// Chooses the banner for the tab at pageIndex, which must be a valid index into TabFlags.
        /// National tabs are keyed by gender number and team type id, referee matches use one
        /// banner for every tab, and other matches pass the match RowId.
        /// </summary>
        public override SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
            // Customization
            SponsorInfo sponsorInfo = null;

            //NTeam kamp
            if ( Match.National.IsNationalMatch )
            {                
                // The gender enum is cast to its number and sent as text, together with the team
                // type id.
                var gender = (int)Gender;
                var teamType = TeamType.Id;

                switch (TabFlags[pageIndex])
                {
                    case TabFlag.Info:
                        sponsorInfo = new SponsorInfo(SponsorBannerType.NationalTeam_MatchInfo, "NTeamGenderID", gender.ToString(), "NTeamType", teamType.ToString());
                        break;

                    case TabFlag.Live:
                        sponsorInfo = new SponsorInfo(SponsorBannerType.NationalTeam_MatchFacts, "NTeamGenderID", gender.ToString(), "NTeamType", teamType.ToString());
                        break;
                }
            }
            // Referee match
            else if (Match.IsRefMatch)
            {
                sponsorInfo = new SponsorInfo(SponsorBannerType.Referee);
            }
            // External match
            else
            {
                // For example, index 1 of Info, Live, TeamFormation gives the LivescoreView
                // banner, and index 1 of Info, TeamFormation gives the formation banner.
                switch (TabFlags[pageIndex])
                {
                    case TabFlag.Info:
                        sponsorInfo = new SponsorInfo(SponsorBannerType.MatchInfo) { RowID = Match.RowId };
                        break;

                    case TabFlag.Live:
                        sponsorInfo = new SponsorInfo(SponsorBannerType.LivescoreView) { RowID = Match.RowId };
                        break;

                    case TabFlag.TeamFormation:
                        sponsorInfo = new SponsorInfo(SponsorBannerType.MatchFormation) { RowID = Match.RowId };
                        break;
                }
            }

            return sponsorInfo;
        }
    }
}
