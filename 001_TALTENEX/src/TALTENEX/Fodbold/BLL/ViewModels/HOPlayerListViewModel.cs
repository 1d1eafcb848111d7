/*
 * Loads a team's members, splits them into players and coaches, and builds the flat list of tiles
 * the view shows. The constructor picks the initial sort and tab and subscribes to message-bus
 * notices that set dirty flags, which OnAssociatedViewResume later acts on. GetHOTeamMemberList
 * fetches the data and then calls InitTiles. InitTiles, which the tab switch, UpdateSort and the
 * resume path also call, formats each person into a tile and hands the list to ShowTiles.
 * ShowTiles adds the segmented-control and sorting tiles and publishes the result through
 * FlatListItems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using AlreTor.BLL;
using ReactiveUI;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOPlayerListViewModel : HOViewModelBase
    {
        #region Fields

        /// <summary>
        /// Set by a "HOPersonListSortingIsDirty" message and cleared in OnAssociatedViewResume,
        /// which then re-reads the stored sort order.
        /// </summary>
        private bool _hoPersonListSortingIsDirty;
        /// <summary>
        /// Set by a "HOPersonListIsDirty" message and cleared in OnAssociatedViewResume, which then
        /// refetches the member list.
        /// </summary>
        private bool _hoPersonListIsDirty;
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the team.
        /// </summary>
        /// <value>The team.</value>
        public HOTeamDTO Team { get; set; }

        #region Reactive Properties and Commands

        /// <summary>
        /// Gets or sets the team role.
        /// </summary>
        /// <value>The team role.</value>
        public HOTeamDTO.TeamRole TeamRole { get; set; }

        /// <summary>
        /// Gets the get ho team member list.
        /// </summary>
        /// <value>The get ho team member list.</value>
        public ReactiveCommand<Unit, List<HOTeamMemberDTO>> GetHOTeamMemberList { get; private set; }
        #endregion

        #region Players
        /// <summary>
        /// Gets or sets the players.
        /// </summary>
        /// <value>The players.</value>
        public List<HOTeamMemberDTO> Players { get; private set; }
        #endregion

        /// <summary>
        /// Gets or sets the coaches.
        /// </summary>
        /// <value>The coaches.</value>
        public List<HOTeamMemberDTO> Coaches { get; private set; }


        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="HOPlayerListViewModel"/> is coach team selected.
        /// </summary>
        /// <value><c>true</c> if is coach team selected; otherwise, <c>false</c>.</value>
        public bool IsCoachTeamSelected { get; private set; }


        /// <summary>
        /// Gets the selected sorting.
        /// </summary>
        /// <value>The selected sorting.</value>
        public (string Title, Sorting Type) SelectedSorting { get; private set; }

        /// <summary>
        /// The int values are what CoreSettings stores, so the constructor and the resume path only
        /// accept a stored value of exactly 1 or 2.
        /// </summary>
        [Flags]
        public enum Sorting
        {
            TeamGroup = 1, 
            Alphanumeric = 2,
        }

        #region Constants
        /// <summary>
        /// The constructor indexes this array directly, with [0] for TeamGroup and [1] for
        /// Alphanumeric, so reordering the entries changes which sort is chosen.
        /// </summary>
        public (string Title, Sorting Type)[] SortingTypes = new []
        {
            ("Efter spillergrupper", Sorting.TeamGroup),
            ("Alfabetisk", Sorting.Alphanumeric)
        };
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HOPlayerListViewModel"/> class.
        /// </summary>
        /// <param name="team">Team.</param>
        public HOPlayerListViewModel(HOTeamDTO team)
        {
            Team = team;
            TeamRole = team.Role;
            // Provisional value; the branch below always overwrites it.
            SelectedSorting = SortingTypes[0];
            // Non-coaches keep this default, so only a coach's stored preference can select
            // team-group sorting.
            var sorting = Sorting.Alphanumeric;
            if (TeamRole == HOTeamDTO.TeamRole.Coach)
            {
                var hoPersonListSortingStored = CoreSettings.GetHOPersonListSorting();

				// A stored value of 0 or less leaves the alphanumeric default in place.
				if ( hoPersonListSortingStored > 0)
                {
                    // Any positive value other than 1 or 2 also falls back to alphanumeric.
                    if ( hoPersonListSortingStored == (int) Sorting.Alphanumeric || hoPersonListSortingStored == (int) Sorting.TeamGroup)
                    {
                        sorting = hoPersonListSortingStored.ToEnum<Sorting>();
                    }else
                    sorting = Sorting.Alphanumeric;
                }
            }
            if (sorting == Sorting.Alphanumeric)
            {
                SelectedSorting = SortingTypes[1];
            }else{
                SelectedSorting = SortingTypes[0];
            }

            // Only raises the flag; the sort is re-read when the view resumes, not when the
            // message arrives.
            valueObservables.Add(RxMessageBus.Listen<bool>("HOPersonListSortingIsDirty").Subscribe(x => 
            {
                _hoPersonListSortingIsDirty = true;
            }));
            valueObservables.Add(RxMessageBus.Listen<bool>("HOPersonListIsDirty").Subscribe(x => 
            {
                _hoPersonListIsDirty = true;
            }));
            

            // Coaches open on the players tab, and every other role opens on the coaches tab;
            // GetSegmentedControlTile's InitialSelectedIndex uses the same rule.
            IsCoachTeamSelected = TeamRole != HOTeamDTO.TeamRole.Coach;
            GetHOTeamMemberList = ReactiveCommand.CreateFromTask<List<HOTeamMemberDTO>>(_ => GetHOTeamMemberListImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        #endregion

        #region 
        /// <summary>
        /// Gets the ho team member list impl.
        /// </summary>
        /// <returns>The ho team member list impl.</returns>
        async Task<List<HOTeamMemberDTO>> GetHOTeamMemberListImpl()
        {
            try
            {
                IsBusy = true;
                // The service is queried with the team's role, so what comes back can depend on
                // who is viewing.
                var existingPersons = await ServiceAPI.HO.GetHOTeamMemberList(Team.ClubGUID, Team.Id, TeamRole);
                IsBusy = false;

                #region Players
                // When the service returns null, the ?. leaves both Players and Coaches null;
                // InitTiles and ShowTiles then show the no-data list.
                Players = existingPersons
                    ?.Where(p => !p.IsCoach)
                    .OrderBy(x => x.Person.FirstName)
                    .ToList();
                #endregion

                #region Coaches
                Coaches = existingPersons
                    ?.Where(p => p.IsCoach)
                    .OrderBy(x => x.Person.FirstName)
                    .ToList();
                #endregion

                InitTiles();
                // Returns the whole unsorted, unsplit list, not Players or Coaches.
                return existingPersons;
            }
            catch (Exception e)
            {
                // Any failure is only written to the console, and the command yields null instead
                // of faulting.
                Console.WriteLine(e);
				return null;
            }
        }



        /// <summary>
        /// Ons the associated view resume.
        /// </summary>
        /// <param name="firstResume">If set to <c>true</c> first resume.</param>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // The sorting flag is checked first, so if both flags are set only the re-sort
            // happens, and the list flag stays set until a later resume.
            if (_hoPersonListSortingIsDirty)
            {
                _hoPersonListSortingIsDirty = false;
                var hoPersonListSortingStored = CoreSettings.GetHOPersonListSorting();
                // A stored value outside the enum is ignored and the current sort is kept.
                if (hoPersonListSortingStored == (int)Sorting.Alphanumeric || hoPersonListSortingStored == (int)Sorting.TeamGroup)
                {
                    SelectedSorting = SortingTypes.First(x => (int)x.Type == hoPersonListSortingStored);
                    InitTiles();
                }
            }else if (_hoPersonListIsDirty)
            {
                _hoPersonListIsDirty = false;
                // Subscribe is needed to start the command; the refetch ends in InitTiles.
                GetHOTeamMemberList.Execute().Subscribe();
            }
        }

        /// <summary>
        /// Updates the sort.
        /// </summary>
        /// <param name="sorting">Sorting.</param>
        public void UpdateSort((string Title, Sorting Type) sorting)
        {
            // Picking the sort that is already active does not write the setting or rebuild the
            // tiles.
            if (sorting.Title != SelectedSorting.Title || sorting.Type != SelectedSorting.Type)
            {
                // The choice is persisted before the tiles are rebuilt, so the constructor of a
                // later instance for a coach starts with it.
                CoreSettings.SetHOPersonListSorting((int)sorting.Type);
                SelectedSorting = sorting;
                InitTiles();
            }
        }


        /// <summary>
        /// Rebuilds every tile from Players or Coaches without fetching, so tab switches and
        /// re-sorts need no network call.
        /// </summary>
        void InitTiles()
        {
            var resultItems = new List<ListItemModel>();

            List<HOTeamMemberDTO> playersSorted = new List<HOTeamMemberDTO>();
            // Team-group sorting orders by group name, and people with no group get a null key and
            // sort ahead of named groups. Ties are ordered by first name.
            if (SelectedSorting.Type == Sorting.TeamGroup)
            {
                // sort by team group
                playersSorted = Players?.OrderBy(x => x.TeamGroup?.Name).ThenBy(x => x.Person.FirstName).ToList();
            }else{
                // all other sortings
                playersSorted = Players?.OrderBy(x => x.Person.FirstName).ToList();
            }

            // Wrap yields one ListItemModel per person, and the loop below uses x.IndexPath.Row as
            // a position in the same source list. The order of the wrapped items must therefore
            // match that list.
            resultItems = (IsCoachTeamSelected ? Coaches : playersSorted).Wrap(TileIdentifier.ListItem);

            resultItems?.ForEach(x =>
            {
                // Reads the same list that was wrapped, because IsCoachTeamSelected decides both
                // choices.
                var person = IsCoachTeamSelected ? Coaches[x.IndexPath.Row] : playersSorted[x.IndexPath.Row];
                var controlConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    TitleFontSize = StyleManager.AppFont.Body.Size,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    LeftSideImageShape = Shape2D.Circle,
                    LeftSideImage = new ImageReference(person.Person.User?.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = person.Person.FullName,
                    LeftSideImageLeftMargin = 15
                };
                x.Title = person.Person.FullName;

                var rightSideAccessories = new List<ListItemAccessoryConfiguration>();
                // Compares month and day only, so the flag appears on the birthday in any year.
                if (person.Person.BirthDate is DateTime birthDate && birthDate.Month == DateTime.Today.Month && birthDate.Day == DateTime.Today.Day)
                {
                    // The flag image is given a width of 25, matching the 35x25 resource.
                    rightSideAccessories.Add(
                        ListItemAccessoryConfiguration.ImageAccessory(
                            new ImageReference("Dannebrog_35x25", ImageReference.ReferenceType.EmbeddedResource),
                            25));
                }

                // The certificate and warning accessories are buttons keyed by the tile's
                // IndexPath, so taps can be traced back to this row.
                if (person.HasCourses) {
                    rightSideAccessories.Add(
                        ListItemAccessoryConfiguration.ImageButtonAccessory(
                            new ImageReference("Certificate_80", ImageReference.ReferenceType.EmbeddedResource),
                            x.IndexPath, null));
                }

                if (person.ShowWarning) {
                    rightSideAccessories.Add(
                        ListItemAccessoryConfiguration.ImageButtonAccessory(
                            new ImageReference(
                                "ic_warning_white_48pt",
                                ImageReference.ReferenceType.EmbeddedResource,
                                StyleManager.AppColor.DangerYellow.ColorInfo),
                            x.IndexPath, null));
                }
                x.RightAccessories = rightSideAccessories.ToArray();

                var csv = "";
                if (person.Person.PlayerInfo != null && person.Person.PlayerInfo.NickName.HasVisibleCharacters()) {
                    csv += person.Person.PlayerInfo.NickName;
                }
                // The player-group colour square and the group line are shown only when the
                // viewer's role is Coach.
                if (TeamRole == HOTeamDTO.TeamRole.Coach)
                {
                    if (person.TeamGroup != null && !person.TeamGroup.Color.IsNullEmptyOrWhiteSpace())
                    {
                        controlConfiguration.LeftSideSquareColor = new ColorInfo(person.TeamGroup.Color);
                    }else
                    {
                        // Coaches always get a square, white when the group has no colour.
                        controlConfiguration.LeftSideSquareColor = StyleManager.AppColor.White.ColorInfo;
                    }
                    if (person.TeamGroup != null && !person.TeamGroup.Name.IsNullEmptyOrWhiteSpace())
                    {
                        csv += csv.HasVisibleCharacters()
                            ? "\nSpillergruppe: " + person.TeamGroup.Name
                            : "Spillergruppe: " + person.TeamGroup.Name;
                    }
                }
                if (person.TeamPerson != null && !person.TeamPerson.TeamAssignmentName.IsNullEmptyOrWhiteSpace()) {
                    csv += csv.HasVisibleCharacters()
                        ? "\n" + person.TeamPerson.TeamAssignmentName
                        : person.TeamPerson.TeamAssignmentName;
                }
                // LastVisit is called up to three times, and each call uses the viewer's TeamRole.
                if (person.LastVisit(TeamRole).HasVisibleCharacters()) {
                    csv += csv.HasVisibleCharacters()
                        ? "\n" + person.LastVisit(TeamRole)
                        : person.LastVisit(TeamRole);
                }
                x.Subtitle = csv;
                x.TileConfiguration = controlConfiguration;
            });
            ShowTiles(resultItems);
        }

        /// <summary>
        /// Expects resultItems to be the tiles of the currently selected tab.
        /// </summary>
        void ShowTiles(List<ListItemModel> resultItems)
        {
            var result = new List<ListItemModel>
            {
                GetSegmentedControlTile()
            };

            // NotNullAndAny covers both a null and an empty list, which includes a failed or empty
            // fetch.
            if (resultItems.NotNullAndAny())
            {
                // The sorting tile sits between the segmented control and the people, and it
                // appears only for a coach viewing the players tab.
                if (TeamRole == HOTeamDTO.TeamRole.Coach && !IsCoachTeamSelected)
                {
                    result.Add(GetSortingTile());
                }
                result.AddRange(resultItems);
            }
            else
            {
                // Replaces the whole list, so the segmented control tile is not shown in the empty
                // case either.
                result = ListItemModelFactory.NoDataDescription.List("Ingen personer fundet");
            }
            // Assigning FlatListItems is how the rebuilt list reaches the view.
            FlatListItems = result;
        }

        /// <summary>
        /// Gets the segmented control tile.
        /// </summary>
        /// <returns>The segmented control tile.</returns>
        public ListItemModel GetSegmentedControlTile()
        {
            var result = new ListItemModel();
            result.CellIdentifier = TileIdentifier.SegmentedControl.ToString();
            // Index 0 is the players tab and index 1 is the coaches tab; each click only flips
            // IsCoachTeamSelected and rebuilds the tiles.
            result.Extras = new SegmentedControlConfiguration(SegmentedControlStyle.Red, new[]
            {
                new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                    .SetTitle(TXT.Get("players"))
                    .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                    .SetTitleColor(ColorInfo.Black)
                    .SetItemClicked((item) =>
                    {
                        IsCoachTeamSelected = false;
                        InitTiles();
                    }),
                new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                    .SetTitle(TXT.Get("coaches_team"))
                    .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                    .SetTitleColor(ColorInfo.Black)
                    .SetItemClicked((item) =>
                    {
                        IsCoachTeamSelected = true;
                        InitTiles();
                    })
            })
            {
                // Mirrors the constructor's IsCoachTeamSelected rule so the highlighted tab
                // matches the list shown first.
                InitialSelectedIndex = TeamRole == HOTeamDTO.TeamRole.Coach ? 0 : 1
            };
            return result;
		}
        
        /// <summary>
        /// Gets the sorting tile.
        /// </summary>
        /// <returns>The sorting tile.</returns>
        public ListItemModel GetSortingTile()
        {
            var tileIdentifier = TileIdentifier.SortingListItem.ToString();

            var result = new ListItemModel();

            result.CellIdentifier = tileIdentifier;
            // The tile's initial text and its Title both come from SelectedSorting, so InitTiles
            // must run after any sort change to refresh them.
            result.TileConfiguration = new ListItemSortingTileConfiguration {
                InitialText = SelectedSorting.Title ?? "",
                ShowVisualClickEffect = false,
                TileBackgroundColor = ColorInfo.Transparent
            };
            result.Title = SelectedSorting.Title ?? "";
            result.ShowChevron = true;
            // IgnoreTitle is set alongside the "Sortering" title.
            result.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
            {
                Title = "Sortering",
                IgnoreTitle = true
            } ;
            return result;
        }

        /// <summary>
        /// Picks the sorting.
        /// </summary>
        public void PickSorting() 
        {
            var items = new List<PickerSheetListItemModel>();
            // Each picker item carries its sorting tuple as Payload. Selecting an item casts the
            // payload back to that tuple and passes it to UpdateSort, which skips the work when
            // the sort is unchanged.
            SortingTypes.ForEach(x => 
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var pickerListItem = a as PickerSheetListItemModel;
                        UpdateSort(((string Title, Sorting Type))pickerListItem.Payload);
                    }
                });
            });
            
            // The picker opens with the current sort preselected, found by matching Type in
            // SortingTypes.
            RequestPickerSheet(TXT.Get("sort_team"), items.ToArray(), Array.FindIndex(SortingTypes, x => x.Type == SelectedSorting.Type));
        }

        #endregion
   }
}
