/*
 * Builds the header for a two-tab favorites page, made of a floating title, a tab bar with team
 * and match-program tabs and a sponsored content header, plus a button group for each tab. The
 * order of _tabFlags fixes the tab indices: Team is 0 and MatchProgram is 1. Tab icons, the
 * sponsor lookup and the button actions all rely on that mapping. Both button groups share the
 * add-favorite and notification actions. Their middle button runs MiddleButtonAction, which
 * branches on the current page index to either put the team list into edit mode through the
 * message bus or request a calendar subscription. The button groups exist only after
 * InitPageHeaderItems has run.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using ReactiveUI;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FavoritesViewModel : ViewModelBase
    {
        /// <summary>
        /// Returns the team group for page 0 and the match-program group for any other index. Both
        /// fields are null until InitPageHeaderItems has built them.
        /// </summary>
        public List<IControlConfiguration> GetCurrentButtonGroup(int page)
        {
            return [ (page == 0) ? _teamButtonGroupConfiguration : _matchProgramButtonGroupConfiguration ];
        }

        public enum TabFlag
        {
            Team,
            MatchProgram
        }
        #region Backing vars
        /// <summary>
        /// Sets the tab order for the header and the sponsor lookup; a tab index is a position in
        /// this list.
        /// </summary>
        private readonly List<TabFlag> _tabFlags;
        private ButtonGroupConfiguration _teamButtonGroupConfiguration;
        private ButtonGroupConfiguration _matchProgramButtonGroupConfiguration;
        #endregion

        #region Construtor
        public FavoritesViewModel()
        {
            _tabFlags = [TabFlag.Team, TabFlag.MatchProgram];
            GetUserContent();
            
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.MH;
        }
        #endregion

        #region Flexible page content initializer - fixed content - tabbar
        protected override void InitPageHeaderItems()
        {
            // The header is built once, so later calls keep the existing header and the button
            // groups are not rebuilt.
            if (PageHeaderItems != null) return;

            var pageHeaderItems = new List<TileModel>();

            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = TXT.Get("my_favorites") 
            };

            pageHeaderItems.Add(new TileModel {CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });

            var tabBarConfiguration = new TabBarConfiguration();
            var tabBarItemModels = new List<SSMenuControlItemModel>();
            var tabIndex = 0;

            // tabIndex is read when each item is built, so each tab item gets its list position,
            // for example Team 0 and MatchProgram 1. Clicks are forwarded to the shared tab bar
            // configuration.
            _tabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.Team:
                        tabBarItemModels.Add(new SSMenuControlItemModel().SetIndexPath(tabIndex).SetIcon(new ImageReference("MO_Team_80", ImageReference.ReferenceType.EmbeddedResource)).SetTitle("Hold").SetTitleFont(Lib.AppResources.GetTabBarFont()).SetVerticalSpacing(5).SetItemClicked(item => tabBarConfiguration.ItemClicked(item)));
                        break;
                    case TabFlag.MatchProgram:
                        tabBarItemModels.Add(new SSMenuControlItemModel().SetIndexPath(tabIndex).SetIcon(new ImageReference("MO_Calendar_80", ImageReference.ReferenceType.EmbeddedResource)).SetTitle("Kampprogram").SetTitleFont(Lib.AppResources.GetTabBarFont()).SetVerticalSpacing(5).SetItemClicked(item => tabBarConfiguration.ItemClicked(item)));
                        break;
                }

                tabIndex++;
            });
            
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();
            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });
            // The content header sponsor is taken for tab 0, the team tab.
            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, Sponsor = GetContentPageSponsorInfo(0) });

            // Both groups use the same identifiers btn_1 to btn_3 and the same actions. Only the
            // middle button's text and icon differ, and its behavior depends on the page index at
            // click time.
            _teamButtonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration[]                
                {
                    new ButtonConfiguration().SetText(TXT.Get("add_favorite")).SetIdentifier("btn_1").SetIconBundleResource("MO_Favorite_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(GoToSearchClub),
                    new ButtonConfiguration().SetText(TXT.Get("edit")).SetIdentifier("btn_2").SetIconBundleResource("Pencil_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(MiddleButtonAction),
                    new ButtonConfiguration().SetText(TXT.Get("notifications")).SetIdentifier("btn_3").SetIconBundleResource("Notification_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(RightSideButtonAction)
                }
            );            

                    
            _matchProgramButtonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton, 
                Orientation.Horizontal, 
                ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration[]
                {
                    new ButtonConfiguration().SetText(TXT.Get("add_favorite")).SetIdentifier("btn_1").SetIconBundleResource("MO_Favorite_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(GoToSearchClub),
                    new ButtonConfiguration().SetText(TXT.Get("to","calendar")).SetIdentifier("btn_2").SetIconBundleResource("MO_Calendar_Add_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(MiddleButtonAction),
                    new ButtonConfiguration().SetText(TXT.Get("notifications")).SetIdentifier("btn_3").SetIconBundleResource("Notification_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(RightSideButtonAction),
                }
            );
                    
                    
            // Only the team group is attached at build time, matching the team tab at index 0.
            pageHeaderConfiguration.ChildControlConfigurations.Add(_teamButtonGroupConfiguration);

            PageHeaderItems = pageHeaderItems;
        }
        #endregion

        #region ButtonGroup actions
        private void MiddleButtonAction()
        {
            // Page 0 sends true under the SetTableEditable contract on the ReactiveUI message bus.
            // Page 1 requests a match-program calendar subscription for the user's team calendar
            // URL. Other indexes do nothing.
            switch (FlexiblePageIndex)
            {
                case 0:
                    MessageBus.Current.SendMessage(true, "SetTableEditable");
                    break;
                case 1:
                    SubscribeWithUser(UserContent.MyTeamCalendarURL, ICalContentType.MatchProgram);
                    break;
            }
        }

        private void RightSideButtonAction()
        {
            // Opens notification settings on its favorites child page.
            RequestPage(new UserNotificationSettingsViewModel.UserNotificationSettingsPageRequest(){ChildPageIdentifier = "FavoritesSettings"});
        }

        private void GoToSearchClub()
        {
            RequestPage(new SearchPageRequest(SearchViewModel.SearchContext.Club));
        }
        #endregion

        #region Sponsor        
        /// <summary>
        /// Maps a tab index to a banner type through _tabFlags; an index outside 0 to 1 throws
        /// ArgumentOutOfRangeException from the list indexer.
        /// </summary>
        public override SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
            SponsorInfo sponsorInfo = default;

            switch (_tabFlags[pageIndex])
            {
                case FavoritesViewModel.TabFlag.Team:
                    sponsorInfo = new SponsorInfo(SponsorBannerType.MyTeamlist);
                    break;
                case FavoritesViewModel.TabFlag.MatchProgram:
                    sponsorInfo = new SponsorInfo(SponsorBannerType.MyTeamlistMatches);
                    break;

            };

            return sponsorInfo;
        }
        #endregion

        /// <summary>
        /// Passes the URL and content type straight to RequestIcal.
        /// </summary>
        public void SubscribeWithUser(string subscriptionUrl, ICalContentType content)
        {
            RequestIcal(subscriptionUrl, content);
        }
    }
}
