/*
 * Loads the club activities visible to the current person, either as a team player or as a contact
 * person for an HO team, and turns them into tiles grouped by month. The GetActivities command
 * runs GetActivitiesImpl, which stores the fetched list in ClubActivities and builds the sectioned
 * tiles through ShowTiles. Picking a tile sets SelectedClubActivity, which raises a property
 * change. The page header and the help entry in the context menu are built separately through the
 * base class overrides.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Utilities;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;

namespace TALTENEX.Fodbold.BLL.ViewModels.ClubActivities {
    /// <summary>
    /// The constructor must receive the team, because the contact person id is derived from it only
    /// once, at construction.
    /// </summary>
    public class ClubActivityListViewModel : ViewModelBase {

        ClubActivityDTO selectedClubActivity;
        List<ClubActivityDTO> clubActivities;

        /// <summary>
        /// The selected ClubActivityDTO
        /// </summary>
        public ClubActivityDTO SelectedClubActivity {
            get { return selectedClubActivity; }
            set { this.RaiseAndSetIfChanged(ref selectedClubActivity, value); }
        }

        /// <summary>
        /// The ClubActivities shown in the list view.
        /// </summary>
        public List<ClubActivityDTO> ClubActivities {
            get => clubActivities;
            set => this.RaiseAndSetIfChanged(ref clubActivities, value);
        }

        /// <summary>
        /// If this is for a HO team, then can contain a value. If not, contains null.
        /// </summary>
        public HOTeamDTO HOTeam { get; set; }

        /// <summary>
        /// If positive on init, contains the contact person id and will show the club activities for person as a contact person.
        /// If not, will show the activities as a team player.
        /// </summary>
        public long? HOContactPersonID { get; set; }

        public ReactiveCommand<Unit, List<ClubActivityDTO>> GetActivities { get; private set; }

        /// <summary>
        /// Club club activity list view model.
        /// </summary>
        /// <param name="hoTeam"></param>
        public ClubActivityListViewModel(HOTeamDTO hoTeam = null) {
            
            ViewTitle = "Klubaktiviteter";
            HOTeam = hoTeam;

            // HOContactPersonID is filled only when the team role is ContactPerson, so a
            // player-role team or no team leaves it null and the list is loaded in player mode.
            if (HOTeam?.Role == HOTeamDTO.TeamRole.ContactPerson) {
                HOContactPersonID = HOTeam.ContactPerson.ID;
            }

            // The command ignores its cancellation argument, so a started load cannot be cancelled
            // through it.
            GetActivities = ReactiveCommand.CreateFromTask<List<ClubActivityDTO>>(async (cts) => await GetActivitiesImpl());
            // Analytics are counted under a separate segment whenever any team was passed,
            // whatever its role.
            AnalyticsTrackingSegment = hoTeam != null ? TrackingAppSegment.HOClubActivities : TrackingAppSegment.ClubActivities;
        }

        private async Task<List<ClubActivityDTO>> GetActivitiesImpl() {

            try {
                
                // IsBusy is cleared on every path, both after the service call returns and in the
                // catch block.
                IsBusy = true;

                // In contact person mode, the team's club GUID and the contact id are sent.
                // Otherwise, a missing team sends Guid.Empty and the contact id is always 0.
                var activities = HOContactPersonID.HasPositiveValue() 
                    ? await ServiceAPI.ClubOffice.GetClubActivityPersonList(Lib.AppResources.GetCurrentPersonID(), HOTeam, HOTeam.ClubGUID, HOContactPersonID.Value)
                    : await ServiceAPI.ClubOffice.GetClubActivityPersonList(Lib.AppResources.GetCurrentPersonID(), HOTeam, HOTeam == null ? Guid.Empty : HOTeam.ClubGUID, 0);

                IsBusy = false;

                if (activities != null) {
                    // GroupName joins the Danish month name of the start date with its four-digit
                    // year, so activities starting in the same month share one group name.
                    activities.ForEach(x => { x.GroupName = $"{x.StartDate.GetDanishMonthName()} {x.StartDate.Year}"; });
                    ClubActivities = activities;
                    // The activities are split into sections by StartDate. Each section title is
                    // formatted as month and year, and the result is one inner list per section.
                    var wrapped = ListItemModelFactory.Wrap(ClubActivities, nameof(ClubActivityDTO.StartDate), TileIdentifier.ClubActivityListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                    // Flatten visits every tile across all sections, so each tile gets its own
                    // configuration built from its own activity.
                    wrapped.Flatten().ForEach(x => {
                        // The payload is cast directly, which relies on every wrapped item
                        // carrying a ClubActivityDTO.
                        var source = (ClubActivityDTO)x.Payload;
                        x.Extras = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityListItem) {
                            TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                            TitleFontSize = StyleManager.AppFont.Body.Size,
                            TitleFontWeight = MontserratFontWeight.Bold,
                            SubtitleFontSize = StyleManager.AppFont.BodySmall.Size,
                            SubtitleFontWeight = MontserratFontWeight.Regular,
                            DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                            ShowVisualClickEffect = false,
                            LeftSideDate = source.StartDate,
                            RenderLeftSideDateView = true,
                            LeftTextRows = new TextRow[1] { new TextRow(source.LocationDisplayList) { TextFontWeight = SystemFontWeight.Regular, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo } },
                            RightTextRows = new TextRow[1] { new TextRow($"Kl. {source.TimeDisplayList}") { TextFontWeight = SystemFontWeight.Bold, TextSize = StyleManager.AppFont.BodySmall.Size, TextColor = StyleManager.AppColor.DarkGray.ColorInfo } },
                            ShowPerson = !HOContactPersonID.HasPositiveValue()
                            
                    };
                        x.Title = source.Name;
                        x.Subtitle = source.MultiDayEndTimeDisplayList;

                        //Add section header to the items that will be first in the section
                        if (x.Section.IsFirstItem) {
                            x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration() {
                                BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
                                Title = x.Section.Title
                            };
                        }
                    });

                    ShowTiles(wrapped);

                } else {
                    // A null result empties the bound list but does not call ShowTiles, so
                    // SectionedListItems keeps whatever it held before.
                    ClubActivities = new List<ClubActivityDTO>();

                }

                // The caller receives the raw list, or null when the service returned none. An
                // exception also gives null, not a rethrow.
                return activities;

            } catch {
                IsBusy = false;
                return null;
            }
        }

        protected override void InitPageHeaderItems() {
            // The guard makes the header tiles get built only once, even if this override is
            // called again.
            if (PageHeaderItems != null) {
                return;
            }

            var items = new List<TileModel>();

            //Page header
            var pageHeader = new PageHeaderConfiguration() {
                Title = "Klubaktiviteter",
                SummaryTextAlignment = TextAlignment.Center
            };
            items.Add(new TileModel { CellIdentifier = nameof(TileIdentifier.BaseFloatingPageHeader), Extras = pageHeader });

            // The second header tile carries the sponsor banner for the club activity list on a
            // gray background.
            items.Add(new TileModel { CellIdentifier = nameof(TileIdentifier.ContentViewHeader), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, Sponsor = new SponsorInfo(bannerType: SponsorBannerType.ClubActivityList) });

            PageHeaderItems = items;
        }

        /// <summary>
        /// ShowTiles receives the sections already configured in GetActivitiesImpl and publishes
        /// them by assigning SectionedListItems.
        /// </summary>
        void ShowTiles(List<List<ListItemModel>> resultItems) {
            var wrapped = new List<List<ListItemModel>>();
            
            // An empty section list falls back to a single no-data section with a Danish message,
            // so the user sees an explanation instead of a blank list.
            if (resultItems.NotNullAndAny()) {
                wrapped.AddRange(resultItems);

            } else {
                wrapped.AddRange(ListItemModelFactory.NoDataDescription.SectionedList("Der er i øjeblikket ingen klubaktiviteter, du kan tilmelde dig. \n\n Du kan læse mere om klubaktiviteter via menupunktet i toppen.", StyleManager.AppColor.BackgroundGray.ColorInfo));
            }

            SectionedListItems = wrapped;
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem) {
            base.OnAssociatedListItemSelected(listItem);
            
            // Selecting an item whose data is not a ClubActivityDTO leaves the current selection
            // unchanged.
            if(listItem.Data is ClubActivityDTO) {
                SelectedClubActivity = (ClubActivityDTO)listItem.Data;
            }
        }

        public override void InitContextMenu() {
            base.InitContextMenu();

            // The context menu is replaced with a single help item, not appended to anything the
            // base class set.
            var items = new List<ContextMenuViewModel.ItemViewModel> { 
                new ContextMenuViewModel.ItemViewModel() {
                    Title = "Hjælp",
                    Icon = IconType.Help_Outline,
                    SelectAction = () => RequestHelpContent(nameof(ArticleIdentifier.AppClubActivityGuide))
                }
            };

            ContextMenuItems = items;
        }

    }
}
