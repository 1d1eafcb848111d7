/*
 * Loads one team activity for a given team and shows it as a page with a header, a tab bar and a
 * sponsor banner, plus edit and message buttons for coaches. The constructor stores the team and
 * id and runs GetActivity at once; GetActivity fetches the activity through HoUtils and stores it
 * in HOTeamActivityPerson. The first successful load builds the header tiles, and later loads only
 * refresh the title and text row kept in _pageHeaderConfig. A dirty flag from the message bus
 * makes a later view resume reload the data. The team role and the activity's visibility flags
 * decide which tabs appear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using static AlreTor.BLL.SystemFontWeight;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOActivityViewModel : HOViewModelBase
    {
        public int ActivityId { get; set; }
        private DynamicHeaderConfiguration _pageHeaderConfig;
        /// <summary>
        /// Tab positions carry meaning: 0 activity, 1 participants, 2 comments, 3 tasks.
        /// InitPageHeaderItems skips tabs by these indices, so reordering the array changes which
        /// tabs get hidden.
        /// </summary>
        private (string, string)[] Tabs => [(TXT.Get("activity"), "MO_Calendar_80"), ("Deltagere", "AddRemovePerson_80"), (TXT.Get("comments"), "Comment_80"), ("Opgaver", "List_80")];
        public TeamActivityPersonModel HOTeamActivityPerson { get; private set; }
        /// <summary>
        /// HOTeamActivityPerson stays null until the first successful load, so reading this
        /// property, or HideSelection, IsVisibleOnly or NumberOfTabs, before then throws
        /// NullReferenceException.
        /// </summary>
        public TeamActivityDetailModel HOTeamActivity => HOTeamActivityPerson.TeamActivity;
        public HOTeamDTO HOTeam { get; private set; }
        public ReactiveCommand<Unit, TeamActivityPersonModel> GetActivity { get; private set; }
        /// <summary>
        /// Only players and contact persons are affected; coaches and other roles always get the
        /// participants and tasks tabs.
        /// </summary>
        public bool HideSelection => (HOTeam.Role is HOTeamDTO.TeamRole.Player or HOTeamDTO.TeamRole.ContactPerson) && HOTeamActivity.HideSelection;
        public bool IsVisibleOnly => (HOTeam.Role is HOTeamDTO.TeamRole.Player or HOTeamDTO.TeamRole.ContactPerson) && HOTeamActivity.IsVisibleOnly;

        /// <summary>
        /// This must match the tab items InitPageHeaderItems adds. A player on a visible-only
        /// activity gets 1 tab, a player with HideSelection gets 2 (activity and comments), and a
        /// coach gets 4. IsVisibleOnly is checked first, so it wins when both flags are set.
        /// </summary>
        public int NumberOfTabs => IsVisibleOnly ? 1 : HideSelection ? 2 : 4;

        public HOActivityViewModel(int activityId, HOTeamDTO hoTeam)
        {
            HOTeam = hoTeam;
            ActivityId = activityId;

            // ActivityId is read when the command runs, not when it is created, so a reload uses
            // the current value.
            GetActivity = ReactiveCommand.CreateFromTask(_ => GetActivityImpl(ActivityId));
            // Execute returns a cold observable, so Subscribe is what starts the first load.
            GetActivity.Execute().Subscribe();

            ViewModelProvider.Instance.Set(RuntimeID, this);

            // The subscription is kept in valueObservables. A true value sets IsDirty, and
            // OnAssociatedViewResume uses that to reload.
            valueObservables.Add(RxMessageBus.Listen<bool>("HOActivityInfoIsDirty").Subscribe(x => IsDirty = x));

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<TeamActivityPersonModel> GetActivityImpl(int activityId)
        {
            // Dirty is cleared before the fetch, so a dirty message that arrives during the await
            // still sets it again.
            IsDirty = false;
            IsBusy = true;
            var answer = await HoUtils.GetTeamActivityPerson(activityId, HOTeam);
            IsBusy = false;

            if (answer != null)
            {
                HOTeamActivityPerson = answer;

                // If the first load failed, PageHeaderItems is still null, so the next successful
                // load builds the tiles instead of updating them.
                if (PageHeaderItems is null)
                {
                    InitPageHeaderItems();
                }
                else
                {
                    UpdatePageHeaderItems();
                }
            }
            else
            {
                // The previous HOTeamActivityPerson, if any, is kept on failure.
                ShowAlertDialog("Data blev ikke hentet korrekt.");
            }

            if (Global.IsDevDebug)
            {
                TraceInfo();
            }
            return null;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // The first resume is skipped because the constructor has already started a load.
            if (!firstResume)
            {
                if (IsDirty)
                {
                    GetActivity.Execute().Subscribe();
                }
            }
        }


        #region Header Information & Dynamic Buttons

        protected override void InitPageHeaderItems()
        {
            if (this.PageHeaderItems is not null) return;

            List<TileModel> tiles = new List<TileModel>();
                      
            // HOTeam.ContactPerson must be non-null, but its User may be null, in which case a
            // null image path is passed.
            _pageHeaderConfig = new DynamicHeaderConfiguration
            {
                TopImage = new ImageReference(HOTeam.ContactPerson.User?.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                Title = HOTeamActivity.TypeName,
                TextRows =
                [
                    new TextRow(HOTeamActivity.Name, StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)
                ]
            };
            tiles.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = _pageHeaderConfig,
            });


            var tabBarConfiguration = new TabBarConfiguration();
            var modelItems = new List<SSMenuControlItemModel>();

            // Example: with HideSelection and not IsVisibleOnly, i=0 and i=2 are added and 1 and 3
            // are skipped, which gives two items with index paths 0 and 2. The original index is
            // kept, so a click still identifies the real tab.
            for (int i = 0; i < Tabs.Length; i++)
            {

                if (HideSelection && i == 1) continue; // Skip Participants
                if (HideSelection && i == 3) continue; // Skip Tasks

                if (!IsVisibleOnly || i == 0)
                {
                    (string tabName, string icon) = Tabs[i];

                    modelItems.Add(new SSMenuControlItemModel()
                    .SetIndexPath(i)
                    .SetIcon(new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle(tabName)
                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked(item => tabBarConfiguration.ItemClicked(item)));
                }
            }
            tabBarConfiguration.ItemModels = modelItems.ToArray();

            tiles.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            tiles.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.KampKlarActivity),
            });



            PageHeaderItems = tiles;
        }

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            // Only coaches get buttons; every other role gets null.
            if (HOTeam.Role == TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO.TeamRole.Coach)
            {
                return new List<DynamicButtonGroupModel>
                {
                    new DynamicButtonGroupModel()
                    {
                        Buttons = new List<DynamicButtonModel>
                        {
                            new DynamicButtonModel
                            {
                                // The lambda reads HOTeamActivity.Id when it is clicked, so it
                                // uses whatever activity was loaded last.
                                Title = "Rediger aktivitet",
                                Icon = "Pencil_80",
                                Action = () => RequestPage(new HOEditActivityViewModel.HOEditActivityPageRequest(HOTeamActivity.Id, HOTeam))
                            },

                            new DynamicButtonModel
                            {
                                Title = "Send besked",
                                Icon = "MessageSettings_80",
                                Action = () =>
                                {
                                    RxMessageBus.SendMessage<bool>(false, "OpenHoComposer");
                                }
                            },
                        }
                    }
                };
            }

            return null;
        }

        private void UpdatePageHeaderItems()
        {
            // This runs only after PageHeaderItems exists, which means InitPageHeaderItems has
            // already assigned _pageHeaderConfig. The text row list is replaced, not mutated, and
            // CommitUpdates then applies the change to the shown header.
            _pageHeaderConfig.Title = HOTeamActivity.TypeName;
            _pageHeaderConfig.TextRows = new List<TextRow> { new TextRow(HOTeamActivity.Name, StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)};
            _pageHeaderConfig?.CommitUpdates();
        }

        #endregion

        private void TraceInfo()
        {
            // Both models are logged as JSON, but only when Global.IsDevDebug is set.
            SSLogger.Log("HOActivity ## HOTeamActivity: " + HOTeamActivity.ToJson());
            SSLogger.Log("HOActivity ## HOTeam: " + HOTeam.ToJson());
         
        }
    }
}
