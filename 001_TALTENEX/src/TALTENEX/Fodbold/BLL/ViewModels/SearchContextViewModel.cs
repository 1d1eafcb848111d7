/*
 * Drives one search screen of the app, configured by a SearchViewModel.SearchContext, for clubs,
 * rows, live matches, nearby matches or stadiums. InitForms builds a single form tile whose
 * controls depend on the context. Picker sheets and text inputs write into the Selected*
 * properties, and those setters push the new label back into the matching dropdown button of the
 * form. A submit button runs one of the reactive commands, which call the remote ServiceAPI, wrap
 * the results as list items and hand them to ShowSearchResult or ShowMultiSearchResult. Those two
 * methods rebuild the list with the form kept as the first item. Taps on results are reported to
 * observers by briefly setting a DidSelect* property and then clearing it.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Maps;
using AlreTor.BLL.RxUI;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using Splat;
using Stadium = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Stadium;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Each instance serves exactly one Context, fixed at construction. The form, the sponsor
    /// banner, the analytics screen name and the command chosen by SearchCommand all follow from
    /// that value. The instance registers itself with ViewModelProvider under its RuntimeID, and
    /// the tiles it builds carry that same id as UnderlyingViewModelProviderId.
    /// </summary>
    public class SearchContextViewModel : ViewModelBase
    {
        #region Private fields
        /// <summary>
        /// Holds the info box created in InitRowForm, so that UpdateForm can later change its
        /// InitiallyHidden flag. It stays null in every other context, and UpdateForm checks for
        /// that.
        /// </summary>
        InfoBoxTileConfiguration _personDataHiddenConfiguration = null;

        /// <summary>
        /// Loaded in InitForms before any Init*Form method runs. It supplies the last successful
        /// club and venue search texts and the saved row-search filters, and it is written back and
        /// saved after searches that return results. GetDivisionsImpl and InitRowForm check it for
        /// null, because GetDivisions can finish before InitForms has loaded it.
        /// </summary>
        CoreSettings _coreSettings = null;

        /// <summary>
        /// Filled by GetGenders from GetCachedRowGenders(true). InitRowForm, InitLiveForm,
        /// InitMatchForm and the reset methods read element 0 as the default gender, so InitForms
        /// awaits this list before it builds any form.
        /// </summary>
        private DAL.AppService.DTO.FDK.PersonGender[] _availableGenders { get; set; } = null;

        /// <summary>
        /// Sponsor banner tile built once by LoadSponsor. When it is non-null, ShowSearchResult and
        /// ShowMultiSearchResult insert it between the search-again header and the results. A
        /// search that finishes before the banner has loaded shows no sponsor.
        /// </summary>
        ListItemModel _sponsorListModel = null;

        /// <summary>
        /// The single form tile. Every Selected* setter, MatchNumberSearchText and the reset
        /// methods look up controls in it by string key ("division", "season", "union" and so on).
        /// Those setters dereference it, so it must be created by InitForms before any of them
        /// runs.
        /// </summary>
        private FormListItemTileConfiguration _formConfiguration = null;

        /// <summary>
        /// Set to RuntimeID and then straight back to null at the end of each result display.
        /// Observers see one change that tells them which view model refreshed its list.
        /// </summary>
        private string _searchResultUpdated;

        /// <summary>
        /// Like _didSelectMatch, this is set to the tapped match and then reset to null in
        /// OnAssociatedListItemSelected. The reset means selecting the same match twice still
        /// raises a change each time.
        /// </summary>
        private UnifiedMatch _didSelectLiveMatch;

        private UnifiedMatch _didSelectMatch;

        private bool? _didSelectDivision;
        private DivisionDTO _selectedDivision;

        private RowPoolModel _selectedRowPool;
        private bool? _didSelectRowPool;

        private List<Row> _rows;

        private bool? _didSelectClub;
        private int _selectedClubID;
        private List<ClubDTO> _clubs;

        private string _clubSearchText;

        private bool _isBusySearchingClub;

        private bool? _didSelectStadium;
        private int _selectedStadiumID;
        private List<Stadium> _stadiums;

        private string _stadiumSearchText;

        private bool _userTeamsOnly = false;
        private string _matchNumberSearchText;

        private List<UnifiedMatch> _nearestMatches;

        private List<UnifiedMatch> _liveMatches;

        private PersonGender _selectedGender;

        /// <summary>
        /// Province and union entries have the shape (Title, Name, Id) and come from
        /// GlobalApp.ProvinceList and GlobalApp.UnionList. An Id of "-1" counts as no choice:
        /// GetRowsImpl maps it to 0, and GetLiveMatchesImpl maps it to a null union filter.
        /// </summary>
        private (string Title, string Name, string Id) _selectedProvince;
        private (string Title, string Name, string Id) _selectedUnion;

        /// <summary>
        /// Text shown in the no-data item of a flat result list. Each submit handler overwrites it
        /// just before it runs its search, so the message matches the kind of search that came back
        /// empty.
        /// </summary>
        private string _noDataDescriptionText = "Ingen data at vise";

        private SeasonModel[] _availableSeasons;
        private SeasonModel _selectedSeason;

        private List<DivisionDTO> _availableDivisions;
        /// <summary>
        /// The Value is a day count, parsed with ToInt and passed as the days argument of
        /// GetMatchProgramLocation. "1" limits the search to today and "7" to the coming week.
        /// </summary>
        private readonly List<(string Title, string Value)> _availableMatchStarts = new()
        {
            (TXT.Get("today"), "1"),
            (TXT.Get("within_the_next_week"), "7")
        };

        private (string Title, string Value) _selectedMatchStart;

        /// <summary>
        /// The Value is a radius in km, passed as distance. "0" belongs to the open-ended last
        /// entry. In debug builds GetNearestMatchesImpl replaces 0 with 150, while release builds
        /// send 0 as it is.
        /// </summary>
        private readonly List<(string Title, string Value)> _availableMatchDistances = new()
        {
            ("0-5 km. væk", "5"),
            ("0-10 km. væk", "10"),
            ("0-20 km. væk", "20"),
            ("0-30 km. væk", "30"),
            ("0-50 km. væk", "50"),
            ("50+ km. væk", "0")
        };
        private (string Title, string Value) _selectedMatchDistance;

        /// <summary>
        /// The Value is parsed into the local divisionId in GetNearestMatchesImpl and sent as
        /// tournamentTypeCategory. "0" means no filter and becomes null.
        /// </summary>
        private readonly List<(string Title, string Value)> _availableMatchTypes = new()
        {
            ("Alle", "0"),
            ("Indekampe", "1"),
            ("Udekampe", "2"),
            ("Futsal", "3")
        };

        private (string Title, string Value) _selectedMatchType;

        /// <summary>
        /// The Value is parsed into the local matchType in GetNearestMatchesImpl and sent as
        /// divisionGroup. "0" means no filter and becomes null. For example, the entry with Value
        /// "3" sends divisionGroup 3.
        /// </summary>
        private readonly List<(string Title, string Value)> _availableAgeGroups = new()
        {
            ("Alle aldre", "0"),
            ("Børn", "3"),
            ("Ungdom", "1"),
            ("Senior +", "2"),
        };

        private (string Title, string Value) _selectedAgeGroup;
        #endregion

        #region Public readonly properties

        /// <summary>
        /// Screen name used for analytics, also passed to GetListPageAds in InitForms to fetch the
        /// ads for this screen. The Match context maps to the "MatchesNearby" name, not to a match
        /// search.
        /// </summary>
        public override string AnalyticsTrackingScreenName
        {
            get
            {
                return Context switch
                {
                    SearchViewModel.SearchContext.Club => "SearchContext_Club",
                    SearchViewModel.SearchContext.Row => "SearchContext_Row",
                    SearchViewModel.SearchContext.LiveMatch => "SearchContext_LiveMatch",
                    SearchViewModel.SearchContext.Match => "SearchContext_MatchesNearby",
                    SearchViewModel.SearchContext.Stadium => "SearchContext_Stadium",
                    _ => "SearchContext",
                };
            }
        }

        /// <summary>
        /// Only the Row context exposes a command here, and it is GetRows. Every other context
        /// returns null, so callers must handle a missing command.
        /// </summary>
        public IReactiveCommand SearchCommand
        {
            get
            {
                return Context switch
                {
                    SearchViewModel.SearchContext.Row => GetRows,
                    _ => null,
                };
            }
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Pulsed by the two result display methods (RuntimeID, then null). RaiseAndSetIfChanged
        /// raises only when the value differs, so resetting to null lets the next pulse raise
        /// again.
        /// </summary>
        public string SearchResultUpdated
        {
            get => _searchResultUpdated;
            set => this.RaiseAndSetIfChanged(ref _searchResultUpdated, value);
        }

        /// <summary>
        /// Besides storing the value, pushes value.Name into the "division" dropdown button and
        /// invokes its OnUpdated callback so the visible label follows the selection. value is
        /// dereferenced, so the setter expects a non-null division.
        /// </summary>
        public DivisionDTO SelectedDivision
        {
            get => _selectedDivision;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedDivision, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("division");

                if (button != null)
                {
                    button.Info.Text = value.Name;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        /// <summary>
        /// A nullable selection flag in the same style as DidSelectRowPool and DidSelectClub.
        /// </summary>
        public bool? DidSelectDivision
        {
            get => _didSelectDivision;
            set => this.RaiseAndSetIfChanged(ref _didSelectDivision, value);
        }

        /// <summary>
        /// Built by HandlePoolSelected from the chosen row and pool, just before DidSelectRowPool
        /// is pulsed. Observers should read it when that pulse arrives.
        /// </summary>
        public RowPoolModel SelectedRowPool
        {
            get => _selectedRowPool;
            set => this.RaiseAndSetIfChanged(ref _selectedRowPool, value);
        }

        public bool? DidSelectRowPool
        {
            get => _didSelectRowPool;
            set => this.RaiseAndSetIfChanged(ref _didSelectRowPool, value);
        }

        /// <summary>
        /// Receives the tapped match only in the LiveMatch context; DidSelectMatch gets it in every
        /// other context. Both are cleared to null right after being set.
        /// </summary>
        public UnifiedMatch DidSelectLiveMatch
        {
            get => _didSelectLiveMatch;
            set => this.RaiseAndSetIfChanged(ref _didSelectLiveMatch, value);
        }

        public UnifiedMatch DidSelectMatch
        {
            get => _didSelectMatch;
            set => this.RaiseAndSetIfChanged(ref _didSelectMatch, value);
        }

        /// <summary>
        /// Last row list fetched by GetRowsImpl; it holds an empty list when parsing fails.
        /// </summary>
        public List<Row> Rows
        {
            get => _rows;
            set => this.RaiseAndSetIfChanged(ref _rows, value);
        }

        /// <summary>
        /// Updates the "season" dropdown label the same way as SelectedDivision. PickSeason writes
        /// _selectedSeason directly and updates the button itself, so it skips this setter's change
        /// notification.
        /// </summary>
        public SeasonModel SelectedSeason
        {
            get => _selectedSeason;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedSeason, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("season");

                if (button != null)
                {
                    button.Info.Text = value.Name;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        /// <summary>
        /// Union and province exclude each other. Choosing a union whose Id is not "-1" resets
        /// SelectedProvince to ProvinceList[0]. SelectedProvince does the reverse with
        /// UnionList[0].
        /// </summary>
        public (string Title, string Name, string Id) SelectedUnion
        {
            get => _selectedUnion;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedUnion, value);

                // A default tuple, such as FirstOrDefault on an empty match, has a null Id. Such a
                // value is stored but touches neither the button nor the province.
                if (_selectedUnion.Id == null)
                {
                    return;
                }

                var button = _formConfiguration.GetDropdownButtonConfiguration("union");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }

                // Only a real union (Id other than "-1") clears the province. Choosing the "-1"
                // entry leaves the current province in place.
                if (_selectedUnion.Id != "-1")
                {
                    SelectedProvince = GlobalApp.ProvinceList[0];
                }
            }
        }

        /// <summary>
        /// Mirror of SelectedUnion: it updates the "province" button and then, for any Id other
        /// than "-1", resets the union to UnionList[0].
        /// </summary>
        public (string Title, string Name, string Id) SelectedProvince
        {
            get => _selectedProvince;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedProvince, value);

                if (_selectedProvince.Id == null)
                {
                    return;
                }

                var button = _formConfiguration.GetDropdownButtonConfiguration("province");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }

                if (_selectedProvince.Id != "-1")
                {
                    SelectedUnion = GlobalApp.UnionList[0];
                }
            }
        }

        /// <summary>
        /// This setter and the next three (distance, match type, age group) all follow one pattern:
        /// store the tuple, then copy its Title into the dropdown button with the given key and
        /// fire OnUpdated. A missing button is skipped without error.
        /// </summary>
        public (string Title, string Value) SelectedMatchStart
        {
            get => _selectedMatchStart;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedMatchStart, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("matchStart");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        public (string Title, string Value) SelectedMatchDistance
        {
            get => _selectedMatchDistance;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedMatchDistance, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("distance");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        public (string Title, string Value) SelectedMatchType
        {
            get => _selectedMatchType;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedMatchType, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("matchType");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        public (string Title, string Value) SelectedAgeGroup
        {
            get => _selectedAgeGroup;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedAgeGroup, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("ageGroup");

                if (button != null)
                {
                    button.Info.Text = value.Title;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        /// <summary>
        /// Bound to the club text input. GetClubSearchImpl reads the backing field _clubSearchText.
        /// The live-match text input writes that field directly, so it raises no change
        /// notification.
        /// </summary>
        public string ClubSearchText
        {
            get => _clubSearchText;
            set => this.RaiseAndSetIfChanged(ref _clubSearchText, value);
        }

        public List<ClubDTO> Clubs
        {
            get => _clubs;
            set => this.RaiseAndSetIfChanged(ref _clubs, value);
        }

        /// <summary>
        /// Set from the tapped ClubDTO.ID just before DidSelectClub is pulsed from true to false.
        /// </summary>
        public int SelectedClubID
        {
            get => _selectedClubID;
            set => this.RaiseAndSetIfChanged(ref _selectedClubID, value);
        }

        public bool? DidSelectClub
        {
            get => _didSelectClub;
            set => this.RaiseAndSetIfChanged(ref _didSelectClub, value);
        }

        public bool IsBusySearchingClub
        {
            get => _isBusySearchingClub;
            set => this.RaiseAndSetIfChanged(ref _isBusySearchingClub, value);
        }

        public string StadiumSearchText
        {
            get => _stadiumSearchText;
            set => this.RaiseAndSetIfChanged(ref _stadiumSearchText, value);
        }

        public List<Stadium> Stadiums
        {
            get => _stadiums;
            set => this.RaiseAndSetIfChanged(ref _stadiums, value);
        }

        /// <summary>
        /// Set from the tapped stadium's Id via ToInt just before DidSelectStadium is pulsed.
        /// </summary>
        public int SelectedStadiumID
        {
            get => _selectedStadiumID;
            set => this.RaiseAndSetIfChanged(ref _selectedStadiumID, value);
        }

        public bool? DidSelectStadium
        {
            get => _didSelectStadium;
            set => this.RaiseAndSetIfChanged(ref _didSelectStadium, value);
        }

        /// <summary>
        /// Also updates the "gender" button. HandlePickGender, the path the gender picker uses,
        /// writes the field directly and updates the button itself, so a picked gender raises no
        /// change on this property.
        /// </summary>
        public PersonGender SelectedGender
        {
            get => _selectedGender;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedGender, value);

                var button = _formConfiguration.GetDropdownButtonConfiguration("gender");

                if (button != null)
                {
                    button.Info.Text = value.Name;
                    button.Info.OnUpdated?.Invoke(button.Info);
                }
            }
        }

        /// <summary>
        /// Filled by GetNearestMatchesImpl from the location-based match program; it becomes an
        /// empty list when parsing fails.
        /// </summary>
        public List<UnifiedMatch> NearestMatches
        {
            get => _nearestMatches;
            set => this.RaiseAndSetIfChanged(ref _nearestMatches, value);
        }

        /// <summary>
        /// List of matches that are currently live. This is only used for live search. For future matches nearby, use NearestMatches property.
        /// </summary>
        public List<UnifiedMatch> LiveMatches
        {
            get => _liveMatches;
            set => this.RaiseAndSetIfChanged(ref _liveMatches, value);
        }


        /// <summary>
        /// Set by the "userTeamsOnly" checkbox. When true, the match searches send the local user's
        /// CentralDbPersonId as the userId filter.
        /// </summary>
        public bool UserTeamsOnly
        {
            get => _userTeamsOnly;
            set => this.RaiseAndSetIfChanged(ref _userTeamsOnly, value);
        }

        /// <summary>
        /// Besides raising the change, pushes the new text into the "matchNumberSearchText" input
        /// through SetTextAction, so a change made in code, such as ResetMatchForm clearing it,
        /// shows in the control.
        /// </summary>
        public string MatchNumberSearchText
        {
            get => _matchNumberSearchText;
            set
            {
                this.RaiseAndSetIfChanged(ref _matchNumberSearchText, value);

                // The input's own callback also assigns this property, so typing leads back into
                // SetTextAction with the same text. GetControlConfiguration is not null-checked
                // here, so the setter assumes the match form's controls exist.
                _formConfiguration.GetControlConfiguration<TextInputConfiguration>("matchNumberSearchText").SetTextAction?.Invoke(value);
            }
        }

        public SeasonModel[] AvailableSeasons
        {
            get => _availableSeasons;
            set => this.RaiseAndSetIfChanged(ref _availableSeasons, value);
        }

        public List<DivisionDTO> AvailableDivisions
        {
            get => _availableDivisions;
            set => this.RaiseAndSetIfChanged(ref _availableDivisions, value);
        }

        public GenderVariant GenderType
        {
            get;
            set;
        }

        public SearchViewModel.SearchContext Context
        {
            get;
            set;
        }

        public bool IsMultidimensional
        {
            get;
            set;
        } = false;

        /// <summary>
        /// Despite its name, this returns false only when the selected season hides person data and
        /// a province (Id &gt; 0) or a union (Id &gt; 1) is chosen. Every other case returns true,
        /// including a null season. UpdateForm shows the "personDataHidden" info box exactly when
        /// this is false.
        /// </summary>
        public bool IsPersonDataHidden
        {
            get
            {
                //Check if selected season is private and user is not checking breddekampe
                if (SelectedSeason != null && SelectedSeason.IsPersonDataHidden)
                {
                    // Example: a season with IsPersonDataHidden and a province whose Id converts
                    // to 2 returns false here, so the notice becomes visible.
                    if (SelectedProvince.Id.ToInt() > 0)
                    {
                        return false;
                    }

                    // The union check uses > 1 instead of > 0, so a union Id of 1 does not count
                    // as a selection for this notice.
                    if (SelectedUnion.Id.ToInt() > 1)
                    {
                        return false;
                    }
                }

                // Reached for a null season, for a season that does not hide person data, and for
                // a hiding season with no qualifying province or union.
                return true;
            }
        }
        #endregion

        #region Public reactive commands

        /// <summary>
        /// These commands are created in the constructor with CreateFromTask, and each runs the
        /// matching *Impl method. A result of null means the call was skipped, because it was busy
        /// or had no input; an empty list means it failed or found nothing.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, List<ClubDTO>> GetClubSearch { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, List<DivisionDTO>> GetDivisions { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, List<UnifiedMatch>> GetLiveMatches { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, List<UnifiedMatch>> GetNearestMatches { get; private set; }

        public ReactiveCommand<int, UnifiedMatch> GetMatchByNumber { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, List<Stadium>> GetStadiumSearch { get; private set; }

        /// <summary>
        /// Unlike the other commands, this property builds a new ReactiveCommand on every access.
        /// The submit handler and SearchCommand therefore each execute their own instance, with no
        /// shared execution state.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, List<Row>> GetRows
        {
            get
            {
                // The command can run only once both AvailableDivisions and AvailableSeasons are
                // non-null and non-empty, which happens after GetDivisions and InitRowForm's
                // season fetch have both completed.
                return ReactiveCommand.CreateFromTask((System.Reactive.Unit _) => GetRowsImpl(), this.WhenAnyValue(x => x.AvailableDivisions, x => x.AvailableSeasons, (d, s) => d.NotNullAndAny() && s.NotNullAndAny()));
            }
        }
        #endregion

        /// <summary>
        /// Shorthand for the flat-list case: it passes multidimensionalList as false.
        /// </summary>
        public SearchContextViewModel(SearchViewModel.SearchContext searchContext) : this(searchContext, false)
        {

        }

        /// <summary>
        /// Only stores settings and creates commands. The form itself is built later by InitForms,
        /// and data loads on the first view resume.
        /// </summary>
        public SearchContextViewModel(SearchViewModel.SearchContext searchContext, bool multidimensionalList) : base()
        {
            Context = searchContext;
            IsMultidimensional = multidimensionalList;

            // The white bottom background is the empty-form look. ShowMultiSearchResult and
            // ShowSearchResult switch it to red when results arrive.
            BottomContentBackgroundColorOverride = StyleManager.AppColor.White.ColorInfo;

            // Each lambda takes the command's CancellationToken and ignores it, so a running fetch
            // cannot be cancelled through the command.
            GetClubSearch = ReactiveCommand.CreateFromTask((System.Threading.CancellationToken _) => GetClubSearchImpl());
            GetDivisions = ReactiveCommand.CreateFromTask((System.Threading.CancellationToken _) => GetDivisionsImpl());
            GetLiveMatches = ReactiveCommand.CreateFromTask((System.Threading.CancellationToken _) => GetLiveMatchesImpl());
            GetNearestMatches = ReactiveCommand.CreateFromTask((System.Threading.CancellationToken _) => GetNearestMatchesImpl());
            GetMatchByNumber = ReactiveCommand.CreateFromTask((int n) => GetMatchByNumberImpl(n));
            GetStadiumSearch = ReactiveCommand.CreateFromTask((System.Threading.CancellationToken _) => GetStadiumSearchImpl());

            // Registers this instance under RuntimeID. Tiles created below carry the same id as
            // UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        /// <summary>
        /// Caches the gender list in _availableGenders and also returns it. InitForms calls it only
        /// while the cache is null or empty.
        /// </summary>
        private async Task<PersonGender[]> GetGenders()
        {
            _availableGenders = await GetCachedRowGenders(true);
            return _availableGenders;
        }

        /// <summary>
        /// Work happens on the first resume only: divisions load through GetDivisions, and the
        /// sponsor banner loads in the background. Neither is awaited, so both can finish after the
        /// form is built.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (firstResume)
            {
                GetDivisions.Execute().Subscribe();
                LoadSponsor();
            }
        }

        /// <summary>
        /// Tap handling is chosen by the payload type. A club, row, stadium or match each triggers
        /// its own selection output, and any other payload only reaches the base class.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            /*
             * Club search result item selected
             */
            if (listItem.Payload is ClubDTO club)
            {
                SelectedClubID = club.ID;

                // Pulsing true then false makes RaiseAndSetIfChanged fire even when the same club
                // is tapped twice. Observers should react to the true value and read
                // SelectedClubID.
                DidSelectClub = true;
                DidSelectClub = false;

                return;
            }

            /*
             * Row search result item selected
             */
            if (listItem.Payload is Row row)
            {
                HandleRowSelected(row);

                return;
            }

            if (listItem.Payload is Stadium stadium)
            {
                // The stadium Id goes through ToInt before it is stored, and DidSelectStadium is
                // then pulsed the same way as the club flag.
                SelectedStadiumID = stadium.Id.ToInt();

                DidSelectStadium = true;
                DidSelectStadium = false;

                return;
            }

            if (listItem.Payload is UnifiedMatch match)
            {
                // The same UnifiedMatch payload goes to a different output property depending on
                // Context, so live-match and nearby-match screens can navigate differently.
                if (Context == SearchViewModel.SearchContext.LiveMatch)
                {
                    DidSelectLiveMatch = match;
                    DidSelectLiveMatch = null;
                }
                else
                {
                    DidSelectMatch = match;
                    DidSelectMatch = null;
                }

                return;
            }
        }

        /// <summary>
        /// Only the Row form has the person-data notice. Running UpdateForm on first render sets
        /// its visibility from the initial selections.
        /// </summary>
        public override void OnAssociatedListFirstRender()
        {
            if (Context == SearchViewModel.SearchContext.Row)
            {
                UpdateForm();
            }
        }

        #region Event handling

        /// <summary>
        /// Fetches the pools of the tapped row. With no pools it shows a toast; with exactly one
        /// pool it selects that pool at once; with several it opens a picker sheet. async void
        /// means callers get no completion signal, and exceptions are not caught here.
        /// </summary>
        private async void HandleRowSelected(Row row)
        {
            var poolsResult = await DAL.AppService.API.ServiceAPI.Pool.GetPools(row.Id.ToInt());

            if (!poolsResult.List.NotNullAndAny())
            {
                RxInteraction.Command.ShowToast("Der er ingen puljer at vise for den valgte række!");

                return;
            }

            // Example: two pools opens PickPool, whose callback later reaches HandlePoolSelected
            // with the chosen pool; one pool goes straight to HandlePoolSelected with List[0].
            if (poolsResult.List.Count() > 1)
            {
                PickPool(poolsResult.List, row);
            }
            else
            {
                HandlePoolSelected(row, poolsResult.List[0]);
            }
        }

        /// <summary>
        /// Sets SelectedRowPool first, so observers of the DidSelectRowPool pulse (true, then null)
        /// can read the pair they need.
        /// </summary>
        private void HandlePoolSelected(Row row, DAL.AppService.DTO.Pool pool)
        {
            SelectedRowPool = new RowPoolModel(row, pool);

            DidSelectRowPool = true;
            DidSelectRowPool = null;
        }
        #endregion

        /// <summary>
        /// Builds the whole screen. The order of steps matters: genders are loaded first because
        /// the form builders index _availableGenders[0]; settings are loaded next because the club,
        /// stadium and row forms read them; the form tile exists before any Init*Form assigns its
        /// Controls. The method is async void, so callers cannot await it.
        /// </summary>
        public async void InitForms()
        {
            // Skips the fetch when genders are already cached, for example when the form is built
            // a second time.
            if (_availableGenders.NullOrEmpty())
            {
                await GetGenders();
            }

            _coreSettings = CoreSettings.Get();

            // The header text is empty on purpose, so the form shows no title. The form must be
            // created before any Selected* setter runs, because those setters dereference it.
            _formConfiguration = new FormListItemTileConfiguration(TileIdentifier.FormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                ShowVisualClickEffect = false,
                HeaderText = ""
            };

            // A Context with no case here leaves the form without controls, but the form item is
            // still added to the list below.
            switch (Context)
            {
                case SearchViewModel.SearchContext.Club:
                    InitClubForm();
                    break;
                case SearchViewModel.SearchContext.Row:
                    InitRowForm();
                    break;
                case SearchViewModel.SearchContext.LiveMatch:
                    InitLiveForm();
                    break;
                case SearchViewModel.SearchContext.Match:
                    InitMatchForm();
                    break;
                case SearchViewModel.SearchContext.Stadium:
                    InitStadiumForm();
                    break;
            }

            var item = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.FormListItem.ToString(),
                TileConfiguration = _formConfiguration
            };

            // Ads are fetched under the screen name; when any are returned, the ad tile follows
            // the form. FirstIfSingleElementOrDefault decides which payload the ad tile receives.
            var pageAds = await ServiceAPI.Page.GetListPageAds(AnalyticsTrackingScreenName);
            if (pageAds.NotNullAndAny())
            {
                var googleAdsListItem = new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.GoogleAds.ToString(),
                    TileConfiguration = new GoogleAdsListItemTileConfiguration(TileIdentifier.GoogleAds)
                    {
                        NoVerticalPadding = true,
                        ShowVisualClickEffect = false,
                    },
                    Payload = pageAds.FirstIfSingleElementOrDefault()
                };

                // iOS and multidimensional screens use a one-section SectionedListItems; all
                // others use FlatListItems. ShowSearchResult later reads element 0 of whichever
                // list was built, so the form must stay first.
                if (IsMultidimensional || Global.AppPlatform.IsIOS())
                {
                    SectionedListItems = new List<List<ListItemModel>>(1)
                    {
                        new List<ListItemModel>(2)
                        {
                            item, googleAdsListItem
                        }
                    };
                }
                else
                {
                    FlatListItems = new List<ListItemModel>(2)
                {
                    item, googleAdsListItem
                };
                }
            }
            else
            {
                if (IsMultidimensional || Global.AppPlatform.IsIOS())
                {
                    SectionedListItems = new List<List<ListItemModel>>(1)
                {
                    new List<ListItemModel>(1)
                    {
                        item
                    }
                };
                }
                else
                {
                    FlatListItems = new List<ListItemModel>(1)
                {
                    item
                };
                }
            }
        }

        /// <summary>
        /// Starts the club text box with the last search text that returned clubs. A debug build
        /// without a saved value uses a built-in sample text instead.
        /// </summary>
        private void InitClubForm()
        {
            var lastSucceededClubSearchText = Global.IsDevDebug ? "Lundtofte" : "";
            // A saved value made only of whitespace counts as absent, and the default stays in
            // place.
            if (_coreSettings != null && _coreSettings.LastSucceededClubSearch.HasVisibleCharacters())
            {
                lastSucceededClubSearchText = _coreSettings.LastSucceededClubSearch;
            }

            ClubSearchText = lastSucceededClubSearchText;

            // The form has two controls: an inline text input, and a reset/search button pair from
            // CreateButtonGroup.
            _formConfiguration.Controls = new IControlConfiguration[]
            {
                new TextInputConfiguration("clubSearchText", "Klubnavn", (string text) =>
                {
                    ClubSearchText = text;

                    // The input's InitialText is kept equal to the latest text, so a redrawn cell
                    // shows what was typed and not the original value.
                    _formConfiguration
                        .GetControlConfiguration<TextInputConfiguration>("clubSearchText")
                        .InitialText = text;
                })
                {
                    EditMode = TextInputConfiguration.EditModes.Inline,
                    StickyFocus = false,
                    InitialText = lastSucceededClubSearchText
                },

                CreateButtonGroup(
                    ResetClubForm,
                    ()=>
                    {
                        // Sets the empty-result message before the search runs, since
                        // ShowSearchResult reads it when results come back.
                        _noDataDescriptionText = "Ingen klubber blev fundet som matcher søgeteksten";

                        GetClubSearch.Execute().Subscribe();
                    },
                    resetButtonText: "Nulstil",
                    submitButtonText: "Søg")
            };
        }

        /// <summary>
        /// Clears both the property and the visible input. The null-conditional calls make this a
        /// no-op if the control or its action is missing.
        /// </summary>
        private void ResetClubForm()
        {
            ClubSearchText = "";

            _formConfiguration
                .GetControlConfiguration<TextInputConfiguration>("clubSearchText")?
                .SetTextAction?
                .Invoke(ClubSearchText);
        }

        /// <summary>
        /// The async void method sets defaults and assigns the controls synchronously before its
        /// first await, so InitForms adds a populated form at once. Seasons and saved preferences
        /// arrive afterwards through the Selected* setters, which update the buttons that are
        /// already there.
        /// </summary>
        private async void InitRowForm()
        {
            // Writing the backing fields skips the setters, so no union/province reset and no
            // button update happens while the controls do not exist yet. The province default is
            // index 1, while the union default is index 0.
            _selectedProvince = GlobalApp.ProvinceList[1];
            _selectedUnion = GlobalApp.UnionList[0];
            _selectedGender = _availableGenders[0];

            string privateCompetitionInfoText = "Bemærk:\nPersondata vises ikke offentligt på breddekampe i den valgte sæson.";

            // The season button is created without an initial label, and SelectedSeason fills it
            // once the season list loads. The info box is also stored in
            // _personDataHiddenConfiguration for UpdateForm, starting from the current
            // IsPersonDataHidden.
            _formConfiguration.Controls = new IControlConfiguration[]
            {
                CreateDropdownButtonConfiguration("province", "Landsdel", _selectedProvince.Title, PickProvince),
                CreateDropdownButtonConfiguration("union", "Forbund/Union", _selectedUnion.Title, PickUnion),
                CreateDropdownButtonConfiguration("gender", "Køn", _selectedGender.Name, () => PickRowGender(_selectedGender, HandlePickGender, true)),
                CreateDropdownButtonConfiguration("division", "Aldersgruppe", _selectedDivision?.Name, PickDivision),
                CreateDropdownButtonConfiguration("season", "Sæson", PickSeason),
               _personDataHiddenConfiguration = CreateInfoBoxTileConfiguration("personDataHidden",privateCompetitionInfoText, false, IsPersonDataHidden),
                CreateButtonGroup(
                    ResetRowForm,
                    ()=>
                    {
                        _noDataDescriptionText = "Ingen rækker at vise med de valgte søgekriterier";
                        GetRows.Execute().Subscribe();
                    },
                    resetButtonText: "Nulstil",
                    submitButtonText: "Søg")
            };

            // Only a non-empty season list sets AvailableSeasons, which is one of the two
            // conditions GetRows needs before it can execute.
            var seasons = await ServiceAPI.Row.GetSeasonList();
            if (seasons.NotNullAndAny())
            {
                AvailableSeasons = seasons.ToArray();
                SelectedSeason = AvailableSeasons[0];
            }

            // Restores the filters of the last row search that returned rows; GetRowsImpl saves
            // them.
            if (_coreSettings != null)
            {
                if (_coreSettings.SearchRowProvince > 0)
                {
                    // FirstOrDefault on a tuple list returns a default tuple with a null Id when
                    // nothing matches, so the Id check below means "not found".
                    var province = GlobalApp.ProvinceList.FirstOrDefault(x => x.Id == _coreSettings.SearchRowProvince.ToString());
                    if (province.Id != null)
                    {
                        SelectedProvince = province;
                    }
                }

                // Restored after the province, so a saved union above 0 resets the province to
                // ProvinceList[0] through the SelectedUnion setter, unless that union's Id is
                // "-1".
                if (_coreSettings.SearchRowUnion > 0)
                {
                    var union = GlobalApp.UnionList.FirstOrDefault(x => x.Id == _coreSettings.SearchRowUnion.ToString());
                    if (union.Id != null)
                    {
                        SelectedUnion = union;
                    }
                }

                // Gender uses >= 0 because 0 is a valid saved gender Id, while the other saved
                // filters use > 0.
                if (_coreSettings.SearchRowGender >= 0)
                {
                    var gender = _availableGenders.FirstOrDefault(x => x.Id == _coreSettings.SearchRowGender);
                    if (gender != null)
                    {
                        SelectedGender = gender;
                    }
                }

                if (_coreSettings.SearchRowSeason > 0)
                {
                    // The null-conditional operator covers the case where no seasons were loaded;
                    // the saved season then stays unapplied.
                    var season = _availableSeasons?.FirstOrDefault(x => x.Id == _coreSettings.SearchRowSeason);
                    if (season != null)
                    {
                        SelectedSeason = season;
                    }
                }
            }
        }

        /// <summary>
        /// Goes through the setters, so the buttons update, and province/union reset each other in
        /// the order written. It indexes the first division and season, so both lists must already
        /// be loaded.
        /// </summary>
        private void ResetRowForm()
        {
            SelectedProvince = GlobalApp.ProvinceList[1];
            SelectedUnion = GlobalApp.UnionList[0];
            SelectedGender = _availableGenders[0];
            SelectedDivision = _availableDivisions[0];
            SelectedSeason = _availableSeasons[0];
        }

        /// <summary>
        /// The live form offers union, gender, club name, age group and favourites only. It has no
        /// province, and GetLiveMatchesImpl sends only the union.
        /// </summary>
        private void InitLiveForm()
        {
            _selectedUnion = GlobalApp.UnionList[0];
            _selectedGender = _availableGenders[0];

            _formConfiguration.Controls = new IControlConfiguration[]
            {
                    CreateDropdownButtonConfiguration("union", "Forbund/Union", _selectedUnion.Title, PickUnion),
                    CreateDropdownButtonConfiguration("gender", "Køn", _selectedGender.Name, () => PickRowGender(_selectedGender, HandlePickGender, true)),

                    new TextInputConfiguration("clubSearchText", "Klubnavn", (string text) =>
                    {
                        // Writes the backing field directly, so ClubSearchText raises no change
                        // here; the live search reads ClubSearchText when it runs.
                        _clubSearchText = text;

                        _formConfiguration
                            .GetControlConfiguration<TextInputConfiguration>("clubSearchText")
                            .InitialText = _clubSearchText;
                    })
                    {
                        PageDescription = "Angiv klubnavn der skal søges på og gå tilbage når du er færdig.",
                        PageTitle = "Klubnavn",
                        EditMode = TextInputConfiguration.EditModes.Inline,
                        StickyFocus = false
                    },

                    CreateDropdownButtonConfiguration("division", "Aldersgruppe", _selectedDivision?.Name, PickDivision),
                    CreateCheckboxConfiguration("userTeamsOnly", "Søg kun på Favoritter", (data) =>
                    {
                        // Mirrors the checkbox state into UserTeamsOnly and into InitiallyChecked,
                        // so a redrawn cell keeps the tick.
                        UserTeamsOnly = data.IsChecked;

                        _formConfiguration
                            .GetControlConfiguration<FormCheckboxConfiguration>("userTeamsOnly")
                            .InitiallyChecked = data.IsChecked;
                    }),
                    CreateButtonGroup(
                        ResetLiveForm,
                        ()=>
                        {
                            _noDataDescriptionText = "Ingen kampe at vise med de valgte søgekriterier";
                            GetLiveMatches.Execute().Subscribe();
                        },
                        resetButtonText: "Nulstil",
                        submitButtonText: "Søg")
            };
        }

        /// <summary>
        /// Restores union, gender and division to their first entries, clears the club text and
        /// unticks favourites. The controls are reached by key through null-conditional calls, so a
        /// missing control is skipped.
        /// </summary>
        private void ResetLiveForm()
        {
            SelectedUnion = GlobalApp.UnionList[0];
            SelectedGender = _availableGenders[0];
            SelectedDivision = _availableDivisions[0];
            ClubSearchText = "";

            _formConfiguration
                .GetControlConfiguration<TextInputConfiguration>("clubSearchText")?
                .SetTextAction?
                .Invoke(ClubSearchText);

            _formConfiguration
                .GetControlConfiguration<FormCheckboxConfiguration>("userTeamsOnly")?
                .SetChecked?
                .Invoke(false);
        }

        /// <summary>
        /// Defaults all five dropdowns to their first entry through the fields, which avoids button
        /// lookups before the controls exist.
        /// </summary>
        private void InitMatchForm()
        {
            _selectedMatchStart = _availableMatchStarts[0];
            _selectedMatchDistance = _availableMatchDistances[0];
            _selectedGender = _availableGenders[0];
            _selectedMatchType = _availableMatchTypes[0];
            _selectedAgeGroup = _availableAgeGroups[0];

            _formConfiguration.Controls = new IControlConfiguration[]
            {
                CreateDropdownButtonConfiguration("matchStart", "Kampstart", _selectedMatchStart.Title, PickMatchStart),
                CreateDropdownButtonConfiguration("distance", "Afstand", _selectedMatchDistance.Title, PickDistance),
                CreateDropdownButtonConfiguration("gender", "Køn", _selectedGender.Name, () => PickRowGender(_selectedGender, HandlePickGender, true)),
                CreateDropdownButtonConfiguration("ageGroup", "Aldersgruppe", _selectedAgeGroup.Title, PickAgeGroup),
                CreateDropdownButtonConfiguration("matchType", "Kamptype", _selectedMatchType.Title, PickMatchType),
                CreateCheckboxConfiguration("userTeamsOnly", "Søg kun på Favoritter", (data) =>
                {
                    UserTeamsOnly = data.IsChecked;

                    _formConfiguration
                        .GetControlConfiguration<FormCheckboxConfiguration>("userTeamsOnly")
                            .InitiallyChecked = data.IsChecked;
                }),
                new TextInputConfiguration("matchNumberSearchText", "Kampnummer (Søger kun på kampnr)", (string text) =>
                {
                    MatchNumberSearchText = text;

                    _formConfiguration
                        .GetControlConfiguration<TextInputConfiguration>("matchNumberSearchText")
                            .InitialText = text;
                })
                {
                    // The match-number field opens as a numeric text dialog. In debug builds it
                    // starts with a sample number, but that InitialText does not set
                    // MatchNumberSearchText, so the number is used only once the input reports it.
                    EditMode = TextInputConfiguration.EditModes.TextEditDialog,
                    StickyFocus = true,
                    PageDescription = "Angiv kampnummer der skal søges på og gå tilbage når du er færdig.",
                    PageTitle = "Kampnummer",
                    InitialText = Global.IsDevDebug ? "101578" : null,
                    PresentationMode = PagePresentationMode.Present,
                    IsNumeric = true
                },

                CreateButtonGroup(
                    ResetMatchForm,
                    ()=>
                    {
                        // A non-blank match number takes priority: the nearby filters are ignored
                        // and the match is looked up directly. A blank number runs the location
                        // search.
                        if (MatchNumberSearchText.HasVisibleCharacters())
                        {
                            var matchNumber = MatchNumberSearchText.ToInt();
                            _noDataDescriptionText = "Kampen eksisterer ikke.\r\nTjek at kampnummeret er korrekt indtastet og prøv igen.";
                            GetMatchByNumber.Execute(matchNumber).Subscribe();
                        }
                        else
                        {
                            _noDataDescriptionText = "Ingen kampe at vise med de valgte søgekriterier";
                            GetNearestMatches.Execute().Subscribe();
                        }
                    },
                    resetButtonText: "Nulstil",
                    submitButtonText: "Søg")
            };
        }

        /// <summary>
        /// Goes through the setters so every dropdown label resets, and clearing
        /// MatchNumberSearchText also clears the input through its setter.
        /// </summary>
        private void ResetMatchForm()
        {
            SelectedMatchStart = _availableMatchStarts[0];
            SelectedMatchDistance = _availableMatchDistances[0];
            SelectedGender = _availableGenders[0];
            SelectedAgeGroup = _availableAgeGroups[0];
            SelectedMatchType = _availableMatchTypes[0];
            MatchNumberSearchText = "";

            _formConfiguration
                .GetControlConfiguration<TextInputConfiguration>("matchNumberSearchText")?
                .SetTextAction?
                .Invoke(MatchNumberSearchText);

            _formConfiguration
                .GetControlConfiguration<FormCheckboxConfiguration>("userTeamsOnly")?
                .SetChecked?
                .Invoke(false);
        }

        /// <summary>
        /// Same pattern as InitClubForm, using LastSucceededVenueSearch and the stadium input.
        /// </summary>
        private void InitStadiumForm()
        {
            var lastSucceededVenueSearchText = Global.IsDevDebug ? "Lundtofte" : "";
            if (_coreSettings != null && _coreSettings.LastSucceededVenueSearch.HasVisibleCharacters())
            {
                lastSucceededVenueSearchText = _coreSettings.LastSucceededVenueSearch;
            }

            StadiumSearchText = lastSucceededVenueSearchText;

            _formConfiguration.Controls = new IControlConfiguration[]
            {
                new TextInputConfiguration("stadiumSearchText", "Spillested", (string text) =>
                {
                    StadiumSearchText = text;

                    _formConfiguration
                        .GetControlConfiguration<TextInputConfiguration>("stadiumSearchText")
                        .InitialText = text;
                 })
                {
                    InitialText = StadiumSearchText,
                    EditMode = TextInputConfiguration.EditModes.Inline,
                    StickyFocus = false
                },

                CreateButtonGroup(
                    ResetStadiumForm,
                    ()=>
                    {
                        _noDataDescriptionText = "Ingen spillesteder fundet";

                        GetStadiumSearch.Execute().Subscribe();
                    },
                    resetButtonText: "Nulstil",
                    submitButtonText: "Søg")
            };
        }

        private void ResetStadiumForm()
        {
            StadiumSearchText = "";

            _formConfiguration
                .GetControlConfiguration<TextInputConfiguration>("stadiumSearchText")?
                .SetTextAction?
                .Invoke(StadiumSearchText);
        }

        /// <summary>
        /// Rebuilds SectionedListItems. The first section holds the existing form item plus a
        /// search-again header tile; then comes an optional sponsor section, then either the result
        /// sections or a default no-data section. The background turns red when results exist and
        /// white otherwise.
        /// </summary>
        private void ShowMultiSearchResult(List<List<ListItemModel>> resultItems)
        {
            var searchResultSectionedListItems = new List<List<ListItemModel>>();

            // SectionedListItems[0][0] is the form item built by InitForms, so this method needs
            // the sectioned layout to have been set up.
            searchResultSectionedListItems.Add(new List<ListItemModel>() { SectionedListItems[0][0] });

            var searchAgainTileIdentifier = TileIdentifier.ContentViewHeaderWithText;
            searchResultSectionedListItems.First().Add(new ListItemModel()
            {
                Payload = "Træk ned for at søge igen",
                CellIdentifier = searchAgainTileIdentifier.ToString(),
                Extras = new ListItemTileConfiguration(searchAgainTileIdentifier)
                {
                    TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID
                }
            });

            // Callers that found nothing usually pass a prepared no-data section, which is
            // non-empty and so takes this branch with a red background.
            if (resultItems.NotNullAndAny())
            {
                if (_sponsorListModel != null)
                {
                    searchResultSectionedListItems.Add(new List<ListItemModel> { _sponsorListModel });
                }

                searchResultSectionedListItems.AddRange(resultItems);

                BottomContentBackgroundColorOverride = StyleManager.AppColor.BackgroundRed.ColorInfo;
            }
            else
            {
                if (_sponsorListModel != null)
                {
                    searchResultSectionedListItems.Add(new List<ListItemModel> { _sponsorListModel });
                }

                // This path uses the factory's default no-data list without
                // _noDataDescriptionText.
                searchResultSectionedListItems.AddRange(ListItemModelFactory.NoDataDescription.SectionedList());

                BottomContentBackgroundColorOverride = StyleManager.AppColor.White.ColorInfo;
            }

            SectionedListItems = searchResultSectionedListItems;

            // Pulse that tells observers that this view model's result list changed.
            SearchResultUpdated = RuntimeID;
            SearchResultUpdated = null;
        }

        /// <summary>
        /// iOS always uses the sectioned layout. Results there become one section, or a red no-data
        /// section that carries _noDataDescriptionText. Other platforms rebuild FlatListItems in
        /// the same order: form, search-again header, sponsor, then results or a no-data item.
        /// </summary>
        private void ShowSearchResult(List<ListItemModel> resultItems)
        {
            if (Global.AppPlatform.IsIOS())
            {
                ShowMultiSearchResult(resultItems.NotNullAndAny()
                    ? new List<List<ListItemModel>> { resultItems }
                    : ListItemModelFactory.NoDataDescription.SectionedList(_noDataDescriptionText, backgroundColor: StyleManager.AppColor.BackgroundRed.ColorInfo));
                return;
            }

            // FlatListItems[0] is the form item from InitForms, kept so the form stays at the top
            // above the results.
            var searchResultFlatListItems = new List<ListItemModel>() { FlatListItems[0] };

            var searchAgainTileIdentifier = TileIdentifier.ContentViewHeaderWithText;

            searchResultFlatListItems.Add(new ListItemModel()
            {
                Payload = "Træk ned for at søge igen",
                CellIdentifier = searchAgainTileIdentifier.ToString(),
                TileConfiguration = new ListItemTileConfiguration(searchAgainTileIdentifier)
                {
                    TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                    CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID
                }
            });

            if (_sponsorListModel != null)
            {
                searchResultFlatListItems.Add(_sponsorListModel);
            }

            if (resultItems.NotNullAndAny())
            {
                searchResultFlatListItems.AddRange(resultItems);
            }
            else
            {
                // A null or empty list, such as GetMatchByNumberImpl passing null, ends up here
                // and shows the message set by the last submit handler.
                searchResultFlatListItems.Add(ListItemModelFactory.NoDataDescription.RedItem(_noDataDescriptionText));
            }

            BottomContentBackgroundColorOverride = StyleManager.AppColor.BackgroundRed.ColorInfo;

            FlatListItems = searchResultFlatListItems;

            SearchResultUpdated = RuntimeID;
            SearchResultUpdated = null;
        }

        /// <summary>
        /// Loads the sponsor banner once per instance and keeps it in _sponsorListModel. A context
        /// without a banner type, or an empty banner response, leaves the field null, and no
        /// sponsor row is shown.
        /// </summary>
        private async void LoadSponsor()
        {
            if (_sponsorListModel == null)
            {
                var bannerType = Context switch
                {
                    SearchViewModel.SearchContext.Club => SponsorBannerType.ClubSearch,
                    SearchViewModel.SearchContext.Row => SponsorBannerType.RowSearch,
                    SearchViewModel.SearchContext.LiveMatch => SponsorBannerType.LiveMatchSearch,
                    SearchViewModel.SearchContext.Match => SponsorBannerType.MatchesNearby,
                    SearchViewModel.SearchContext.Stadium => SponsorBannerType.StadiumSearch,
                    _ => SponsorBannerType.None,
                };

                // Banners are fetched only for a known context; the preloaded banners go into the
                // tile configuration.
                if (bannerType != SponsorBannerType.None)
                {
                    var sponsorResult = await DAL.AppService.API.ServiceAPI.Sponsor.GetSponsorBanners(bannerType);

                    if (sponsorResult.NotNullAndAny())
                    {
                        _sponsorListModel = new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.SponsorListItem.ToString(),
                            TileConfiguration = new SponsorTileConfiguration(TileIdentifier.SponsorListItem)
                            {
                                SponsorInfo = new SponsorInfo()
                                {
                                    BannerType = bannerType,
                                },
                                CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                                UnderlyingViewModelProviderId = RuntimeID,
                                PreloadedBanners = sponsorResult.ToSponsorBannerModelList()
                            }
                        };
                    }
                }
            }
        }

        /// <summary>
        /// Shows the person-data notice when IsPersonDataHidden is false and stores the matching
        /// InitiallyHidden flag, so a redrawn cell agrees. It then asks the table to animate the
        /// change.
        /// </summary>
        private void UpdateForm()
        {
            UpdateFormControlVisibility(_formConfiguration, "personDataHidden", !IsPersonDataHidden);

            if (_personDataHiddenConfiguration != null)
            {
                _personDataHiddenConfiguration.InitiallyHidden = IsPersonDataHidden;
            }

            RequestTableViewAnimateUpdates();
        }

        #region Data invocation

        /// <summary>
        /// Fetches divisions, selects the first, then applies the saved row-search division when
        /// one exists. On a failed result it stores an empty list and shows the error toast. Any
        /// exception returns an empty list without a toast.
        /// </summary>
        public async Task<List<DivisionDTO>> GetDivisionsImpl()
        {
            try
            {
                var divisionsResult = await ServiceAPI.Division.GetDivisions();

                if (divisionsResult.Success)
                {
                    AvailableDivisions = divisionsResult.DivisionList;
                    SelectedDivision = AvailableDivisions[0];
                }
                else
                {
                    AvailableDivisions = new List<DivisionDTO>();
                    RxInteraction.Command.ShowToast(divisionsResult.Error);
                }

                // Runs on the first resume, possibly before InitForms has loaded _coreSettings, so
                // the saved division is applied only if the settings are already there.
                if (_coreSettings != null && _coreSettings.SearchRowDivision > 0)
                {
                    var division = _availableDivisions.FirstOrDefault(x => x.Id == _coreSettings.SearchRowDivision);
                    if (division != null)
                    {
                        SelectedDivision = division;
                    }
                }

                return AvailableDivisions;
            }
            catch
            {
                return new List<DivisionDTO>();
            }
        }

        /// <summary>
        /// Club search by name. It returns null without fetching when busy or when the text is null
        /// or empty. It tracks the query, fetches, and saves the text as the last successful search
        /// only when clubs were found. Every club becomes a list item with a chevron.
        /// </summary>
        private async Task<List<ClubDTO>> GetClubSearchImpl()
        {
            try
            {
                // The IsBusy guard keeps a second search from starting while one is waiting. A
                // skipped call returns null and leaves the list unchanged.
                if (IsBusy)
                {
                    return null;
                }

                if (_clubSearchText.NullOrEmpty())
                {
                    return null;
                }

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("Search", _clubSearchText);
                TrackAnalyticsEvent("SearchClub", AnalyticsTrackingParameters);

                // IsBusy covers only the network call. The catch block clears it as well, so an
                // exception does not leave later searches blocked.
                IsBusy = true;

                var clubResult = await ServiceAPI.Club.GetClubSearch(_clubSearchText);

                IsBusy = false;

                // An unparsed response is treated as no clubs, which leads to the no-data item
                // instead of an error.
                if (clubResult.Parsed)
                {
                    Clubs = clubResult.List;
                }
                else
                {
                    Clubs = new List<ClubDTO>();
                }

                if (Clubs.NotNullAndAny())
                {
                    _coreSettings.LastSucceededClubSearch = ClubSearchText;
                    _coreSettings.Save();
                }

                // Wrap builds one item per club with the club as Payload; the Payload type is what
                // OnAssociatedListItemSelected uses to recognise a club tap.
                var listItems = ListItemModelFactory.Wrap(Clubs, TileIdentifier.ListItem);

                listItems.ForEach(x =>
                {
                    var club = (ClubDTO)x.Payload;

                    x.Title = club.Name;
                    x.ShowChevron = true;
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo
                    };
                });

                ShowSearchResult(listItems);

                return Clubs;
            }
            catch
            {
                IsBusy = false;
                return new List<ClubDTO>();
            }
        }

        /// <summary>
        /// Turns the row form's selections into numeric filters, checks that a province or union is
        /// chosen, fetches rows and shows them. Filters are saved for next time only when rows came
        /// back. Exceptions show an error alert and return an empty list.
        /// </summary>
        private async Task<List<Row>> GetRowsImpl()
        {
            try
            {
                if (IsBusy)
                {
                    return null;
                }

                var unionId = SelectedUnion.Id.ToInt();
                var provinceId = SelectedProvince.Id.ToInt();
                var seasonId = _selectedSeason.Id.GetValueOrDefault();
                var divisionId = _selectedDivision != null ? _selectedDivision.Id : 0;
                var genderId = _selectedGender.Id;

                // The order of these adjustments matters. Province 0 forces union 1 before the -1
                // values become 0. Example: province "-1" and union "-1" become 0 and 0, and the
                // alert below stops the search; province "-1" with union "3" sends province 0 and
                // union 3.
                if (provinceId == 0)
                {
                    unionId = 1;
                }

                if (provinceId == -1)
                {
                    provinceId = 0;
                }

                if (unionId == -1)
                {
                    unionId = 0;
                }

                // Neither filter chosen: the user is told to choose a province or a union, and
                // null is returned without a fetch.
                if (provinceId == 0 && unionId == 0)
                {
                    RxInteraction.Command.ShowAlertDialog("Vælg enten Landsdel eller Union");

                    return null;
                }

                SSLogger.Log($"Landsdel: {provinceId} - Union: {unionId} - Køn: {genderId} - Aldersgruppe: {divisionId} - Sæson: {seasonId}");

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("Union", unionId);
                AddAnalyticsTrackingParameter("Province", provinceId);
                AddAnalyticsTrackingParameter("Division", divisionId);
                AddAnalyticsTrackingParameter("Gender", genderId);
                TrackAnalyticsEvent("SearchRow", AnalyticsTrackingParameters);

                IsBusy = true;

                var rowResult = await DAL.AppService.API.ServiceAPI.Row.GetRows(unionId, provinceId, divisionId, genderId, seasonId);

                IsBusy = false;

                if (rowResult.Parsed)
                {
                    Rows = rowResult.List;
                }
                else
                {
                    Rows = new List<Row>();
                }

                // The values saved are the adjusted ones. For example, province 0 is saved
                // together with union 1.
                if (Rows.NotNullAndAny())
                {
                    // Save row search preferences - to reuse them on next search
                    _coreSettings.SearchRowProvince = provinceId;
                    _coreSettings.SearchRowUnion = unionId;
                    _coreSettings.SearchRowGender = genderId;
                    _coreSettings.SearchRowDivision = divisionId;
                    _coreSettings.SearchRowSeason = seasonId;
                    _coreSettings.Save();
                }

                var listItems = ListItemModelFactory.Wrap(Rows, TileIdentifier.ListItem);

                listItems.ForEach(x =>
                {
                    var row = (Row)x.Payload;

                    x.Title = row.Name;
                    x.ShowChevron = true;
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo
                    };
                });

                ShowSearchResult(listItems);

                return Rows;
            }
            catch
            {
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog("Fejl");
                return new List<Row>();
            }
        }

        /// <summary>
        /// Location-based match search. It checks that location services are on and, in release
        /// builds, that a location fix exists. It then turns the dropdowns into optional filters,
        /// fetches matches, groups them by month and year of MatchDate, and shows them through
        /// ShowMultiSearchResult.
        /// </summary>
        public async Task<List<UnifiedMatch>> GetNearestMatchesImpl()
        {
            try
            {
                if (IsBusy)
                {
                    return null;
                }

                // With location services off, an explanatory dialog is shown and null is returned
                // before IsBusy is set.
                if (!Lib.AppResources.LocationServicesEnabled())
                {
                    RxInteraction.Command.ShowAlertDialog(Lib.AppResources.LocationServicesDisabledDialogMessage(),
                                                          Lib.AppResources.LocationServicesDisabledDialogCaption(),
                                                          TXT.Ok);

                    return null;
                }

                // Debug builds skip the location-fix checks because they use fixed coordinates
                // below.
                if (!Global.IsDevDebug)
                {
                    if (GlobalApp.Instance.LocationManager == null)
                    {
                        RxInteraction.Command.ShowAlertDialog("Enheden har endnu ikke fundet din placering");
                        return null;
                    }

                    if (GlobalApp.Instance.LocationManager.Location == null)
                    {
                        RxInteraction.Command.ShowAlertDialog("Enheden har endnu ikke fundet din placering");
                        return null;
                    }
                }

                // Each filter becomes null when it has no choice. Age group "0" and match type "0"
                // become null, and so does a gender with a negative Id. Note the names: matchType
                // carries the age-group value, and divisionId carries the match-type value.
                int? matchType = _selectedAgeGroup.Value != null && _selectedAgeGroup.Value != "0" ? (int?)(_selectedAgeGroup.Value.ToInt()) : null;
                int? genderType = null != _selectedGender && _selectedGender.Id >= 0 ? (int?)_selectedGender.Id : null;
                int? divisionId = _selectedMatchType.Value != null && _selectedMatchType.Value != "0" ? (int?)(_selectedMatchType.Value.ToInt()) : null;
                // When the favourites box is ticked, the local user's CentralDbPersonId is sent as
                // userId; otherwise no user filter is sent.
                int? userTeamsOnlyId = UserTeamsOnly ? (int?)AuthorizationUtils.LocalUser.CentralDbPersonId : null;
                IsBusy = true;

                ServiceResult<MatchProgramExtendedDTO> matchesResult = null;
                // The debug branch calls the same API with fixed coordinates and replaces a
                // distance of 0 with 150. It does not track analytics.
                if (Global.IsDevDebug)
                {
                    var distance = _selectedMatchDistance.Value.ToInt();

                    if (distance == 0)
                    {
                        distance = 150;
                    }

                    var latitude = 55.7010106m;
                    var longitude = 12.5675268m;

                    matchesResult = await ServiceAPI.MatchProgram.GetMatchProgramLocation(latitude,
                                                                                          longitude,
                                                                                          _selectedMatchStart.Value.ToInt(),
                                                                                          distance: distance,
                                                                                          divisionGroup: matchType,
                                                                                          gender: genderType,
                                                                                          tournamentTypeCategory: divisionId,
                                                                                          userId: userTeamsOnlyId);
                }
                else
                {
                    var distance = _selectedMatchDistance.Value.ToInt();

                    RemoveAllAnalyticsTrackingParameters();
                    AddAnalyticsTrackingParameter("MatchStart", _selectedMatchStart.Value.ToInt());
                    // In analytics a distance of 0 is recorded as the "10+" label, and any other
                    // distance as its number.
                    AddAnalyticsTrackingParameter("Distance", distance == 0 ? "10+" : distance.ToString());
                    AddAnalyticsTrackingParameter("AgeGroup", matchType ?? 0);
                    AddAnalyticsTrackingParameter("Gender", genderType ?? 0);
                    AddAnalyticsTrackingParameter("UserTeams", UserTeamsOnly.ToString());
                    TrackAnalyticsEvent("SearchMatch", AnalyticsTrackingParameters);

                    matchesResult = await ServiceAPI.MatchProgram.GetMatchProgramLocation(latitude: (decimal)GlobalApp.Instance.LocationManager.Location.Latitude,
                                                                                          longitude: (decimal)GlobalApp.Instance.LocationManager.Location.Longitude,
                                                                                          days: _selectedMatchStart.Value.ToInt(),
                                                                                          distance: _selectedMatchDistance.Value.ToInt(),
                                                                                          divisionGroup: matchType,
                                                                                          gender: genderType,
                                                                                          tournamentTypeCategory: divisionId,
                                                                                          userId: userTeamsOnlyId);
                }

                IsBusy = false;

                if (matchesResult.Parsed)
                {
                    NearestMatches = UnifiedMatch.From(matchesResult.ListOrDefault);
                }
                else
                {
                    NearestMatches = new List<UnifiedMatch>();
                }

                // Groups the matches into sections keyed by MatchDate with MonthYear section
                // titles. Each item gets red and white styling and a section header bar.
                var sectionedListItems = ListItemModelFactory.Wrap(NearestMatches, "MatchDate", TileIdentifier.MatchProgram, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                sectionedListItems.Flatten().ForEach(x =>
                {
                    var match = (UnifiedMatch)x.Payload;
                    x.Title = match.DisplayMatchup();
                    x.ShowChevron = true;
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.MatchProgram)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        DateViewTextColor = StyleManager.AppColor.White.ColorInfo
                    };

                    x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        BarColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        TextColorInfo = StyleManager.AppColor.White.ColorInfo,
                    };
                });

                // An empty result is replaced by a red no-data section, so ShowMultiSearchResult
                // always receives at least one section.
                if (!sectionedListItems.NotNullAndAny())
                {
                    sectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der blev ikke fundet nogle kampe", backgroundColor: StyleManager.AppColor.BackgroundRed.ColorInfo);
                }

                ShowMultiSearchResult(sectionedListItems);

                return NearestMatches;
            }
            catch
            {
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog("Fejl");
                return new List<UnifiedMatch>();
            }
        }

        /// <summary>
        /// Live-match search with optional union, gender, club text and favourites filters, plus
        /// the selected division. Results are sorted by MatchDate before they are grouped, and
        /// exceptions return an empty list without an alert.
        /// </summary>
        public async Task<List<UnifiedMatch>> GetLiveMatchesImpl()
        {
            try
            {
                if (IsBusy)
                {
                    return null;
                }

                // Union "-1" sends no union filter; any other Id must parse as an integer.
                int? union = _selectedUnion.Id != "-1" ? (int?)int.Parse(_selectedUnion.Id) : null;
                int? genderType = null != _selectedGender && _selectedGender.Id >= 0 ? (int?)_selectedGender.Id : null;
                int? userTeamsOnlyId = UserTeamsOnly ? (int?)AuthorizationUtils.LocalUser.CentralDbPersonId : null;

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("Union", _selectedUnion.Id);
                AddAnalyticsTrackingParameter("ClubSearch", ClubSearchText);
                AddAnalyticsTrackingParameter("Division", _selectedDivision.Id);
                AddAnalyticsTrackingParameter("Gender", genderType ?? 0);
                TrackAnalyticsEvent("SearchMatch", AnalyticsTrackingParameters);

                IsBusy = true;

                var matchesResult = await ServiceAPI.MatchProgram.GetMatchProgramIsLive(union, _selectedDivision.Id, genderType, ClubSearchText, userTeamsOnlyId);

                IsBusy = false;

                if (matchesResult.Parsed)
                {
                    // Sorting before Wrap keeps the items within each month-year section in date
                    // order.
                    var orderedMatches = matchesResult.ListOrDefault.OrderBy(x => x.MatchDate).ToList();
                    LiveMatches = UnifiedMatch.From(orderedMatches);
                }
                else
                {
                    LiveMatches = new List<UnifiedMatch>();
                }

                var sectionedListItems = ListItemModelFactory.Wrap(LiveMatches, "MatchDate", TileIdentifier.MatchProgram, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                sectionedListItems.Flatten().ForEach(x =>
                {
                    var match = (UnifiedMatch)x.Payload;
                    x.Title = match.DisplayMatchup();
                    x.ShowChevron = true;
                    // Live items replace TileConfiguration with a MatchProgramTileConfiguration
                    // that enables live display and row/pool info and disables facts. Nearby
                    // matches only set Extras.
                    x.TileConfiguration = new MatchProgramTileConfiguration(TileIdentifier.MatchProgram)
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        DateViewTextColor = StyleManager.AppColor.White.ColorInfo,
                        CanShowLive = true,
                        CanShowFacts = false,
                        ShowRowPool = true,
                        IsLiveSearchItem = true
                    };

                    x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        BarColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        TextColorInfo = StyleManager.AppColor.White.ColorInfo,
                    };
                });

                if (!sectionedListItems.NotNullAndAny())
                {
                    sectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der blev ikke fundet nogle kampe", backgroundColor: StyleManager.AppColor.BackgroundRed.ColorInfo);
                }

                ShowMultiSearchResult(sectionedListItems);

                return LiveMatches;
            }
            catch
            {
                IsBusy = false;
                return new List<UnifiedMatch>();
            }
        }

        /// <summary>
        /// Fetches one match by number together with the local person's data. A found match
        /// navigates straight to its match page instead of listing it; a missing or unparsed match
        /// shows the no-data result.
        /// </summary>
        public async Task<UnifiedMatch> GetMatchByNumberImpl(int matchNumber)
        {
            try
            {
                if (IsBusy)
                {
                    return null;
                }

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("MatchId", matchNumber);
                TrackAnalyticsEvent("SearchMatch", AnalyticsTrackingParameters);

                IsBusy = true;

                var matchResult = await ServiceAPI.Match.GetMatchWithPerson(matchNumber, personId: AuthorizationUtils.LocalPerson.ID);

                IsBusy = false;

                UnifiedMatch match = null;

                if (matchResult.Parsed)
                {
                    match = UnifiedMatch.From(matchResult.Single);
                }

                // A null match also covers an unparsed response, since match stays null in that
                // case.
                if (match != null)
                {
                    RequestPage(new MatchPageRequest(match.MatchId, match.PoolId));
                }
                else
                {
                    ShowSearchResult(null);
                }

                return match;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Stadium search by text. It saves the text as the last successful venue search when
        /// stadiums are found, and builds location tiles with map, phone and match-program actions.
        /// </summary>
        public async Task<List<Stadium>> GetStadiumSearchImpl()
        {
            try
            {
                if (IsBusy)
                {
                    return null;
                }

                RemoveAllAnalyticsTrackingParameters();
                AddAnalyticsTrackingParameter("Search", StadiumSearchText);
                TrackAnalyticsEvent("SearchStadium", AnalyticsTrackingParameters);

                IsBusy = true;

                var stadiumResult = await ServiceAPI.Stadium.GetStadiumSearch(StadiumSearchText);

                IsBusy = false;

                if (stadiumResult.Parsed)
                {
                    Stadiums = stadiumResult.ListOrDefault;
                }
                else
                {
                    Stadiums = new List<Stadium>();
                }

                // Only a search with results updates LastSucceededVenueSearch, so InitStadiumForm
                // later starts from a text that returned stadiums.
                if (Stadiums.NotNullAndAny())
                {
                    _coreSettings.LastSucceededVenueSearch = StadiumSearchText;
                    _coreSettings.Save();
                }

                var listItems = ListItemModelFactory.Wrap(Stadiums, TileIdentifier.LocationListItem);

                listItems.ForEach(x =>
                {
                    var stadiumListItem = (Stadium)x.Data;
                    // The stadium for the tile is taken from Stadiums by the item's IndexPath.Row,
                    // which assumes Wrap keeps the list order.
                    var stadium = Stadiums[x.IndexPath.Row];

                    // The phone and match-program actions look the stadium up again from the
                    // tapped index path when they run. The match-program action opens the
                    // stadium's program for 14 days forward and 14 units back, or an error dialog
                    // if no stadium is found.
                    var extras = LocationListItemTileConfiguration.CreateStadium(x,
                                                                                 stadium,
                                                                                 RuntimeID,
                                                                                 map => RequestMap(map),
                                                                                 ip => RequestPhoneDialer(ListItemPayloadAt<Stadium>(ip)?.PhoneNumbers()),
                                                                                 ip =>
                                                                                 {
                                                                                     var stadium = ListItemPayloadAt<Stadium>(ip);

                                                                                     if (stadium != null)
                                                                                     {
                                                                                         RequestMatchProgram(new UnifiedMatchProgramConfiguration()
                                                                                         {
                                                                                             MatchProgramKind = MatchProgramKind.ByStadium,
                                                                                             StadiumID = stadium.Id.ToInt(),
                                                                                             ViewTitle = TXT.MatchProgram,
                                                                                             ViewSubtitle = stadium.Name,
                                                                                             FetchForwardDateSpanDays = 14,
                                                                                             FetchBackwardsDateSpanUnits = 14
                                                                                         });
                                                                                     }
                                                                                     else
                                                                                     {
                                                                                         ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                                                                                     }
                                                                                 });

                    extras.CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo;
                    // The list item itself becomes the action group's payload, so an action
                    // handler can tell which tile it came from.
                    extras.ActionButtonGroup.Payload = x;
                });

                ShowSearchResult(listItems);

                return Stadiums;
            }
            catch
            {
                IsBusy = false;
                return new List<Stadium>();
            }
        }
        #endregion

        #region Card actions

        /// <summary>
        /// Opens a picker with all provinces and preselects the current one by Id (FindIndex gives
        /// -1 when there is no match). A choice goes through SelectedProvince, so the union may
        /// reset, and then UpdateForm refreshes the notice.
        /// </summary>
        private void PickProvince()
        {
            List<PickerSheetListItemModel> items = new();

            var availableList = GlobalApp.ProvinceList;
            availableList.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var selectedData = ((PickerSheetListItemModel)payload).Payload;

                        // The payload is boxed as object, so it is cast back to the three-string
                        // ValueTuple before it is assigned.
                        SelectedProvince = ((ValueTuple<string, string, string>)selectedData);

                        UpdateForm();
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "province"), items.ToArray(), Array.FindIndex(availableList, x => x.Id == _selectedProvince.Id));
        }

        /// <summary>
        /// Same flow as PickProvince, for unions; a choice can reset the province through the
        /// SelectedUnion setter.
        /// </summary>
        private void PickUnion()
        {
            List<PickerSheetListItemModel> items = new();

            var availableList = GlobalApp.UnionList;
            availableList.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var selectedData = ((PickerSheetListItemModel)payload).Payload;
                        SelectedUnion = ((ValueTuple<string, string, string>)selectedData);

                        UpdateForm();
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "union"), items.ToArray(), Array.FindIndex(availableList, x => x.Id == _selectedUnion.Id));
        }

        /// <summary>
        /// Callback of PickRowGender. It writes the field and updates the "gender" button directly,
        /// so no change is raised for SelectedGender.
        /// </summary>
        private void HandlePickGender(PersonGender gender)
        {
            _selectedGender = gender;

            var button = _formConfiguration.GetDropdownButtonConfiguration("gender");

            if (button != null)
            {
                button.Info.Text = gender.Name;
                button.Info.OnUpdated?.Invoke(button.Info);
            }
        }

        /// <summary>
        /// Offers the loaded divisions. A null list gives an empty picker with no preselection.
        /// </summary>
        private void PickDivision()
        {
            List<PickerSheetListItemModel> items = new();

            var availableList = _availableDivisions;
            availableList?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        SelectedDivision = (DivisionDTO)((PickerSheetListItemModel)payload).Payload;
                    }
                });
            });

            // The current division is found by reference equality, so it is preselected only if it
            // is the same object that came from _availableDivisions.
            RequestPickerSheet(TXT.Get("pick", "age_group"), items.ToArray(), availableList?.FindIndex(x => x == _selectedDivision) ?? -1);
        }

        /// <summary>
        /// Season picker. It bypasses the SelectedSeason setter, writing the field and then
        /// labelling the button with the picked item's Title.
        /// </summary>
        private void PickSeason()
        {
            List<PickerSheetListItemModel> items = new();

            var availableList = _availableSeasons;
            availableList?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var d = ((PickerSheetListItemModel)payload);
                        _selectedSeason = (SeasonModel)d.Payload;

                        var button = _formConfiguration.GetDropdownButtonConfiguration("season");

                        if (button != null)
                        {
                            button.Info.Text = d.Title;
                            button.Info.OnUpdated?.Invoke(button.Info);

                            // UpdateForm runs only when the season button exists, so the notice is
                            // refreshed only on the row form.
                            UpdateForm();
                        }
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "season"), items.ToArray(), availableList != null ? Array.FindIndex(availableList, x => x == _selectedSeason) : -1);
        }

        /// <summary>
        /// This and the next three pickers list a fixed tuple table and preselect by tuple
        /// equality, which compares both Title and Value. The choice is applied through the
        /// matching Selected* setter, which updates the button.
        /// </summary>
        private void PickDistance()
        {
            List<PickerSheetListItemModel> items = new();

            _availableMatchDistances.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        SelectedMatchDistance = ((ValueTuple<string, string>)((PickerSheetListItemModel)payload).Payload);
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "distance"), items.ToArray(), _availableMatchDistances.FindIndex(x => x == _selectedMatchDistance));
        }

        private void PickMatchStart()
        {
            List<PickerSheetListItemModel> items = new();

            _availableMatchStarts.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var selected = (ValueTuple<string, string>)((PickerSheetListItemModel)payload).Payload;

                        SelectedMatchStart = selected;
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "match_start"), items.ToArray(), _availableMatchStarts.FindIndex(x => x == _selectedMatchStart));
        }

        private void PickMatchType()
        {
            List<PickerSheetListItemModel> items = new();

            _availableMatchTypes.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var selected = (ValueTuple<string, string>)((PickerSheetListItemModel)payload).Payload;
                        SelectedMatchType = selected;
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "match_type"), items.ToArray(), _availableMatchTypes.FindIndex(x => x == _selectedMatchType));
        }

        private void PickAgeGroup()
        {
            List<PickerSheetListItemModel> items = new();

            _availableAgeGroups.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Title,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var selected = (ValueTuple<string, string>)((PickerSheetListItemModel)payload).Payload;
                        SelectedAgeGroup = selected;
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "age_group"), items.ToArray(), _availableAgeGroups.FindIndex(x => x == _selectedAgeGroup));
        }

        /// <summary>
        /// Lists the pools of a row that has more than one. The chosen pool goes to
        /// HandlePoolSelected together with the row captured here.
        /// </summary>
        private void PickPool(List<DAL.AppService.DTO.Pool> pools, DAL.AppService.DTO.Row row)
        {
            List<PickerSheetListItemModel> items = new();

            pools.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object payload) =>
                    {
                        var d = ((PickerSheetListItemModel)payload);
                        var selected = (DAL.AppService.DTO.Pool)d.Payload;

                        HandlePoolSelected(row, selected);
                    }
                });
            });

            // A preselected index of -1 means no pool starts highlighted.
            RequestPickerSheet(TXT.Get("pick", "pool"), items.ToArray(), -1);
        }

        #endregion
    }
}
