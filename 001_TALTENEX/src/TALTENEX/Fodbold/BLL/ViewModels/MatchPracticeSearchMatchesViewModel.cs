/*
 * Backs a search form for practice-match requests. The constructor starts four reactive commands
 * that load clubs, divisions, distances and zip codes from the service API and choose default
 * selections. InitForms builds the form's dropdown controls, and each Pick method opens a picker
 * sheet whose callback writes the choice back through a Selected property. Every Selected setter
 * raises change notification, then looks up its dropdown in _formConfiguration by a string key and
 * pushes new display text to it, so those setters depend on the configuration that InitForms
 * creates. The Apply button runs the Search command, which sends the current selections to the
 * service and rebuilds FlatListItems from the results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Linq;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.DAL.Remote.Service;
using static AlreTor.BLL.RxUI.RxInteraction;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// View model for the match-practice request search screen; its picker lists are rebuilt on
    /// every read, and several put a "not chosen" placeholder with id -1 at index 0.
    /// </summary>
    public class MatchPracticeSearchMatchesViewModel : ViewModelBase
    {
        #region Forms

        // Each form requires a unique SearchFormListItemTileConfiguration object.
        private SearchFormListItemTileConfiguration _formConfiguration;

        private int userId = 0;
        private long personId = 0;
        private bool userLoggedIn = false;

        private DateTime _selectedStartDate;
        private DateTime _selectedEndDate;

        private bool _isBusyGettingClubs = false;
        private bool _isBusyGettingDivisions = false;
        private bool _isBusyGettingDistances = false;

        private DateTime _dateFrom;
        private DateTime _dateTo;

        private string? _dateFromDisplay;
        private string? _dateToDisplay;

        /// <summary>
        /// The tuple holds the display label, the number sent to the search as Item2, and the
        /// number given to the range picker as its start value as Item3. The placeholder is ("not
        /// chosen", 0, -1).
        /// </summary>
        public (string, int, int) SelectedZipFrom
        {
            get => _selectedZipFrom;
            // UpdateZipConfig runs after every assignment, even an equal one, so the "zip" label
            // always shows both ends of the range.
            set { this.RaiseAndSetIfChanged(ref _selectedZipFrom, value); UpdateZipConfig(); }
        }

        /// <summary>
        /// Same tuple layout as SelectedZipFrom; Item2 becomes the upper zip bound in the search.
        /// </summary>
        public (string, int, int) SelectedZipTo
        {
            get => _selectedZipTo;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedZipTo, value);
                UpdateZipConfig();
            }
        }

        private string? _zipFromDisplay;

        private string? _zipToDisplay;

        /// <summary>
        /// Holds the last non-empty search result returned by the service.
        /// </summary>
        private List<MatchRequestDTO>? _requests;

        DivisionDTO _selectedDivision;
        PracticeSettlementTypeDTO _selectedSettlementType;
        ClubDTO _selectedClub;
        List<PracticeDistanceDTO>_distances;
        PracticeDistanceDTO _selectedDistance;
        List<DivisionDTO> _divisions;
        List<ClubDTO> _clubs;
        (string, Gender?, int) _selectedGender;
        (string, int, int) _selectedZipFrom;
        (string, int, int) _selectedZipTo;

        /// <summary>
        /// Raw zip numbers from the service, and the source for both the zipCodes tuples and the
        /// range picker's value arrays. It stays null until a load succeeds, and PickZipCodes
        /// returns early while it is null.
        /// </summary>
        List<int> zipCodeList;

        public ClubDTO SelectedClub
        {
            get => _selectedClub;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedClub, value);

                // The key "club" must match the id given to the dropdown in InitForms; when no
                // control has that key, only the property changes.
                var dropdownConfigCB = _formConfiguration.GetDropdownButtonConfiguration("club");
                if (dropdownConfigCB != null)
                {
                    dropdownConfigCB.Info.Text = value.Name;
                    dropdownConfigCB.Info.OnUpdated?.Invoke(dropdownConfigCB.Info);
                }
            }
        }

        /// <summary>
        /// Item1 is the label shown in the dropdown, Item2 the Gender, and Item3 the numeric code
        /// passed to the search: 0 for the male row and 1 for the female row in
        /// _availableRowGenders.
        /// </summary>
        public (string, Gender?, int) SelectedGender
        {
            get => _selectedGender;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedGender, value);

                var dropdownConfigCB = _formConfiguration.GetDropdownButtonConfiguration("gender");
                if (dropdownConfigCB != null)
                {
                    dropdownConfigCB.Info.Text = value.Item1;
                    dropdownConfigCB.Info.OnUpdated?.Invoke(dropdownConfigCB.Info);
                }
            }
        }

        public PracticeSettlementTypeDTO SelectedSettlementType
        {
            get => _selectedSettlementType;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedSettlementType, value);

                var dropdownConfigCB = _formConfiguration.GetDropdownButtonConfiguration("settlement");
                if (dropdownConfigCB != null)
                {
                    dropdownConfigCB.Info.Text = value.Name;
                    dropdownConfigCB.Info.OnUpdated?.Invoke(dropdownConfigCB.Info);
                }
            }
        }
        /// <summary>
        /// The division dropdown is registered under the key "age", so this setter looks it up by
        /// that key.
        /// </summary>
        public DivisionDTO SelectedDivision
        {
            get => _selectedDivision;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedDivision, value);

                var dropdownConfigAge = _formConfiguration.GetDropdownButtonConfiguration("age");
                if (dropdownConfigAge != null)
                {
                    dropdownConfigAge.Info.Text = value.Name;
                    dropdownConfigAge.Info.OnUpdated?.Invoke(dropdownConfigAge.Info);
                }
            }
        }

        public PracticeDistanceDTO SelectedDistance
        {
            get => _selectedDistance;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedDistance, value);

                var dropdownConfigAge = _formConfiguration.GetDropdownButtonConfiguration("distance");
                if (dropdownConfigAge != null)
                {
                    dropdownConfigAge.Info.Text = value.Name;
                    dropdownConfigAge.Info.OnUpdated?.Invoke(dropdownConfigAge.Info);
                }
            }
        }

        public DateTime SelctedDateFrom
        {
            get => _dateFrom;
            set { this.RaiseAndSetIfChanged(ref _dateFrom, value); UpdateDateConfig(); }
        }

        /// <summary>
        /// A null assignment is stored as default(DateTime), whose Ticks are 0, and
        /// FormatDateDisplay shows that as "not specified". The getter always wraps _dateTo, so it
        /// never returns null, and the cast in SearchImpl holds.
        /// </summary>
        public DateTime? SelctedDateTo
        {
            get => _dateTo;
            set { this.RaiseAndSetIfChanged(ref _dateTo, value ?? default); UpdateDateConfig(); }
        }


        public string SubHeaderInfoText
        {
            get => "Ønsker";
        }

        /// <summary>
        /// ReactiveUI.Fody weaves change notification into this auto-property.
        /// </summary>
        [Reactive]
        public bool? CloseSearchView { get; set; } = null;


        #endregion Forms

        private List<(string, int, int)> zipCodes = new();
        /// <summary>
        /// Returns a copy of zipCodes with the placeholder inserted at index 0. For example, loaded
        /// codes 1234 and 5678 give [("not chosen",0,-1), ("1234",1234,1234), ("5678",5678,5678)],
        /// so First() yields the placeholder.
        /// </summary>
        public List<(string, int, int)> zipCodesPickerValues => zipCodes?.ToList().Also(x => x.Insert(0, (TXT.Get("not_chosen"), 0,-1))); 
        public DateTime SearchUpdated { get; private set; }

        public ReactiveCommand<Unit, List<MatchRequestDTO>> Search { get; private set; }
        public ReactiveCommand<Unit, List<ClubDTO>> GetClubs { get; private set; }
        public ReactiveCommand<Unit, List<DivisionDTO>> GetDivisions { get; private set; }
        public ReactiveCommand<Unit, List<PracticeDistanceDTO>> GetDistances { get; private set; }
        public ReactiveCommand<Unit, Unit> GetZipCodes { get; private set; }

        /// <summary>
        /// Returns null while _clubs is null. The placeholder (ID -1) is added only when the list
        /// is empty, so with loaded clubs the list contains just the clubs, and with a single club
        /// First() is that club.
        /// </summary>
        public List<ClubDTO> ClubPickerValues => _clubs?.ToList().Also(x => { if (_clubs.NullOrEmpty()) x.Insert(0, new ClubDTO { Name = TXT.Get("not_chosen"), ID = -1 }); });

        /// <summary>
        /// Never returns null. It always starts with a fresh placeholder (Id -1), followed by the
        /// loaded divisions or by nothing when none are loaded.
        /// </summary>
        public List<DivisionDTO> DivisionPickerValues
        {
            get
            {
                var list = _divisions?.ToList();
                if (_divisions != null)
                    list.Insert(0, new DivisionDTO { Id = -1, Name = TXT.Get("not_chosen") });
                else
                {
                    list = new();
                    list.Insert(0, new DivisionDTO { Id = -1, Name = TXT.Get("not_chosen") });
                }
                return list;
            }
        }

        /// <summary>
        /// Shows a "none available" toast and returns null when no distances are loaded, so callers
        /// must check for null. Otherwise it prepends a placeholder with Distance -1.
        /// </summary>
        public List<PracticeDistanceDTO> DistancePickerValues
        {
            get
            {
                var list = _distances?.ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "distances"));
                    return null;
                }
                list.Insert(0, new PracticeDistanceDTO { Distance = -1, Name = TXT.Get("not_chosen") });
                return list;
            }
        }
        
        /// <summary>
        /// The four fixed settlement options (Ids 1 to 4) plus the placeholder are new instances on
        /// every read, so objects from different reads never match by reference; PickSettlement
        /// compares Ids for that reason.
        /// </summary>
        public List<PracticeSettlementTypeDTO> SettlementPickerValues => new List<PracticeSettlementTypeDTO> {  new PracticeSettlementTypeDTO { Id = 1, Name = "Hjemmeholdet betaler" }, new PracticeSettlementTypeDTO { Id = 2, Name = "Udeholdet betaler" },  new PracticeSettlementTypeDTO { Id = 3, Name = "Hjemmehold/udehold deler" }, new PracticeSettlementTypeDTO { Id = 4, Name = "Arrangør betaler" } }.Also(x => x.Insert(0, new PracticeSettlementTypeDTO { Id = -1, Name = TXT.Get("not_chosen") }));

        /// <summary>
        /// The intro text shown when there are no results; the Apply button replaces it with a "no
        /// rows for these criteria" message.
        /// </summary>
        private string _noDataDescriptionText = "Du kan her søge efter ønsker som andre har oprettet, og byde ind på disse.";

        private readonly (string, Gender?, int)[] _availableRowGenders = new[]
        {
            ("Herrer/drenge", (Gender?)Gender.Male, 0),
            ("Kvinder/piger", (Gender?)Gender.Female, 1),
        };

        /// <summary>
        /// ReactiveCommand.Execute returns a cold observable, so each load only runs once Subscribe
        /// is called. The four loads run concurrently, and their completion order is not fixed.
        /// </summary>
        public MatchPracticeSearchMatchesViewModel()
        {
            Search = ReactiveCommand.CreateFromTask(_ => SearchImpl());
            
            GetClubs = ReactiveCommand.CreateFromTask(_ => GetClubsImpl());
            GetDivisions = ReactiveCommand.CreateFromTask(_ => GetDivisionsImpl());
            GetDistances = ReactiveCommand.CreateFromTask(_ => GetDistancesImpl());
            GetZipCodes = ReactiveCommand.CreateFromTask(_ => GetZipCodesImpl());


            GetClubs.Execute().Subscribe();
            GetDivisions.Execute().Subscribe();
            GetDistances.Execute().Subscribe();
            GetZipCodes.Execute().Subscribe();

            // Assigns the field directly, so no dropdown update happens; InitForms reads this
            // value later for the initial date label.
            _dateFrom = DateTime.Now.Time(0, 0);
            // Defaults are written to the fields rather than through the setters, so nothing
            // touches _formConfiguration before InitForms. The settlement default is the
            // placeholder with Id -1.
            _selectedGender = _availableRowGenders[0];
            _selectedSettlementType = SettlementPickerValues.First();
        }

        /// <summary>
        /// Loads the clubs for the current person and chooses a club selection. One club selects
        /// that club. Otherwise a previous selection is looked up again by ID, and with no previous
        /// selection the first entry is used.
        /// </summary>
        private async Task<List<ClubDTO>> GetClubsImpl()
        {
            try
            {
                _isBusyGettingClubs = true;
                // The middle element of the returned tuple is discarded; only the club list and
                // the response status are used.
                var (clubs, _, responseDTO) = await ServiceAPI.MatchPractice.GetPracticeMatchClubTeamTournamentList(Lib.AppResources.GetCurrentPersonID());

                if (responseDTO != null && responseDTO.IsSuccess)
                {
                    _clubs = clubs;
                    // With exactly one club, ClubPickerValues adds no placeholder, so First() is
                    // that club.
                    if (_clubs.NotNullAndAny() && _clubs.Count == 1)
                    {
                        SelectedClub = ClubPickerValues.First();
                    }
                    else
                    {
                        // SingleOrDefault gives null when the previously selected ID is no longer
                        // in the list.
                        if (_selectedClub != null)
                            SelectedClub = ClubPickerValues.SingleOrDefault(x => x.ID == _selectedClub.ID);
                        else
                            SelectedClub = ClubPickerValues.First();
                    }
                }
                else
                    _clubs = new();

                _isBusyGettingClubs = false;

                // On a failed response this returns the empty list that was just stored.
                return _clubs;
            }
            catch
            {
                // Any exception yields an empty list and leaves _clubs and the busy flag as they
                // were.
                return new List<ClubDTO>();
            }
        }

        /// <summary>
        /// Loads divisions; on success the selection resets to DivisionPickerValues.First(), which
        /// is always the placeholder (Id -1).
        /// </summary>
        private async Task<List<DivisionDTO>> GetDivisionsImpl()
        {
            try
            {
                _isBusyGettingDivisions = true;

                var (ok, divisions, response) = await ServiceAPI.Division.GetDivisions();

                if (ok && divisions != null)
                {
                    _divisions = divisions;
                    SelectedDivision = DivisionPickerValues.First();

                }
                else
                    _divisions = new();

                _isBusyGettingDivisions = false;

                return _divisions;
            }
            catch
            {
                return new List<DivisionDTO>();
            }
        }

        /// <summary>
        /// Turns each loaded zip number into a picker tuple and resets both range ends to the
        /// placeholder.
        /// </summary>
        private async Task<Unit> GetZipCodesImpl()
        {
            try
            {
                var res = await ServiceAPI.ZipCode.GetZipCodes();

                if (res != null)
                {
                    zipCodeList = res.List;
                    // Each number x becomes (x as text, x, x), so the label, the search value and
                    // the picker value are all the same number.
                    zipCodeList.ForEach(x => { this.zipCodes.Add((x.ToString(), x, x)); });

                    SelectedZipFrom = zipCodesPickerValues.First();
                    SelectedZipTo = zipCodesPickerValues.First();
                }
                else
                    _distances = new();

                // The command's output is Unit; the loaded data is reached through
                // zipCodesPickerValues and zipCodeList.
                return new Unit();
            }
            catch (Exception)
            {
                return new Unit();
            }
        }

        /// <summary>
        /// Loads the distance options. When the list is non-empty, the selection becomes the
        /// placeholder (Distance -1) at the head of DistancePickerValues.
        /// </summary>
        private async Task<List<PracticeDistanceDTO>> GetDistancesImpl()
        {
            try
            {
                _isBusyGettingDistances = true;

                var (ok, distances, response) = await ServiceAPI.MatchPractice.GetTeamPracticeDistance();

                if (ok && distances != null)
                {
                    _distances = distances;
                    SelectedDistance = DistancePickerValues.First();

                }
                else
                    _distances = new();

                _isBusyGettingDistances = false;

                return _distances;
            }
            catch (Exception)
            {
                return new List<PracticeDistanceDTO>();
            }
        }

        /// <summary>
        /// Returns null when no club is selected, when the search is empty or fails, or on any
        /// exception. Only a non-empty result is shown, through ShowSearchResult.
        /// </summary>
        private async Task<List<MatchRequestDTO>?> SearchImpl()
        {
            try
            {
                
                if(_selectedClub == null)
                {
                    Command.ShowAlertDialog($"Vælg en klub fra listen og tryk 'Søg'", "Klub mangler", TXT.Get("ok"));
                    return null;
                }

                // IsBusy is set before the fixed 500 ms delay, so a busy indicator bound to it
                // covers both the delay and the request.
                IsBusy = true;

                await Task.Delay(500);

                // Placeholder choices send their sentinel values: zip placeholders send 0, and an
                // unset end date sends default(DateTime).
                var (ok, requests, response) = await ServiceAPI.MatchPractice.GetTeamPracticeMatchRequestSearch(
                    _selectedClub, 
                    Lib.AppResources.GetCurrentUserID(), 
                    _selectedDivision, 
                    _selectedGender.Item3,
                    _selectedSettlementType,
                    _selectedDistance,
                    _selectedZipFrom.Item2,
                    _selectedZipTo.Item2,
                    SelctedDateFrom,
                    (DateTime)SelctedDateTo!);

                IsBusy = false;

                if (ok && requests.NotNullAndAny())
                {
                    _requests = requests;
                    // GroupDateTime is copied from Date on each request before wrapping.
                    _requests?.ForEach(x => x.GroupDateTime = x.Date);
                    // Each request becomes a ListItemModel whose Payload is the MatchRequestDTO,
                    // which the loop below casts back.
                    var items = ListItemModelFactory.Wrap(_requests, TileIdentifier.ListItem);
                    items.ForEach(x => x.CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo);
 

                    // Each tile takes its title from the request, shows a chevron, and gets its
                    // own ListItemTileConfiguration with the click effect turned off.
                    items.ForEach(x =>
                    {
                        var request = (MatchRequestDTO)x.Payload;
                        var extras = new ListItemTileConfiguration(TileIdentifier.ListItem) { ShowVisualClickEffect = false };
                        x.Title = request.Title;
                        x.ShowChevron = true;
                        x.CellIdentifier = TileIdentifier.ListItem.ToString();
                        x.TileConfiguration = extras;
                    });

                    ShowSearchResult(items);
                }
                else
                {
                    // No list update happens here, so the previous results stay on screen.
                    Command.ShowToast(TXT.Get("empty_search_result"));
                    return null;
                }

                return _requests;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Keeps the first entry already in FlatListItems, so that list must hold at least one item
        /// before this runs. Then it adds a red-backed header bound to this view model's RuntimeID,
        /// followed by the results or a no-data item with the current description.
        /// </summary>
        private void ShowSearchResult(List<ListItemModel> resultItems)
        {
            var items = new List<ListItemModel>();
            items.Add(FlatListItems[0]);

            const TileIdentifier tileId = TileIdentifier.ContentViewHeader;
            items.Add(new() { CellIdentifier = tileId.ToString(), Extras = new ListItemTileConfiguration(tileId) { TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo, CellBackgroundColor = StyleManager.AppColor.White.ColorInfo, UnderlyingViewModelProviderId = RuntimeID } });

            if (resultItems.NotNullAndAny())
                items.AddRange(resultItems);
            else
                items.Add(ListItemModelFactory.NoDataDescription.RedItem(_noDataDescriptionText));

            FlatListItems = items;
        }

        /// <summary>
        /// Joins the two labels with "til", for example "1234 til 5678", or the placeholder text on
        /// both sides before any range is picked.
        /// </summary>
        private void UpdateZipConfig()
        {
            var dropdownConfig = _formConfiguration.GetDropdownButtonConfiguration("zip");
            if (dropdownConfig != null)
            {
                dropdownConfig.Info.Text = _selectedZipFrom.Item1 + " til " + _selectedZipTo.Item1;
                dropdownConfig.Info.OnUpdated?.Invoke(dropdownConfig.Info);
            }
        }

        /// <summary>
        /// Builds the date label the same way from the two stored dates, so an unset end date reads
        /// as "not specified".
        /// </summary>
        private void UpdateDateConfig()
        {
            var dropdownConfig = _formConfiguration.GetDropdownButtonConfiguration("date");
            if (dropdownConfig != null)
            {
                dropdownConfig.Info.Text = FormatDateDisplay(_dateFrom) + " til " + FormatDateDisplay(_dateTo);
                dropdownConfig.Info.OnUpdated?.Invoke(dropdownConfig.Info);
            }
        }

        /// <summary>
        /// Default (zero-tick) dates show the "not specified" text; any other date is formatted as
        /// day-month-year with dashes.
        /// </summary>
        private string FormatDateDisplay(DateTime dt) => dt.Ticks <= 0 ? TXT.Get("not_specified") : dt.ToString("dd-MM-yyyy");

        /// <summary>
        /// Creates the form configuration that every Selected setter and update method looks up by
        /// key. The ids "age", "gender", "settlement", "club", "distance", "zip" and "date" given
        /// here are the keys those lookups use.
        /// </summary>
        public void InitForms()
        {
            _formConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem);
            // Sets UnderlyingViewModelProviderId to this view model's RuntimeID.
            _formConfiguration.UnderlyingViewModelProviderId = RuntimeID;

            _formConfiguration.Controls = new IControlConfiguration[]
            {
                CreateDropdownButtonConfiguration(
                    "age",
                    "Aldersgruppe",
                    _selectedDivision?.Name,
                    () => PickDivision()),

                CreateDropdownButtonConfiguration(
                    "gender",
                    "Køn",
                    _selectedGender.Item1,
                    () => PickGender()),

                CreateDropdownButtonConfiguration(
                    "settlement",
                    "Dommerafregning",
                    _selectedSettlementType.Name,
                    () => PickSettlement()),

                CreateDropdownButtonConfiguration(
                    "club",
                    "Min klub",
                    _selectedClub?.Name,
                        () => this.PickClub()),
                
                CreateDropdownButtonConfiguration(
                    "distance",
                    "Maks afstand fra min klub",
                    _selectedDistance?.Name,
                    () => this.PickDistance()),

                CreateDropdownButtonConfiguration(
                    "zip",
                    "Postnr",
                    _selectedDistance?.Name,
                    () => this.PickZipCodes()),

                CreateDropdownButtonConfiguration(
                    "date",
                    "Dato",
                    $"{FormatDateDisplay(_dateFrom)} til {FormatDateDisplay(_dateTo)}",
                    () => PickDate()),

                CreateButtonGroup(
                    () => ResetRowForm(),
                    () =>
                    {
                        // Changes the empty-state text before the search runs, so a later empty
                        // rendering shows the criteria message instead of the intro.
                        _noDataDescriptionText = "Ingen rækker at vise med de valgte søgekriterier";

                        // Subscribe is what actually starts the cold Search command.
                        Search.Execute().Subscribe();
                    },
                    "Nulstil", "Anvend")!
            };

            // Build list
            var extras = new ListItemModel { CellIdentifier = TileIdentifier.SearchFormListItem.ToString(), TileConfiguration = _formConfiguration };

            // The search form is the single item of a single section.
            SectionedListItems = new List<List<ListItemModel>> {
                    new List<ListItemModel> {
                        extras
                    }
            };
        }

        /// <summary>
        /// Resets the division to its placeholder, the distance to its placeholder when distances
        /// are loaded, the start date to now, and the end date to unset. Club, settlement and zip
        /// are left as they are.
        /// </summary>
        private void ResetRowForm()
        {
            // Assigning the same value raises no notification through RaiseAndSetIfChanged, but
            // the setter body still runs and rewrites the gender dropdown label.
            SelectedGender = SelectedGender;
            // DistancePickerValues returns null, and shows a toast, when no distances are loaded,
            // so the distance is then left unchanged.
            var distances = this.DistancePickerValues;
            if (distances != null)
                SelectedDistance = distances[0];
            SelectedDivision = this.DivisionPickerValues[0];
            SelctedDateFrom = DateTime.Now;
            SelctedDateTo = null;
        }

        /// <summary>
        /// Opens a picker sheet of the distance options and writes the chosen one to
        /// SelectedDistance.
        /// </summary>
        private void PickDistance()
        {
            var items = new List<PickerSheetListItemModel>();

            var dataSource = DistancePickerValues;
            if (dataSource == null)
                return;

            dataSource.ForEach(x => items.Add(new PickerSheetListItemModel { Title = x.Name, Payload = x,
                ItemSelected = _ =>
                {
                    // Update binding
                    var item = (PickerSheetListItemModel)_;
                    SelectedDistance = (PracticeDistanceDTO)item.Payload;
                }
            }));

            // The initial index comes from FindIndex with ==, which gives -1 when no entry equals
            // the current selection.
            RequestPickerSheet($"{TXT.Get("pick", "Dommerafregning")}", items.ToArray(), dataSource.FindIndex(x => x == this.SelectedDistance));
        }

        /// <summary>
        /// Opens a numeric range picker over the loaded zip numbers; each change replaces both
        /// range ends.
        /// </summary>
        private void PickZipCodes()
        {
            var items = new List<ListItemModel>();

            zipCodesPickerValues.ForEach(x => items.Add(new ListItemModel
            {
                Title = x.Item1,
                Payload = x,
                ItemSelected = _ =>
                {
                    // Update binding
                    var item = (ListItemModel)_;
                    SelectedDistance = (PracticeDistanceDTO)item.Payload;
                }
            }));

            // Without loaded zip numbers, no picker is requested.
            if (zipCodeList == null)
                return;

            // Request the native UI to show picker
            RequestNumericRangePickerSheet("Start zip", "End zip", zipCodeList.ToArray(), zipCodeList.ToArray(), SelectedZipFrom.Item3, SelectedZipTo.Item3, "close");

            // Subscribe to the OnValueChanged - will only get updated once on change event
            OnNumericRangePickerSheetValueChanged = x =>
            {
                // Both ends are rebuilt from the picked numbers; for example, a pick of (1234,
                // 5678) gives ("1234",1234,1234) and ("5678",5678,5678).
                this.SelectedZipFrom = new($"{x.Item1}", x.Item1, x.Item1);
                this.SelectedZipTo = new($"{x.Item2}", x.Item2, x.Item2);
            };
        }

        /// <summary>
        /// Lists ClubPickerValues and writes the chosen club to SelectedClub.
        /// </summary>
        private void PickClub()
        {
            var items = new List<PickerSheetListItemModel>();

            var dataSource = ClubPickerValues;

            dataSource.ForEach(x => items.Add(new PickerSheetListItemModel { Title = x.Name, Payload = x,
                ItemSelected = _ =>
                {
                // Update binding
                var item = (PickerSheetListItemModel)_;
                    SelectedClub = (ClubDTO)item.Payload;
                } }));

            RequestPickerSheet($"{TXT.Get("pick", "Dommerafregning")}", items.ToArray(), dataSource.FindIndex(x => x == this.SelectedClub));
        }

        /// <summary>
        /// Lists the settlement options and writes the chosen one to SelectedSettlementType.
        /// </summary>
        private void PickSettlement()
        {
            var items = new List<PickerSheetListItemModel>();

            var dataSource = SettlementPickerValues;

            dataSource.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = _ =>
                {
                    // Update binding
                    var item = (PickerSheetListItemModel)_;
                    SelectedSettlementType = (PracticeSettlementTypeDTO)item.Payload;
                }
            }));

            // Matches by Id because SettlementPickerValues creates new objects on every read.
            RequestPickerSheet($"{TXT.Get("pick", "Dommerafregning")}", items.ToArray(), dataSource.FindIndex(x => x.Id == this.SelectedSettlementType.Id));
        }

        /// <summary>
        /// Lists the two gender rows and writes the chosen tuple back.
        /// </summary>
        private void PickGender()
        {
            var items = new List<PickerSheetListItemModel>();

            var dataSource = this._availableRowGenders;

            dataSource.ForEach(x => items.Add(new PickerSheetListItemModel { Title = x.Item1, Payload = x,
                ItemSelected = _ =>
                {
                    // Update binding
                    var item = (PickerSheetListItemModel)_;
                    SelectedGender = ((string, Gender?, int))item.Payload;
                } }));

            // Matches the current selection by its numeric code, Item3.
            RequestPickerSheet($"{TXT.PickGender}", items.ToArray(), Array.FindIndex(dataSource, x => x.Item3 == SelectedGender.Item3));
        }

        /// <summary>
        /// Lists DivisionPickerValues with the placeholder first and writes the choice to
        /// SelectedDivision.
        /// </summary>
        private void PickDivision()
        {
            var items = new List<PickerSheetListItemModel>();

            var dataSource = this.DivisionPickerValues;

            dataSource.ForEach(x => items.Add(new PickerSheetListItemModel { Title = x.Name, Payload = x,
                ItemSelected = _ =>
                {
                    // Update binding
                    var item = (PickerSheetListItemModel)_;
                    SelectedDivision = (DivisionDTO)item.Payload;
                } }));

            RequestPickerSheet($"{TXT.Get("pick", "Aldersgruppe")}", items.ToArray(), dataSource.FindIndex(x => x == this.SelectedDivision));
        }

        /// <summary>
        /// Opens a date range picker that starts at the stored range; an unset end date starts the
        /// picker at the current time.
        /// </summary>
        private void PickDate()
        {
            // Request the native UI to show picker
            RequestDateRangePickerSheet(_dateFrom, _dateTo.Ticks > 0 ? _dateTo : DateTime.Now);

            // Subscribe to the OnValueChanged - will only get updated once on change event
            OnDateRangePickerSheetValueChanged = years =>
            {
                // Both dates are written through their setters, so the "date" label is rebuilt
                // after each assignment.
                this.SelctedDateFrom = years.Item1;
                this.SelctedDateTo = years.Item2;
            };
        }
    }
}
