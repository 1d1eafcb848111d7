/*
 * Fetches a team's activity list, merges its selected sign-up counts, builds type and
 * sign-up-status filter tags from the loaded activities, applies the user's chosen filters and
 * publishes the result as sectioned list tiles. The GetActivities command runs GetActivitiesImpl,
 * which assigns Activities, and that setter calls LoadFilters and then UpdateTiles. Filter editing
 * goes from OpenFilterPicker to UpdateFilters, which opens a sheet: HandleSelectedFiltersChanged
 * holds a pending selection, and HandleFilterSheetSubmit commits it, redraws and stores it as
 * comma-joined payloads. _dataVersion counts loads, and only the first load shows the busy state
 * and restores stored filters.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using DynamicData;
using AlreTor.BLL;
using System.Runtime.InteropServices;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class HOTeamActivitiesViewModel : HOViewModelBase
    {
        /// <summary>
        /// Committed filter selection. LoadFilters sets it on the first load, before UpdateTiles
        /// reads it, because the Activities setter calls those two methods in that order.
        /// </summary>
        private TagModel[] _selectedFilters;
        /// <summary>
        /// Pending selection while the filter sheet is open. It reaches _selectedFilters only on
        /// submit, so closing the sheet without submitting leaves the committed filters unchanged.
        /// </summary>
        private TagModel[] _pickerSheetSelectedFilters;
        /// <summary>
        /// Incremented at the start of each load and decremented on failure, so a value of 1 marks
        /// the first load, including a retry after a failed first attempt.
        /// </summary>
        private int _dataVersion;

        private List<TagModel> _typeFilters = new List<TagModel>();
        private List<TagModel> _signUpStatusFilters = new List<TagModel>();

        /// <summary>
        /// Prefixes let type ids and sign-up status ids share one tag payload space and one stored
        /// list, e.g. type 3 becomes "ty3" and status 5 becomes "si5".
        /// </summary>
        private const string TypeFilterPrefix = "ty";
        private const string SignUpTypeFilterPrefix = "si";

        public string NoActivitiesMainMessage => "Ingen aktiviteter at vise";
        public string NoActivitiesSupplementaryText => "Bemærk, filtrering er aktiv på denne side og kan påvirke hvilke aktiviteter der vises.\r\n\r\nJuster ved at trykke Filtrér i toppen.";

        /// <summary>
        /// Committed tags whose string payload starts with the type prefix.
        /// </summary>
        TagModel[] SelectedTypeFilters => _selectedFilters
            .Where(x => IsTypeFilter(x))
            .ToArray() ?? [];

        TagModel[] SelectedSignUpStatusFilters => _selectedFilters
            .Where(x => IsSignUpStatusFilter(x))
            .ToArray() ?? [];

        private bool? _filterIsActive;
        public bool? FilterIsActive
        {
            get => _filterIsActive;
            set => this.RaiseAndSetIfChanged(ref _filterIsActive, value);
        }

        public string FilterNames { get; private set; }

        private List<TeamActivityListModel> _activities;
        /// <summary>
        /// Every assignment rebuilds the filter tags first and then the tiles, so the tiles are
        /// always filtered against tags derived from the new list.
        /// </summary>
        public List<TeamActivityListModel> Activities
        {
            get => _activities;
            set
            {
                this.RaiseAndSetIfChanged(ref _activities, value);

                // Load filter
                LoadFilters();

                UpdateTiles();
            }
        }

        public int TeamId { get; set; }

        public Guid ClubGUID { get; set; }

        public bool IsCoach { get; set; }

        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// Uses the contact person's id when the team role is ContactPerson, otherwise the local
        /// person. Any exception here, for example a null HOTeam or ContactPerson, falls back to
        /// the local person.
        /// </summary>
        public long PersonId
        {
            get
            {
                try
                {
                    if (HOTeam.Role == HOTeamDTO.TeamRole.ContactPerson)
                    {
                        return HOTeam.ContactPerson.ID;
                    }
                    else
                    {
                        return AuthorizationUtils.LocalPerson.ID;
                    }
                }
                catch (Exception)
                {
                    return AuthorizationUtils.LocalPerson.ID;
                }
            }
        }

        public ReactiveCommand<Unit, List<TeamActivityListModel>> GetActivities { get; private set; }

        /// <summary>
        /// A message on "HOTeamActivitiesListIsDirty" only sets IsDirty, so the reload happens on
        /// the next resume. Because ListRefresh.CustomImplementation is set, refreshes go through
        /// OnAssociatedListRefresh.
        /// </summary>
        public HOTeamActivitiesViewModel(HOTeamDTO hoTeam)
        {
            TeamId = hoTeam.Id;
            ClubGUID = hoTeam.ClubGUID;
            IsCoach = hoTeam.Role == HOTeamDTO.TeamRole.Coach;
            HOTeam = hoTeam;

            GetActivities = ReactiveCommand.CreateFromTask(() => GetActivitiesImpl());

            ConfigureListRefresh(false, true);
            ListRefresh.CustomImplementation = true;

            valueObservables.Add(RxMessageBus.Listen<int>("HOTeamActivitiesListIsDirty").Subscribe(x =>
            {
                IsDirty = true;
            }));

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        /// <summary>
        /// Loads activities for the team, club, person and coach flag from
        /// ListRefresh.StartDateTime. It returns the new list, or null after showing an error
        /// dialog.
        /// </summary>
        private async Task<List<TeamActivityListModel>> GetActivitiesImpl()
        {
            try
            {
                _dataVersion++;

                if (_dataVersion == 1)
                {
                    IsBusy = true;
                }

                // Hent aktiviteter
                var newActivities = await ServiceAPI.HOTeamActivity.GetTeamActivityList(TeamId, ClubGUID, PersonId, IsCoach, true, ListRefresh.StartDateTime);

                // An empty or null response becomes an empty list, so Activities is never left
                // null after a successful load.
                if (newActivities.NotNullAndAny())
                {
                    // Marker eventuel role som spiller til spiller (Har contactperson adgang til teamet som spiller)
                    foreach (TeamActivityListModel activity in newActivities)
                    {
                        // Team role is converted by its integer value to TeamRole. Every activity
                        // also gets the team's contact person.
                        activity.Role = ((int)HOTeam.Role).ToEnum<TeamRole>();

                        activity.Person = HOTeam.ContactPerson;

                        // When more than one Selected-kind count exists, the unconfirmed entry is
                        // removed and the confirmed entry's TotalCount holds both. Example:
                        // confirmed Count 4 and unconfirmed Count 2 leave one entry with Count 4
                        // and TotalCount 6. Without a confirmed entry, the unconfirmed one is
                        // still removed.
                        var selectedCount = activity.SignUpCountList.Where(x => x.SignUpStatus.Kind == SignUpStatusKind.Selected);
                        if (selectedCount.NotNullAndAny() && selectedCount.Count() > 1)
                        {
                            var SelectedConfirmedCount = selectedCount.FirstOrDefault(x => x.SignUpStatus.IsConfirmed.IsTrue());
                            var SelectedUnConfirmedCount = selectedCount.FirstOrDefault(x => x.SignUpStatus.IsConfirmed.IsFalse());

                            int totalCount = 0;

                            if (SelectedUnConfirmedCount != null)
                            {
                                totalCount += SelectedUnConfirmedCount.Count;
                                activity.SignUpCountList.Remove(SelectedUnConfirmedCount);
                            }

                            if (SelectedConfirmedCount != null)
                            {
                                totalCount += SelectedConfirmedCount.Count;
                                SelectedConfirmedCount.TotalCount = totalCount;
                            }
                        }
                    }

                    // This assignment runs the setter, which rebuilds the filters and tiles.
                    Activities = newActivities;
                }
                else
                {
                    Activities = new List<TeamActivityListModel>();
                }

                // Clears the flag set by the message bus so the next resume does not reload again.
                IsDirty = false;

                // Only the first load toggles IsBusy, so later reloads update the list without the
                // busy state.
                if (_dataVersion == 1)
                {
                    IsBusy = false;
                }

                return Activities;
            }
            catch
            {
                // Undoing the increment means a retry after a failed first load still counts as
                // the first, so it shows the busy state and restores stored filters.
                _dataVersion--;
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
            }

            return null;
        }

        /// <summary>
        /// Reloads on the first resume, or when the list was marked dirty since the last load.
        /// </summary>
        public override async void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (IsDirty || firstResume)
            {
                await GetActivities.Execute();
            }
        }

        /// <summary>
        /// Reloads the list through the command and then signals completion through endRefresh.
        /// </summary>
        public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
        {
            await GetActivities.Execute();

            endRefresh?.Invoke();
        }

        /// <summary>
        /// An empty result shows a no-data message, and when filters are selected the message adds
        /// a note that filtering may be hiding activities. Otherwise activities are grouped by
        /// StartTime into month-year sections.
        /// </summary>
        private void UpdateTiles()
        {
            // Filtrer aktiviteter
            var filteredActivities = GetFilteredActivities();

            List<List<ListItemModel>> items;

            if (filteredActivities.NullOrEmpty())
            {
                if (_selectedFilters.NotNullAndAny())
                {
                    var message = NoActivitiesMainMessage +
                        ControlChars.NewLines(2) +
                        NoActivitiesSupplementaryText;

                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(message);
                }
                else
                {
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(NoActivitiesMainMessage);
                }

                return;
            }

            // Wrap aktiviteter i Tiles
            items = ListItemModelFactory.Wrap(filteredActivities, nameof(TeamActivityListModel.StartTime), TileIdentifier.HOActivityListItem,
                new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

            // Vis som et "flat list" og konfigurer
            items.Flatten().ForEach(x =>
            {
                // Every tile gets its own configuration with the visual click effect turned off.
                x.Extras = new ListItemTileConfiguration(TileIdentifier.HOActivityListItem)
                {
                    ShowVisualClickEffect = false,
                };
            });

            // Opdater viewet
            SectionedListItems = items;
        }

        /// <summary>
        /// With no committed filters it returns Activities itself. Otherwise it filters a copy:
        /// tags within a group are OR'ed, and the two groups are AND'ed. Example: ty1, ty2 and si5
        /// keep activities of type 1 or 2 whose sign-up status id is 5.
        /// </summary>
        private List<TeamActivityListModel> GetFilteredActivities()
        {
            if (_selectedFilters.Length == 0)
            {
                FilterNames = "";
                // Setting the value and then null raises a change notification for the value and
                // then clears it. The next update with the same value therefore raises again.
                FilterIsActive = false;

                FilterIsActive = null;

                return Activities;
            }

            GetFilterNames();

            FilterIsActive = true;

            FilterIsActive = null;

            // Brug en liste kopi til at filtrere = Bevarer per instans undgå korrupt data ved flere resume events
            var list = new List<TeamActivityListModel>(Activities);

            var typeFilters = SelectedTypeFilters;

            if (typeFilters.NotNullAndAny())
            {
                // Removes the prefix and parses the rest, e.g. "ty12" gives 12.
                var typeIDs = typeFilters.Select(x => x.Payload.ToString().Replace(TypeFilterPrefix, "").ToInt()).ToArray();
                list = list.Where(x => typeIDs.Contains(x.TypeId)).ToList();
            }

            var statusFilters = SelectedSignUpStatusFilters;

            if (statusFilters.NotNullAndAny())
            {
                var signUpTypeIDs = statusFilters.Select(x => x.Payload.ToString().Replace(SignUpTypeFilterPrefix, "").ToInt()).ToArray();
                // Uses the same visibility condition LoadFilters uses when it offers status tags:
                // a status counts only when the selection isn't hidden or the role is coach.
                list = list.Where(x => x.SignUpStatus != null && (!x.HideSelection || x.Role == TeamRole.Coach) && signUpTypeIDs.Contains(x.SignUpStatus.Id)).ToList();
            }

            return list;
        }

        /// <summary>
        /// Rebuilds both tag lists from scratch on every load. Type tags are sorted by type id and
        /// named by the enum display name. Status tags come one per distinct status id, in order of
        /// first appearance.
        /// </summary>
        private void LoadFilters()
        {
            _typeFilters = new List<TagModel>();
            _signUpStatusFilters = new List<TagModel>();

            if (Activities.NotNullAndAny())
            {
                Activities.Select(x => x.TypeId).Distinct().ToList().OrderBy(x => x).ForEach(x =>
                {
                    var eType = x.ToEnum<TeamActivityType>();
                    _typeFilters.Add(new TagModel(eType.DisplayName(), true, TypeFilterPrefix + x.ToString()));
                });

                Activities.Where(x => x.SignUpStatus != null && (!x.HideSelection || x.Role == TeamRole.Coach))
                    .DistinctBy(x => x.SignUpStatus.Id)
                    .Select(x => new
                    {
                        x.SignUpStatus.Id,
                        Name = x.SignUpStatus.Name,
                    }).ToList()
                    .ForEach(x => _signUpStatusFilters.Add(new TagModel(x.Name, true, SignUpTypeFilterPrefix + x.Id.ToString())));
            }

            // On the first load, stored payloads are kept only if they match a tag offered now. On
            // later loads _selectedFilters is kept unchanged, even if some tags are no longer
            // offered.
            if (_dataVersion == 1)
            {
                // Hent tidligere valgte filtre. Id match mod fremskrevne filtre.
                var storedFilterIDs = StorageUtils.GetStoredFilterPayloads();

                List<TagModel> selectedFilters = new();

                storedFilterIDs?.ForEach(x =>
                {
                    var filtersTypesIds = _typeFilters.Select(filter => filter.Payload.ToString());
                    var filtersStatusesIds = _signUpStatusFilters.Select(filter => filter.Payload.ToString());

                    if (filtersTypesIds.Contains(x) || filtersStatusesIds.Contains(x))
                    {
                        // Only the payload matters for a restored tag, because UpdateFilters and
                        // GetFilteredActivities compare tags by payload.
                        selectedFilters.Add(new TagModel(null, true, x));
                    }
                });

                // Gem valgte filtre
                _selectedFilters = selectedFilters.ToArray();

                InitPageHeaderItems();
            }
        }

        /// <summary>
        /// The sheet starts from the committed selection.
        /// </summary>
        public void OpenFilterPicker()
        {
            _pickerSheetSelectedFilters = _selectedFilters;

            UpdateFilters();
        }

        /// <summary>
        /// Builds one tag cloud for each non-empty group, marks as selected the tags whose payload
        /// matches the pending selection, and requests the modal sheet with submit handling.
        /// </summary>
        public void UpdateFilters()
        {
            TagModel[] GetSelectedTags(List<TagModel> filters)
            {
                List<TagModel> selectedTags = new List<TagModel>();
                filters.ForEach(x =>
                {
                    // Matches by payload string because restored tags are separate instances
                    // without names. This returns the picker's own tag objects.
                    if (_pickerSheetSelectedFilters.Exists(y => y.Payload.ToString() == x.Payload.ToString()))
                    {
                        selectedTags.Add(x);
                    }
                });

                return selectedTags.ToArray();
            }

            // Opret en konfiguration til visning af filter tags
            List<TagCloudConfiguration> tagClouds = new List<TagCloudConfiguration>();

            if (_typeFilters.Count > 0)
            {
                tagClouds.Add(new TagCloudConfiguration("Type", _typeFilters.ToArray())
                {
                    SelectedTags = GetSelectedTags(_typeFilters)
                });
            }

            if (_signUpStatusFilters.Count > 0)
            {
                tagClouds.Add(new TagCloudConfiguration("Tilmelding", _signUpStatusFilters.ToArray())
                {
                    SelectedTags = GetSelectedTags(_signUpStatusFilters)
                });
            }

            FilterViewConfiguration filterSheetViewConfiguration = new FilterViewConfiguration(
            "Rediger filtre",
            HandleSelectedFiltersChanged, tagClouds.ToArray())
            {
                ShowButtons = true,
                SubmitButtonClicked = HandleFilterSheetSubmit
            };

            // Herefter åbnes sheet (modalt vindue)
            RequestFilterSheet(filterSheetViewConfiguration);
        }

        /// <summary>
        /// Called as the user changes tags in the sheet. It only updates the pending selection.
        /// </summary>
        private void HandleSelectedFiltersChanged(TagModel[] tags)
        {
            _pickerSheetSelectedFilters = tags;
        }

        /// <summary>
        /// Commits the pending selection, redraws the tiles with it and then saves it for the next
        /// first load.
        /// </summary>
        private void HandleFilterSheetSubmit()
        {
            // Gem valgte filtre
            _selectedFilters = _pickerSheetSelectedFilters;

            UpdateTiles();

            StorageUtils.UpdateStoredFilterPayloads(_selectedFilters);
        }

        /// <summary>
        /// Produces "Type", "Tilmelding" or "Type, Tilmelding", depending on which groups have
        /// committed tags.
        /// </summary>
        private void GetFilterNames()
        {
            FilterNames = "";
            if (SelectedTypeFilters.NotNullAndAny())
            {
                FilterNames += "Type";
            }

            if (SelectedSignUpStatusFilters.NotNullAndAny())
            {
                if (FilterNames.HasVisibleCharacters())
                {
                    FilterNames += ", ";
                }

                FilterNames += "Tilmelding";
            }
        }

        /// <summary>
        /// A tag with a non-string payload never counts as a type filter.
        /// </summary>
        private static bool IsTypeFilter(TagModel tagModel)
        {
            if (tagModel.Payload is string payload)
            {
                return payload.StartsWith(TypeFilterPrefix);
            }

            return false;
        }

        /// <summary>
        /// A tag with a non-string payload never counts as a sign-up status filter.
        /// </summary>
        private static bool IsSignUpStatusFilter(TagModel tagModel)
        {
            if (tagModel.Payload is string payload)
            {
                return payload.StartsWith(SignUpTypeFilterPrefix);
            }

            return false;
        }

        /// <summary>
        /// Keeps the filter payloads in CoreSettings as one comma-separated string, e.g. "ty1,si5".
        /// </summary>
        private static class StorageUtils
        {
            /// <summary>
            /// A null setting and an empty string both give an empty list, because empty entries
            /// are dropped.
            /// </summary>
            public static List<string> GetStoredFilterPayloads()
            {
                var storedFilters = CoreSettings.GetSelectedHOTeamActivityFilters();

                if (storedFilters == null)
                {
                    return new List<string>();
                }

                return storedFilters.Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();
            }

            /// <summary>
            /// A null array stores null, which clears the setting. ClearFilterPayloads relies on
            /// this.
            /// </summary>
            public static void UpdateStoredFilterPayloads(TagModel[] tags)
            {
                if (tags == null)
                {
                    CoreSettings.SetSelectedHOTeamActivityFilters(null);
                    return;
                }

                CoreSettings.SetSelectedHOTeamActivityFilters(string.Join(",", tags.Select(x => x.Payload.ToString())));
            }

            public static void ClearFilterPayloads()
            {
                UpdateStoredFilterPayloads(null);
            }
        }
    }
}
