/*
 * Loads the team members linked to one activity and lays them out as a sectioned list, either
 * grouped by the server's sections or in one alphabetical section. GetHOActivityPersonList fetches
 * into Persons, and Sort derives PersonsSorted from the chosen sorting. FillView builds
 * SectionedListItems from PersonsSorted, always with a sorting row in section 0. PickSearchFilter
 * opens a sheet over SortingTypes and re-sorts when a new choice is made.
 * HandlePersonDialogDeleteButtonClicked removes a person's sign-up, then runs the load command
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// The persons of one team activity (the persons tab of the activity page): the team members
    /// in the sections the server gives, or alphabetically, with a sorting row on top. It registers
    /// itself so that the person dialog can reach it by RuntimeID.
    /// </summary>
    public class HOActivityPersonsViewModel : HOViewModelBase
    {
        public enum Sorting
        {
            Section,
            Alphanumeric,
        }

        /// <summary>
        /// Order matters: index 0 is the default sorting, and the picker preselects by index in
        /// this array.
        /// </summary>
        public (string Title, Sorting Type)[] SortingTypes = new[]
        {
            ("Efter status", Sorting.Section),
            ("Alfabetisk", Sorting.Alphanumeric)
        };

        List<TeamActivityTeamMemberPersonModel> _personsSorted;

        public TeamActivityPersonModel HOActivityPerson { get; private set; }

        public TeamActivityDetailModel HOActivity => HOActivityPerson?.TeamActivity;

        public HOTeamDTO Team { get; private set; }

        public (string Title, Sorting Type) SelectedSorting { get; private set; }

        public List<TeamActivityTeamMemberPersonModel> Persons { get; private set; }

        /// <summary>
        /// The persons in the order the list shows them; set after each load and each new sorting.
        /// </summary>
        public List<TeamActivityTeamMemberPersonModel> PersonsSorted
        {
            get => _personsSorted;
            private set => this.RaiseAndSetIfChanged(ref _personsSorted, value);
        }

        public ReactiveCommand<Unit, List<TeamActivityTeamMemberPersonModel>> GetHOActivityPersonList { get; private set; }

        public HOActivityPersonsViewModel(TeamActivityPersonModel hoActivityPerson, HOTeamDTO team)
        {
            HOActivityPerson = hoActivityPerson;
            Team = team;
            SelectedSorting = SortingTypes[0];

            ViewModelProvider.Instance.Set(RuntimeID, this);

            GetHOActivityPersonList = ReactiveCommand.CreateFromTask(_ => GetHOActivityPersonListImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        async Task<List<TeamActivityTeamMemberPersonModel>> GetHOActivityPersonListImpl()
        {
            // Without an activity, no request is sent and the command yields null.
            if (HOActivity == null)
            {
                return null;
            }

            IsBusy = true;
            try
            {
                // The second argument is true only when the team role is Coach.
                var persons = await ServiceAPI.HOTeamActivity.GetTeamActivityTeamMemberPersonList(HOActivity.Id, Team.Role == HOTeamDTO.TeamRole.Coach);
                // A null response leaves Persons and PersonsSorted as they were; the null is still
                // returned by the command.
                if (persons != null)
                {
                    Persons = persons;
                    Sort();
                }
                return persons;
            }
            finally
            {
                // IsBusy is cleared even when the request throws.
                IsBusy = false;
            }
        }

        void Sort()
        {
            // Alphabetical sorting orders by first name, then last name; a missing Person gives
            // null keys, which the default string comparer puts first. Sorting by section is
            // stable, so persons keep the server's order within a section. Only PersonsSorted is
            // set here; the rows come from FillView.
            PersonsSorted = SelectedSorting.Type == Sorting.Alphanumeric
                ? Persons?.OrderBy(x => x.Person?.FirstName).ThenBy(x => x.Person?.LastName).ToList()
                : Persons?.OrderBy(x => x.SectionIndex).ToList();
        }

        /// <summary>
        /// Builds the list from PersonsSorted: the sorting row, then one section per server section
        /// (or one section when sorted alphabetically), each row carrying its person as Data.
        /// </summary>
        public void FillView()
        {
            // Section 0 always holds the sorting row, even when no persons are found.
            var sections = new List<List<ListItemModel>> { new List<ListItemModel> { GetSortingTile() } };

            if (PersonsSorted.NullOrEmpty())
            {
                sections.Add(ListItemModelFactory.NoDataDescription.List("Ingen personer fundet"));
                SectionedListItems = sections;
                return;
            }

            // GroupBy keeps the order in which groups first appear, and PersonsSorted is ordered
            // by SectionIndex, so groups come in ascending section order, each titled by its first
            // member. Alphabetical sorting makes one group with a null title, so no section header
            // is drawn.
            var groups = SelectedSorting.Type == Sorting.Alphanumeric
                ? new[] { (Title: (string)null, Persons: PersonsSorted) }
                : PersonsSorted.GroupBy(x => x.SectionIndex).Select(g => (Title: g.First().SectionTitle, Persons: g.ToList())).ToArray();

            // Person sections start at 1 because section 0 is the sorting row. For example,
            // SectionIndex values 2, 1, 2 sort to 1, 2, 2 and give index paths (0,1) for the first
            // person, then (0,2) and (1,2).
            var sectionIndex = 1;
            foreach (var group in groups)
            {
                var row = 0;
                // row++ runs as ToList walks the group, so rows are numbered 0, 1, 2 in list
                // order.
                var section = group.Persons.Select(person => GetPersonTile(person, new IndexPath(row++, sectionIndex), group.Title)).ToList();
                sections.Add(section);
                sectionIndex++;
            }

            SectionedListItems = sections;
        }

        ListItemModel GetPersonTile(TeamActivityTeamMemberPersonModel person, IndexPath indexPath, string sectionTitle)
        {
            // Each non-blank part becomes its own subtitle line: the group name, the invitation
            // text when invited, and the warning text when a warning is shown.
            var subtitle = new List<string>();
            if (person.TeamMemberGroup?.Name.HasVisibleCharacters() == true)
            {
                subtitle.Add(person.TeamMemberGroup.Name);
            }
            if (person.IsInvited && person.IsInvitedText.HasVisibleCharacters())
            {
                subtitle.Add(person.IsInvitedText);
            }
            if (person.ShowWarning && person.WarningText.HasVisibleCharacters())
            {
                subtitle.Add(person.WarningText);
            }

            // The person travels as Data on the row; Trim removes the stray space when one of the
            // names is missing.
            var item = new ListItemModel
            {
                IndexPath = indexPath,
                Data = person,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                Title = $"{person.Person?.FirstName} {person.Person?.LastName}".Trim(),
                Subtitle = string.Join("\n", subtitle),
                ShowChevron = true,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    TitleFontSize = StyleManager.AppFont.Body.Size,
                    TitleFontWeight = MontserratFontWeight.Bold,
                    LeftSideImageShape = Shape2D.Circle,
                    LeftSideImage = new ImageReference(person.Person?.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageLeftMargin = 15
                }
            };

            // Only the first row of a section carries the header, and only when the section title
            // has visible characters.
            if (indexPath.Row == 0 && sectionTitle.HasVisibleCharacters())
            {
                item.SectionHeaderConfiguration = new ListSectionHeaderConfiguration { Title = sectionTitle };
            }

            return item;
        }

        ListItemModel GetSortingTile()
        {
            // The section header has a title but is marked IgnoreTitle; the tile itself shows the
            // current sorting's title.
            return new ListItemModel
            {
                CellIdentifier = TileIdentifier.SortingListItem.ToString(),
                Title = SelectedSorting.Title ?? "",
                ShowChevron = true,
                TileConfiguration = new ListItemSortingTileConfiguration
                {
                    InitialText = SelectedSorting.Title ?? "",
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = ColorInfo.Transparent
                },
                SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                {
                    Title = "Sortering",
                    IgnoreTitle = true
                }
            };
        }

        public void PickSearchFilter()
        {
            var items = SortingTypes.Select(x => new PickerSheetListItemModel
            {
                Title = x.Title,
                Payload = x,
                ItemSelected = a =>
                {
                    // Payload holds the SortingTypes tuple, cast back here.
                    var sorting = ((string Title, Sorting Type))((PickerSheetListItemModel)a).Payload;
                    // Choosing the current sorting again leaves the list untouched.
                    if (sorting.Type != SelectedSorting.Type)
                    {
                        SelectedSorting = sorting;
                        Sort();
                    }
                }
            }).ToArray();

            // The sheet opens with the current sorting preselected by its index in SortingTypes.
            RequestPickerSheet(TXT.Get("sort_team"), items, Array.FindIndex(SortingTypes, x => x.Type == SelectedSorting.Type));
        }

        /// <summary>
        /// The person dialog's delete button: removes the person's sign-up to the activity, then
        /// reloads the list and marks the activity lists stale.
        /// </summary>
        public async void HandlePersonDialogDeleteButtonClicked(TeamActivityTeamMemberPersonModel person)
        {
            // Nothing is sent without a person or an activity.
            if (person?.Person == null || HOActivity == null)
            {
                return;
            }

            // SignUpStatusId falls back to 0 when the person has no sign-up record, and
            // CreatedByTeamPerson is true only for a coach's team.
            var payload = new KOTeamActivityPersonModel
            {
                ActivityId = HOActivity.Id,
                PersonId = person.Person.Id,
                TeamPersonId = person.TeamPersonId,
                SignUpStatusId = person.TeamActivityPerson?.SignUpStatusId ?? 0,
                CreatedByTeamPerson = Team.Role == HOTeamDTO.TeamRole.Coach
            };

            IsBusy = true;
            var response = await ServiceAPI.HOTeamActivity.DeleteTeamActivityPerson(payload);
            IsBusy = false;

            if (response == null)
            {
                ShowAlertDialog(TXT.ServerCommunicationErrorMessage, TXT.Error, TXT.Ok);
                return;
            }

            if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, TXT.Error, TXT.Ok);
                return;
            }

            // The activity id goes out under HOTeamActivitiesListIsDirty, then the list reloads.
            // Subscribe is needed because a ReactiveCommand's Execute does nothing until its
            // observable is subscribed.
            RxMessageBus.SendMessage(HOActivity.Id, "HOTeamActivitiesListIsDirty");
            GetHOActivityPersonList.Execute().Subscribe();
        }
    }
}
