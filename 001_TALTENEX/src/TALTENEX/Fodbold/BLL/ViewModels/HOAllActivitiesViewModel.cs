/*
 * Drives a list page that shows every team activity for the signed-in person, with filters by
 * person, team, activity type and sign-up status. Each view resume runs GetAllActivities, which
 * fetches the activities and assigns Activities; that setter rebuilds the filter options in
 * LoadFilters and then redraws the grouped list in UpdateTiles. Filters are TagModels whose string
 * payload is a two-letter group prefix followed by an id, such as "te3". The picker sheet edits a
 * working copy of the selection, which is committed on submit, applied to the list and stored as a
 * comma-joined payload string for later loads.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using ReactiveUI;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOAllActivitiesViewModel : HOViewModelBase
    {
        /// <summary>
        /// Backing list for Activities; assigning it through the property is what triggers filter
        /// rebuilding and redrawing.
        /// </summary>
        private List<TeamActivityListModel> _activities;
        /// <summary>
        /// Committed filter selection; stays null until the first LoadFilters call fills it from
        /// storage, and afterwards holds the in-memory selection.
        /// </summary>
        private TagModel[] _selectedFilters;
        /// <summary>
        /// Working selection while the filter sheet is open; it only replaces the committed
        /// selection in HandleFilterSheetSubmit.
        /// </summary>
        private TagModel[] _pickerSheetSelectedFilters;
        private int _dataVersion;
        private List<TagModel> _personFilters = new();
        private List<TagModel> _teamFilters = new();
        private List<TagModel> _typeFilters = new();
        private List<TagModel> _signUpStatusFilters = new();
        private List<HOTeamDTO> _hoTeams = new();
        /// <summary>
        /// The four prefixes are distinct, so a payload's first two characters decide which filter
        /// group it belongs to.
        /// </summary>
        private const string PersonFilterPrefix = "pe";
        private const string TeamFilterPrefix = "te";
        private const string TypeFilterPrefix = "ty";
        private const string SignUpTypeFilterPrefix = "si";
        private bool? _filterIsActive;

        /// <summary>
        /// These views split the committed selection by payload prefix; they assume
        /// _selectedFilters is already non-null, which LoadFilters guarantees before UpdateTiles
        /// reads them.
        /// </summary>
        private TagModel[] SelectedPersonFilters => _selectedFilters.Where(x => IsPersonFilter(x))?.ToArray() ?? Array.Empty<TagModel>();
        private TagModel[] SelectedTeamFilters => _selectedFilters.Where(x => IsTeamFilter(x))?.ToArray() ?? Array.Empty<TagModel>();
        private TagModel[] SelectedTypeFilters => _selectedFilters.Where(x => IsTypeFilter(x))?.ToArray() ?? Array.Empty<TagModel>();
        private TagModel[] SelectedSignUpStatusFilters => _selectedFilters.Where(x => IsSignUpStatusFilter(x))?.ToArray() ?? Array.Empty<TagModel>();
        /// <summary>
        /// Strips the prefix to recover the person id, e.g. "pe42" becomes "42" and then 42.
        /// </summary>
        private long[] SelectedPersonFilterIDs => SelectedPersonFilters.Select(
            x => x.Payload.ToString().Replace(PersonFilterPrefix, "").ToLong()
            ).ToArray();

        private static string NoActivitiesMainMessage => "Ingen aktiviteter at vise";
        private static string NoActivitiesSupplementaryText => "Bemærk, filtrering er aktiv på denne side og kan påvirke hvilke aktiviteter der vises.\r\n\r\nJuster ved at trykke Filtrér i toppen.";


        public bool? FilterIsActive
        {
            get => _filterIsActive;
            set => this.RaiseAndSetIfChanged(ref _filterIsActive, value);
        }

        public string FilterNames { get; private set; }
        /// <summary>
        /// LoadFilters runs before UpdateTiles so the selection is initialised before the filtering
        /// code reads it.
        /// </summary>
        public List<TeamActivityListModel> Activities { get => _activities; set { this.RaiseAndSetIfChanged(ref _activities, value); LoadFilters(); UpdateTiles(); } }
        public ReactiveCommand<Unit, List<TeamActivityListModel>> GetAllActivities { get; private set; }

        public HOAllActivitiesViewModel() : base()
        {
            GetAllActivities = ReactiveCommand.CreateFromTask(_ => GetAllActivitiesImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // A ReactiveUI command only runs when its Execute observable is subscribed, so the
            // Subscribe call is what starts the reload on every resume.
            GetAllActivities.Execute().Subscribe();

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// Opens the activity detail page for a tapped tile, using a freshly fetched team list to
        /// find the team entry that matches the activity.
        /// </summary>
        public async override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            TeamActivityListModel model = listItem.Data as TeamActivityListModel;
            if (model != null)
            {
                List<HOTeamDTO> hoTeams = await ServiceAPI.HO.GetHOTeams(AuthorizationUtils.LocalPerson.ID);

                HOTeamDTO hoTeam = null;
                if (model.Role == TeamRole.ContactPerson)
                {
                    // For the contact-person role the match also requires the team's contact
                    // person to be the activity's person, so it picks the entry for that person
                    // rather than any entry with the same team and role.
                    hoTeam = hoTeams.FirstOrDefault(t => t.Id == model.TeamId && t.Role.ToEnum<TeamRole>() == model.Role && t.ContactPerson.ID == model.Person.ID);
                }
                else
                {
                    hoTeam = hoTeams.FirstOrDefault(t => t.Id == model.TeamId && t.Role.ToEnum<TeamRole>() == model.Role);
                }
                
                // When no team entry matches, the tap does nothing.
                if (hoTeam != null)
                {
                    // The page request takes the coach flag as 1 or 0.
                    int isCoach = hoTeam.Role == HOTeamDTO.TeamRole.Coach ? 1 : 0;
                    HOActivityPageRequest pageRequest = new HOActivityPageRequest(model.Id, hoTeam, isCoach);
                    RequestPage(pageRequest);
                }

            }            
        }

        /// <summary>
        /// Loads all activities and assigns them through Activities, which rebuilds filters and
        /// tiles as a side effect; the result is also returned as the command's output.
        /// </summary>
        private async Task<List<TeamActivityListModel>> GetAllActivitiesImpl()
        {
            // Counts loads; LoadFilters reads the stored filters only until a selection exists,
            // so in-memory selections win afterwards.
            _dataVersion += 1;
            var isFirstLoad = _dataVersion == 1;

            // The busy indicator is shown only on the first load, so later resume refreshes update
            // the list without it.
            if (isFirstLoad) IsBusy = true;

            var pid = AuthorizationUtils.LocalPerson.ID;

            // The team list is fetched once and then reused; LoadFilters needs it to turn team ids
            // into named team filters.
            if (_hoTeams.NullOrEmpty())
            {
                _hoTeams = await ServiceAPI.HO.GetHOTeams(pid);
            }            

            var activities = await ServiceAPI.HOTeamActivity.GetTeamActivityAllList(pid);

            if (activities.NotNullAndAny())
            {
                Activities = activities.ToList();
            }
            else
            {
                // A null or empty result becomes an empty list, so later code never sees a null
                // Activities.
                Activities = [];
            }

            if (isFirstLoad) IsBusy = false;

            return Activities;
        }
        /// <summary>
        /// Rebuilds SectionedListItems from the filtered activities, either as month-year sections
        /// keyed on StartTime or as a no-data message.
        /// </summary>
        private void UpdateTiles()
        {
            List<TeamActivityListModel> activities = GetFilteredActivities();

            List<List<ListItemModel>> sectionedListItems;

            if (activities.NullOrEmpty())
            {
                // When a filter is selected, the empty message adds a note that filtering may be
                // hiding activities.
                if (_selectedFilters.NotNullAndAny())
                {
                    var message = NoActivitiesMainMessage + ControlChars.NewLines(2) + NoActivitiesSupplementaryText;
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(message);
                }
                else
                {
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(NoActivitiesMainMessage);
                }

            }
            else
            {
                sectionedListItems = activities.Wrap("StartTime", TileIdentifier.HOActivityListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                // Every tile gets a configuration with the click effect turned off.
                sectionedListItems.Flatten().ForEach(x => x.Extras = new ListItemTileConfiguration(TileIdentifier.HOActivityListItem) { ShowVisualClickEffect = false });
                SectionedListItems = sectionedListItems;
            }
        }

        /// <summary>
        /// Applies each non-empty filter group in turn, so groups combine with AND and ids within
        /// one group combine with OR. For example, selecting "te3", "te5" and "ty2" keeps
        /// activities on team 3 or 5 whose type is 2.
        /// </summary>
        private List<TeamActivityListModel> GetFilteredActivities()
        {
            if (_selectedFilters.Length == 0)
            {
                FilterNames = "";
                // Setting a value and then null makes RaiseAndSetIfChanged notify twice on every
                // call, so subscribers see the filter state even when it has not changed since the
                // last time.
                FilterIsActive = false;
                FilterIsActive = null;

                return Activities;
            }

            GetFilterNames();
            FilterIsActive = true;
            FilterIsActive = null;

            // Filters a copy, so Activities itself is left untouched.
            var filteredTiles = new List<TeamActivityListModel>(Activities);

            var selectedPersonIDs = SelectedPersonFilterIDs;
            if (selectedPersonIDs.NotNullAndAny())
            {
                filteredTiles = filteredTiles.Where(x => x.Person != null && selectedPersonIDs.Contains(x.Person.ID)).ToList();
            }

            var selectedTeams = SelectedTeamFilters;
            if (selectedTeams.NotNullAndAny())
            {
                var teamIDs = selectedTeams.Select(x => x.Payload.ToString().Replace(TeamFilterPrefix, "").ToInt()).ToArray();
                filteredTiles = filteredTiles.Where(x => teamIDs.Contains(x.TeamId)).ToList();
            }

            var selectedTypes = SelectedTypeFilters;
            if (selectedTypes.NotNullAndAny())
            {
                var typeIDs = selectedTypes.Select(x => x.Payload.ToString().Replace(TypeFilterPrefix, "").ToInt()).ToArray();
                filteredTiles = filteredTiles.Where(x => typeIDs.Contains(x.TypeId)).ToList();
            }

            var selectedStatuses = SelectedSignUpStatusFilters;
            if (selectedStatuses.NotNullAndAny())
            {
                var signUpTypeIDs = selectedStatuses.Select(x => x.Payload.ToString().Replace(SignUpTypeFilterPrefix, "").ToInt()).ToArray();
                // Uses the same visibility rule as the sign-up filter options in LoadFilters:
                // activities whose selection is hidden count only when the role is Coach.
                filteredTiles = filteredTiles.Where(x => x.SignUpStatus != null && (!x.HideSelection || x.Role == TeamRole.Coach) && signUpTypeIDs.Contains(x.SignUpStatus.Id)).ToList();
            }

            return filteredTiles;
        }

        /// <summary>
        /// Rebuilds all four filter option lists from the current activities, then, on the first
        /// call only, restores the stored selection.
        /// </summary>
        private void LoadFilters()
        {
            _personFilters = [];
            _teamFilters = [];
            _typeFilters = [];
            _signUpStatusFilters = [];

            if (Activities.NotNullAndAny())
            {
                // Person options come only from activities with RoleId 3 and a valid person, with
                // one entry per person id.
                var people = Activities
                    .Where(x => x.RoleId == 3 && x.Person.IsValid())
                    .DistinctBy(x => x.Person.ID)
                    .Select(x => new { x.Person.ID, x.Person.FirstName })
                    .ToList();

                // When any such person exists, the local person is put first. For example,
                // activities for persons 7 and 8 give the local person's tag, then "pe7" and
                // "pe8".
                if (people.Count > 0) _personFilters.Insert(0, new(AuthorizationUtils.LocalPerson.FirstName, true, PersonFilterPrefix + AuthorizationUtils.LocalPerson.ID.ToString()));
                people.ForEach(x => _personFilters.Add(new TagModel(x.FirstName, true, PersonFilterPrefix + x.ID.ToString())));


                // Collects each cached team that appears in the activities, once per team.
                List<HOTeamDTO> hoTeams = [];
                Activities.ForEach(x =>
                {
                    var matchingHoTeam = _hoTeams.FirstOrDefault(y => y.Id == x.TeamId);
                    if (matchingHoTeam != null && !hoTeams.Contains(matchingHoTeam))
                    {
                        hoTeams.Add(matchingHoTeam);
                    }
                });
                var teams = hoTeams.Select(x => new { x.Id, x.Name }).ToList();
                // A team filter group is offered only when the activities span more than one team.
                if (teams.Count > 1) teams.ForEach(x => _teamFilters.Add(new TagModel(x.Name, true, TeamFilterPrefix + x.Id.ToString())));

                // Add distinct activity types between types found in data
                Activities.Select(x => x.TypeId).Distinct().ToList().OrderBy(x => x).ForEach(x =>
                {
                    // The type id is converted to the activity-type enum to get its display name,
                    // and the options are sorted by id.
                    var activityType = x.ToEnum<TeamActivityType>();                    
                    _typeFilters.Add(new TagModel(activityType.DisplayName(), true, TypeFilterPrefix + x.ToString()));
                });

                // One sign-up status option per status id, limited to activities whose selection
                // is visible or whose role is Coach.
                Activities
                    .Where(x => x.SignUpStatus != null && (!x.HideSelection || x.Role == TeamRole.Coach))
                    .DistinctBy(x => x.SignUpStatus.Id)
                    .Select(x => new { x.SignUpStatus.Id, x.SignUpStatus.Name })
                    .ToList()
                    .ForEach(x => _signUpStatusFilters.Add(new TagModel(x.Name, true, SignUpTypeFilterPrefix + x.Id.ToString())));
            }

            // Init selected filters from store
            if (_selectedFilters == null)
            {
                // Only stored payloads that match a current option are kept, so selections for
                // people, teams or types no longer present are dropped. The restored tags carry no
                // name because matching and filtering read only the payload.
                List<string> filterPayloadStrings = Storagetil.GetStoredFilterPayloads();
                List<TagModel> selectedFilters = new();
                filterPayloadStrings?.ForEach(x =>
                {
                    var keyPerson = _personFilters.Select(filter => filter.Payload.ToString());
                    var keyTeam = _teamFilters.Select(filter => filter.Payload.ToString());
                    var keyType = _typeFilters.Select(filter => filter.Payload.ToString());
                    var keyStatus = _signUpStatusFilters.Select(filter => filter.Payload.ToString());

                    if (keyPerson.Contains(x) || keyTeam.Contains(x) || keyType.Contains(x) || keyStatus.Contains(x)) selectedFilters.Add(new TagModel(null, isEnabled: true, payload: x));
                });

                _selectedFilters = selectedFilters.ToArray();

                // Header items are initialised once, after the restored selection is known.
                InitPageHeaderItems();
            }
        }
        /// <summary>
        /// Starts editing from the committed selection, enables or disables the team options, and
        /// then shows the sheet.
        /// </summary>
        public void OpenFilterPicker()
        {
            _pickerSheetSelectedFilters = _selectedFilters;

            UpdateFilters();
            UpdateEnabledFilters();
        }
        /// <summary>
        /// Builds one tag group for each non-empty filter list and marks as selected the tags whose
        /// payload appears in the working selection, then asks the view to show or refresh the
        /// sheet.
        /// </summary>
        public void UpdateFilters()
        {
            TagModel[] GetSelectedTags(List<TagModel> filters)
            {
                var selectedTags = new List<TagModel>();
                filters.ForEach(x =>
                {
                    if (_pickerSheetSelectedFilters.Exists(y => y.Payload.ToString() == x.Payload.ToString())) selectedTags.Add(x);
                });
                return selectedTags.ToArray();
            }

            var tagGroups = new List<TagCloudConfiguration>();
            if (_personFilters.Count > 0) tagGroups.Add(new("Person", _personFilters.ToArray()) { SelectedTags = GetSelectedTags(_personFilters) });
            if (_teamFilters.Count > 0) tagGroups.Add(new("Hold", _teamFilters.ToArray()) { SelectedTags = GetSelectedTags(_teamFilters) });
            if (_typeFilters.Count > 0) tagGroups.Add(new("Type", _typeFilters.ToArray()) { SelectedTags = GetSelectedTags(_typeFilters) });
            if (_signUpStatusFilters.Count > 0) tagGroups.Add(new("Tilmelding", _signUpStatusFilters.ToArray()) { SelectedTags = GetSelectedTags(_signUpStatusFilters) });

            FilterViewConfiguration config = new("Rediger filtre", HandleSelectedFiltersChanged, tagGroups.ToArray()) { ShowButtons = true, SubmitButtonClicked = HandleFilterSheetSubmit };

            RequestFilterSheet(config);
        }

        /// <summary>
        /// Stores each change in the working selection. The sheet is rebuilt only when team filters
        /// exist, because only team tags change their enabled state.
        /// </summary>
        private void HandleSelectedFiltersChanged(TagModel[] tags)
        {
            _pickerSheetSelectedFilters = tags;
            if (_teamFilters?.NotNullAndAny() == true)
            {
                UpdateEnabledFilters();
                UpdateFilters();
            }
        }

        /// <summary>
        /// While persons are selected, only teams on which those persons have an activity with a
        /// positive team id stay enabled. For example, if person 7 has activities on teams 3 and 5,
        /// then "te3" and "te5" stay enabled and "te9" is disabled. With no person selected, every
        /// team is enabled.
        /// </summary>
        private void UpdateEnabledFilters()
        {
            var selectedPersonTags = _pickerSheetSelectedFilters?.Where(x => IsPersonFilter(x)) ?? [];
            var personIds = selectedPersonTags.Select(x => x.Payload.ToString().Replace(PersonFilterPrefix, "").ToLong()).ToArray();

            if (personIds.Length > 0)
            {
                int[] selectedTeamIds = Activities
                    .Where(x => x.Person != null 
                    && personIds.Contains(x.Person.ID) 
                    && x.TeamId > 0)
                    .Select(x => x.TeamId)
                    .Distinct()
                    .ToArray() ?? [];

                // Drops the two-character prefix before comparing, e.g. "te5" becomes 5.
                foreach (var filter in _teamFilters) filter.IsEnabled = selectedTeamIds.Contains(filter.Payload.ToString().Substring(2, filter.Payload.ToString().Length - 2).ToInt());
            }
            else
            {
                foreach (var filter in _teamFilters) filter.IsEnabled = true;
            }
        }

        /// <summary>
        /// Commits the working selection, redraws the list and stores the payloads, e.g. as
        /// "pe7,te3".
        /// </summary>
        private void HandleFilterSheetSubmit()
        {
            _selectedFilters = _pickerSheetSelectedFilters;
            UpdateTiles();
            Storagetil.UpdateStoredFilterPayloads(_selectedFilters);
        }

        /// <summary>
        /// Builds a comma-separated list of the group labels that have a selection, in a fixed
        /// order, e.g. "Person, Type".
        /// </summary>
        private void GetFilterNames()
        {
            FilterNames = "";
            if (SelectedPersonFilters.NotNullAndAny()) FilterNames += "Person";
            if (SelectedTeamFilters.NotNullAndAny())
            {
                if (FilterNames.HasVisibleCharacters()) FilterNames += ", ";
                FilterNames += "Hold";
            }
            if (SelectedTypeFilters.NotNullAndAny())
            {
                if (FilterNames.HasVisibleCharacters()) FilterNames += ", ";
                FilterNames += "Type";
            }
            if (SelectedSignUpStatusFilters.NotNullAndAny())
            {
                if (FilterNames.HasVisibleCharacters()) FilterNames += ", ";
                FilterNames += "Tilmelding";
            }
        }


        /// <summary>
        /// A tag belongs to a group only when its payload is a string starting with that group's
        /// prefix; any other payload belongs to no group.
        /// </summary>
        private static bool IsPersonFilter(TagModel tagModel) => tagModel.Payload is string payload && payload.StartsWith(PersonFilterPrefix);
        private static bool IsTeamFilter(TagModel tagModel) => tagModel.Payload is string payload && payload.StartsWith(TeamFilterPrefix);
        private static bool IsTypeFilter(TagModel tagModel) => tagModel.Payload is string payload && payload.StartsWith(TypeFilterPrefix);
        private static bool IsSignUpStatusFilter(TagModel tagModel) => tagModel.Payload is string payload && payload.StartsWith(SignUpTypeFilterPrefix);



        /// <summary>
        /// Reads and writes the selected filter payloads as one comma-separated settings string.
        /// </summary>
        private static class Storagetil
        {
            public static List<string> GetStoredFilterPayloads()
            {
                string selectedFilters = CoreSettings.GetSelectedHOActivityFilters();
                // A missing setting gives an empty list, and empty entries are removed, so
                // "pe7,,te3" gives "pe7" and "te3".
                if (selectedFilters == null) return [];
                else
                {
                    return selectedFilters.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
                }
            }

            public static void UpdateStoredFilterPayloads(TagModel[] tags)
            {
                // A null selection is stored as null, which reads back as no selection.
                if (tags == null)
                {
                    CoreSettings.SetSelectedHOActivityFilters(null);
                    return;
                }
                CoreSettings.SetSelectedHOActivityFilters(string.Join(",", tags.Select(x => x.Payload.ToString())));
            }

            /// <summary>
            /// Clears the stored selection by writing null.
            /// </summary>
            public static void ClearFilterPayloads()
            {
                UpdateStoredFilterPayloads(null);
            }
        }
    }
}
