/*
 * Sets up the team overview page for the local user. The constructor registers the instance with
 * ViewModelProvider under RuntimeID and loads user content. On first resume, InitPageHeaderItems
 * builds three header tiles: a profile header, a tab bar made from Tabs, and a content header
 * carrying the page-0 sponsor. A dynamic button requests an iCal feed of the user's activities,
 * and GetContentPageSponsorInfo maps page indexes 0 and 1 to sponsor banner types.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using Plugin.Connectivity;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Localization;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System.Reactive.Linq;
using AlreTor.LocalDB.SQLite;

using ListItem = TALTENEX.Fodbold.BLL.Model.ListItemModel;
using System.Reactive.Concurrency;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOTeamsViewModel : HOViewModelBase
    {
        /// <summary>
        /// Each call to the getter builds a new array and looks up the texts again. The loop in InitPageHeaderItems
        /// reads it on every iteration.
        /// </summary>
        static (string, string, bool)[] Tabs
        {
            get => new (string, string, bool)[]
            {
                ( TXT.Get(new string[]{"my","roles"}),  "MO_Person_80", false),
                (TXT.Get("total_activities"), "MO_Calendar_80", true)
            };
        }

        /// <summary>
        /// Starts as null. The [Reactive] attribute makes the setter raise change notifications.
        /// </summary>
        [Reactive]
        public bool? BeginUpdateAllActivitesFilters { get; set; } = null;

        public HOTeamsViewModel()
        {
            // Registering under RuntimeID makes this instance available through ViewModelProvider
            // as soon as it is constructed.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            GetUserContent();
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                InitPageHeaderItems();
            }
            base.OnAssociatedViewResume(firstResume);
        }
        protected override void InitPageHeaderItems()
        {
            // Returns early once the header exists, so later calls keep the tiles built the first
            // time.
            if (PageHeaderItems != null)
                return;

            var tileModels = new List<TileModel>();

            var dynamicHeaderConfiguration = new DynamicHeaderConfiguration
            {
                TopImage = new ImageReference(AuthorizationUtils.LocalUser.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                Title = "KampKlar-hold",
            };


            tileModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = dynamicHeaderConfiguration
            });


            var tabBarConfiguration = new TabBarConfiguration();

            var tabBarItemModels = new List<SSMenuControlItemModel>();

            // Each tab's loop index becomes its item's index path, so the tabs get positions 0 and
            // 1 in the order Tabs lists them.
            for (int i = 0; i < Tabs.Length; i++)
            {
                var (title, imageResource, newMatch) = Tabs[i];

                tabBarItemModels.Add(new SSMenuControlItemModel()
                    .SetIndexPath(i)
                    .SetIcon(new ImageReference(imageResource, ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle(title).SetTitleFont(AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked((SSMenuControlItemModel item) =>
                    {
                        // The lambda captures the tabBarConfiguration created above the loop. That
                        // same instance is later placed in the tab bar tile, so clicks reach the
                        // configuration the view displays.
                        tabBarConfiguration.ItemClicked(item);
                    })
                );
            }

            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = GetContentPageSponsorInfo(0)
            });

            PageHeaderItems = tileModels;
        }

      

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            return new List<DynamicButtonGroupModel>()
            {
                new DynamicButtonGroupModel()
                {
                    Buttons = new List<DynamicButtonModel>()
                    {
                        new DynamicButtonModel
                        {
                            Title = "Tilføj aktiviteter til kalender",
                            Icon = "MO_Calendar_Add_80",
                            Action = () =>
                            {
                                // UserContent's calendar URL is read when the button is tapped,
                                // not when the button model is built.
                                RequestIcal(UserContent.MyActivitiesCalendarURL, ICalContentType.HOActivities);
                            }
                        }
                    }
                }
            };
        }

        public override SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
            SponsorInfo sponsor = null;
            // Any page index other than 0 or 1 falls through to default and returns null, meaning
            // no sponsor.
            switch (pageIndex)
            {
                case 0:
                    sponsor = new SponsorInfo(SponsorBannerType.KampKlarMyRoles);
                    break;
                case 1:
                    sponsor = new SponsorInfo(SponsorBannerType.KampKlarAllActivities);
                    break;
                default:
                    break;
            }
            return sponsor;
        }

    }
}
