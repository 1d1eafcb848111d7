/*
 * Lets a referee search for matches they can take and sign on to or off them. On the first resume,
 * InitialDataLoad loads genders, divisions and the distance limits, then builds the search form,
 * resets it and restores the last saved search. The Search button runs GetSelectableMatches, which
 * calls the referee API and rebuilds the list through ShowSearchResult. Tapping a result runs a
 * server check, opens a confirmation dialog and then inserts or deletes the selection. The display
 * properties push their text into the form controls. When the view finishes, the criteria are
 * saved as JSON and read back on the next visit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using ReactiveUI;
using Lib = TALTENEX.Fodbold.BLL.Lib;
using System.Threading;
using TALTENEX.Fodbold.BLL.DAL.FileIO;


namespace TALTENEX.Fodbold.BLL.ViewModels.Referee
{
    public class RefereeMatchSelectViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Built once in InitPageHeaderItems and used as the only tile of the page header.
        /// </summary>
        SlimPageHeaderConfiguration _pageHeaderConfig;
        /// <summary>
        /// The dialog that BeginUpdateMatchSelect opens. It is kept here so InsertMatchSelect and
        /// DeleteMatchSelect can close it through Exit after they succeed.
        /// </summary>
        UpdateDialogViewInteraction _updateInteraction;
        /// <summary>
        /// Upper limit in km. It starts at 100 and is replaced by the server value in
        /// GetSearchDistanceSettingsImpl. Searches clamp to it.
        /// </summary>
        int _maxSearchDistance;
        /// <summary>
        /// Used when the distance field is blank and on reset. It starts at 100 and may be replaced
        /// by the server value.
        /// </summary>
        int _defaultSearchDistance;
        /// <summary>
        /// Spinner text from the server. While it is null, the search spinner falls back to a fixed
        /// text.
        /// </summary>
        string _searchSpinnerText;
        /// <summary>
        /// Not null only while a search request is running. GetSelectableMatchesImpl uses it to
        /// refuse a second search that overlaps the first.
        /// </summary>
        AlreTor.BLL.ViewModels.HudMessageViewModel _searchSpinnerViewModel;

        DateTime _startDate;
        string _startDateDisplay;

        DateTime _endDate;
        string _endDateDisplay;

        DateTime _startTime;
        string _startTimeDisplay;

        DateTime _endTime;
        string _endTimeDisplay;

        int _searchDistance;
        PersonGender _selectedGender;
        List<DivisionDTO> _availableDivisions;
        DivisionDTO _selectedDivision;
        bool _onlyAccessible;
        bool _onlyNoAbsence;

        /// <summary>
        /// Filled by GetGenders. ResetForm and InitialDataLoad read index 0, so they need at least
        /// one entry.
        /// </summary>
        PersonGender[] _availableGenders { get; set; }

        /// <summary>
        /// Pulsed true and then null after each result rebuild; see ShowSearchResult.
        /// </summary>
        bool? _searchResultUpdated;
        List<RefereeMatchSelect> _selectableMatches;

        #endregion


        public DateTime StartDate
        {
            get => _startDate;

            set
            {
                // The display string is recomputed even when the date is unchanged, so the form
                // label always matches the date.
                this.RaiseAndSetIfChanged(ref _startDate, value);
                StartDateDisplay = _startDate.FormatDayMonthYearVerboseShort(relative: true);
            }
        }

        public string StartDateDisplay
        {
            get => _startDateDisplay;
            set
            {
                this.RaiseAndSetIfChanged(ref _startDateDisplay, value);
                // Both date range buttons share the "date_range" identifier; this sets the start
                // half of it.
                UpdateSearchFormDropdownRangeStartButtonLabel("date_range", value);
            }
        }

        public DateTime EndDate
        {
            get => _endDate;

            set
            {
                this.RaiseAndSetIfChanged(ref _endDate, value);
                EndDateDisplay = _endDate.FormatDayMonthYearVerboseShort(relative: true);
            }
        }

        public string EndDateDisplay
        {
            get => _endDateDisplay;
            set
            {
                this.RaiseAndSetIfChanged(ref _endDateDisplay, value);
                UpdateSearchFormDropdownRangeEndButtonLabel("date_range", value);
            }
        }

        public DateTime StartTime
        {
            get => _startTime;

            set
            {
                this.RaiseAndSetIfChanged(ref _startTime, value);
                // A value with zero ticks, such as default(DateTime) used by ResetForm, gives an
                // empty label instead of "00:00".
                StartTimeDisplay = _startTime.Ticks > 0 ? _startTime.FormatTimeHHMM() : "";
            }
        }

        public string StartTimeDisplay
        {
            get => _startTimeDisplay;
            set
            {
                this.RaiseAndSetIfChanged(ref _startTimeDisplay, value);
                UpdateSearchFormDropdownRangeStartButtonLabel("time_range", value);
            }
        }

        public DateTime EndTime
        {
            get => _endTime;

            set
            {
                this.RaiseAndSetIfChanged(ref _endTime, value);
                // Same rule as StartTime: zero ticks shows an empty end-time label.
                EndTimeDisplay = _endTime.Ticks > 0 ? _endTime.FormatTimeHHMM() : "";
            }
        }

        public string EndTimeDisplay
        {
            get => _endTimeDisplay;
            set
            {
                this.RaiseAndSetIfChanged(ref _endTimeDisplay, value);
                UpdateSearchFormDropdownRangeEndButtonLabel("time_range", value);
            }
        }

        public int SearchDistance
        {
            get => _searchDistance;
            // Unlike the other criteria, this setter does not touch the form. UpdateDistanceInput
            // writes the text field itself.
            set => this.RaiseAndSetIfChanged(ref _searchDistance, value);
        }

        PersonGender SelectedGender
        {
            get => _selectedGender;

            set
            {
                this.RaiseAndSetIfChanged(ref _selectedGender, value);
                // Throws if set to null, because Name is read without a null check. Callers assign
                // values taken from _availableGenders.
                UpdateSearchFormDropdownButtonLabelText("gender", _selectedGender.Name);
            }
        }


        public List<DivisionDTO> AvailableDivisions
        {
            get => _availableDivisions;
            set => this.RaiseAndSetIfChanged(ref _availableDivisions, value);
        }

        public DivisionDTO SelectedDivision
        {
            get => _selectedDivision;
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedDivision, value);
                // A null division gives a null label, which can happen when the division list is
                // empty.
                UpdateSearchFormDropdownButtonLabelText("division", _selectedDivision?.Name);
            }
        }

        public bool OnlyAccessible
        {
            get => _onlyAccessible;
            set
            {
                this.RaiseAndSetIfChanged(ref _onlyAccessible, value);
                UpdateSearchFormCheckboxChecked("onlyAccessible", value);
            }
        }

        public bool OnlyNoAbsence
        {
            get => _onlyNoAbsence;
            set
            {
                this.RaiseAndSetIfChanged(ref _onlyNoAbsence, value);
                UpdateSearchFormCheckboxChecked("onlyNoAbsence", value);
            }
        }

        public bool? SearchResultUpdated
        {
            get => _searchResultUpdated;
            set => this.RaiseAndSetIfChanged(ref _searchResultUpdated, value);
        }

        public List<RefereeMatchSelect> SelectableMatches
        {
            get => _selectableMatches;
            set => this.RaiseAndSetIfChanged(ref _selectableMatches, value);
        }

        /// <summary>
        /// Bound to the form's Search button. The result is also shown in the list by
        /// GetSelectableMatchesImpl.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, List<RefereeMatchSelect>> GetSelectableMatches { get; private set; }
        /// <summary>
        /// InitialDataLoad calls the Impl method directly instead of going through this command.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, RefereeMatchSelectInitial> GetSearchDistanceSettings { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, List<DivisionDTO>> GetDivisions { get; private set; }

        public RefereeMatchSelectViewModel() : base()
        {
            // Fallbacks used until GetSearchDistanceSettingsImpl gets the server values. If that
            // call fails they stay in effect.
            _maxSearchDistance = 100;
            _defaultSearchDistance = 100;
            // Written to the fields directly, so no labels are updated before the form exists.
            // ResetForm assigns them again through the setters later.
            _startDate = DateTime.Now.Date;
            _endDate = DateTime.Now.AddMonths(1).Date;

            ViewTitle = TXT.Get("referee_match_select_title");

            // Each command discards its cancellation token and just awaits the matching Impl
            // method.
            GetSelectableMatches = ReactiveCommand.CreateFromTask(
                async (CancellationToken _)
                => await GetSelectableMatchesImpl());

            GetSearchDistanceSettings = ReactiveCommand.CreateFromTask(
                async (CancellationToken _)
                => await GetSearchDistanceSettingsImpl());

            GetDivisions = ReactiveCommand.CreateFromTask(
                async (CancellationToken _)
                => await GetDivisionsImpl());

            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        class GenderType
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public AlreTor.BLL.Gender Gender { get; set; }
        }

        async Task<PersonGender[]> GetGenders()
        {
            // Stored in the field as well as returned, so the rest of the class reads the cached
            // array.
            _availableGenders = await GetCachedRowGenders();
            return _availableGenders;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            // Loading and form setup run only on the first resume. Later resumes keep the current
            // criteria and results.
            if (firstResume)
            {
                InitialDataLoad();
            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Only match rows start the sign-on/sign-off flow. Taps on the search form or the
            // header row carry other payloads and are ignored here.
            if (listItem.Payload is RefereeMatchSelect selectableMatch)
            {
                BeginUpdateMatchSelect(selectableMatch);
            }
        }

        public override void OnAssociatedViewFinish()
        {
            base.OnAssociatedViewFinish();
            // Saves the criteria every time the view finishes, so the next visit can restore them.
            SaveState();
        }

        protected override void InitPageHeaderItems()
        {
            // Makes the method run once. This matters because it also calls SetupFormElements,
            // which would otherwise build the search form again.
            if (PageHeaderItems != null)
            {
                return;
            }

            var pageHeaderItems = new List<TileModel>();

            _pageHeaderConfig = new SlimPageHeaderConfiguration
            {
                Title = ViewTitle
            };

            // Fire-and-forget async call. The header list is assigned before the form setup
            // finishes if genders still have to be loaded.
            SetupFormElements();

            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.SlimPageHeader.ToString(), Extras = _pageHeaderConfig });

            PageHeaderItems = pageHeaderItems;
        }

        public override void InitContextMenu()
        {
            var menuItems = new List<ContextMenuViewModel.ItemViewModel>();

            menuItems.Add(new ContextMenuViewModel.ItemViewModel
            {
                Title = TXT.Get("help"),
                Icon = IconType.Help_Outline,
                SelectAction = () => RequestBrowser("https://referee-help.example/vejledninger/fodbold-app/vaelg-selv-kampe/")
            });

            menuItems.Add(new ContextMenuViewModel.ItemViewModel
            {
                Title = TXT.Get("guidance"),
                Icon = IconType.Instructor,
                SelectAction = () => GetPageTutorial(force: true)
            });

            ContextMenuItems = menuItems;
        }

        async void SetupFormElements()
        {
            // Normally InitialDataLoad has already loaded genders, so no await happens here.
            if (_availableGenders.NullOrEmpty())
            {
                await GetGenders();
            }

            // Every control is built from the current display values. Each later change reaches
            // the form through the Update... calls in the property setters, using the identifiers
            // given here.
            SetupSearchFormConfiguration(
                CreateDropdownRangeButtonsConfiguration("date_range", "start_date", "end_date", TXT.Get("startdate"), TXT.Get("enddate"), StartDateDisplay, EndDateDisplay, () =>
                {
                    PickDate(StartDate, (DateTime dateTime) =>
                    {
                        StartDate = dateTime;
                    });
                }, () =>
                {
                    PickDate(EndDate, (DateTime dateTime) =>
                    {
                        EndDate = dateTime;
                    });
                }),

                CreateDropdownRangeButtonsConfiguration("time_range", "start_time", "end_time", TXT.Get("start_time"), TXT.Get("end_time"), StartTimeDisplay, EndTimeDisplay, () =>
                {
                    // The picker opens on the start date at the stored hour and minute, because
                    // StartTime holds only a time of day.
                    PickTime(StartDate.Time(StartTime.Hour, StartTime.Minute, 0, 0), (DateTime dateTime) =>
                    {
                        StartTime = dateTime;
                    });
                }, () =>
                {
                    PickTime(EndDate.Time(EndTime.Hour, EndTime.Minute, 0, 0), (DateTime dateTime) =>
                    {
                        EndTime = dateTime;
                    });
                }),

                CreateTextInputConfiguration(
                    identifier: "distance",
                    dialogTitle: TXT.Get("distance"),
                    dialogDescription: $"Bemærk at der maksimalt søges indenfor en afstand af {_maxSearchDistance} km.",
                    initialText: _defaultSearchDistance.ToString(),
                    placeholder: $"{TXT.Get("distance")} (max {_maxSearchDistance} km)",
                    placeholderIsFloating: true,
                    isNumeric: true,
                    (string input) =>
                    {
                        // Each submitted text goes through UpdateDistanceInput, which turns blank
                        // input into the default and writes the parsed number back to the field.
                        UpdateDistanceInput(input);
                    }),

                CreateDropdownButtonConfiguration("gender", TXT.Get("gender"), _selectedGender?.Name, () =>
                {
                    PickRowGender(SelectedGender, (PersonGender x) => 
                    {
                        HandlePickGender(x);
                    });
                }),

                CreateDropdownButtonConfiguration("division", TXT.Get("age_group"), _selectedDivision?.Name, () =>
                {
                    PickDivision();
                }),

                CreateCheckboxConfiguration("onlyAccessible", TXT.Get("referee_match_select_where_i_am_available"), _onlyAccessible, x =>
                {
                    // Writes the backing field directly, so the checkbox is not sent its own value
                    // back. No change notification is raised either.
                    _onlyAccessible = x.Item1;
                }),
                CreateCheckboxConfiguration("onlyNoAbsence", TXT.Get("referee_match_select_where_i_am_not_absent"), _onlyNoAbsence, x =>
                {
                    _onlyNoAbsence = x.Item1;
                }),

                CreateButtonGroup(() =>
                {
                    ResetForm();
                },
                () =>
                {
                    GetSelectableMatches.Execute().Subscribe();
                }, TXT.Reset, TXT.Search));

            // Spacing is adjusted after the configuration exists. The null-conditional skips a
            // checkbox that cannot be found.
            SearchFormConfiguration.GetControlConfiguration<FormCheckboxConfiguration>("onlyAccessible")?.With(x =>
            {
                x.StackSpacerBefore = 5;
                x.StackSpacerAfter = 0;
            });

            SearchFormConfiguration.GetControlConfiguration<FormCheckboxConfiguration>("onlyNoAbsence")?.With(x =>
            {
                x.StackSpacerBefore = 5;
                x.StackSpacerAfter = 0;
            });
        }

        void ResetForm()
        {
            // Each assignment goes through a setter, so every form label and checkbox is
            // refreshed. The form must already exist for this to show.
            StartDate = DateTime.Now.Date;
            EndDate = DateTime.Now.AddMonths(1).Date;
            StartTime = new DateTime().Time(0, 0, 0, 0);
            EndTime = new DateTime().Time(0, 0, 0, 0);
            SearchDistance = _defaultSearchDistance;
            // Index 0 of the cached genders is the default choice. This needs a non-empty array.
            SelectedGender = _availableGenders[0];
            // After GetDivisionsImpl succeeds, entry 0 is the inserted "all ages" entry with Id
            // -1.
            SelectedDivision = _availableDivisions?.FirstOrDefault();
            OnlyAccessible = false;
            OnlyNoAbsence = false;

            // The distance setter does not update the form, so the text field is refreshed here.
            UpdateSearchFormTextInputValue("distance", SearchDistance);
        }

        void SaveState()
        {
            try
            {
                // Dates and times are stored as ticks, and gender and division as their ids.
                // Reading Id from a null selection throws, and the catch then skips the save.
                var state = new SearchState
                {
                    StartDate = StartDate.Ticks,
                    EndDate = EndDate.Ticks,
                    StartTime = StartTime.Ticks,
                    EndTime = EndTime.Ticks,
                    Distance = SearchDistance,
                    Gender = SelectedGender.Id,
                    SelectedDivision = SelectedDivision.Id,
                    OnlyAccessible = OnlyAccessible,
                    OnlyNoAbsence = OnlyNoAbsence
                };
                var stateJson = state.ToJsonMinified();


                AppFileAPI
                    .RefereeMatchSelect
                    .WriteSearchState(stateJson);
            }
            catch (Exception ex)
            {
                // A failed save is only logged. Closing the view is never blocked.
                ex.WriteToConsole();
            }
        }

        void RestoreStateIfNeeded()
        {
            var stateJson = AppFileAPI
                    .RefereeMatchSelect
                    .ReadSearchState();
            // Nothing is restored if the file read fails or returns no data. The values set by
            // ResetForm stay.
            if (stateJson is not null &&
                stateJson.IsSuccess == true &&
                stateJson.Data is not null)
            {
                var state = new SearchState().FromJson(stateJson.Data);
                if (state is not null)
                {
                    // The DateTime(long) constructor turns the saved ticks back into values. A
                    // saved time of 0 ticks again shows an empty time label.
                    StartDate = new DateTime(state.StartDate);
                    EndDate = new DateTime(state.EndDate);
                    StartTime = new DateTime(state.StartTime);
                    EndTime = new DateTime(state.EndTime);

                    // A saved id that is no longer in the current list keeps the current
                    // selection.
                    SelectedGender = _availableGenders.SingleOrDefault(x => x.Id == state.Gender) ?? SelectedGender;
                    SelectedDivision = _availableDivisions?.SingleOrDefault(x => x.Id == state.SelectedDivision) ?? SelectedDivision;

                    OnlyAccessible = state.OnlyAccessible;
                    OnlyNoAbsence = state.OnlyNoAbsence;

                    // Goes through UpdateDistanceInput, so the text field shows the restored
                    // distance as well.
                    UpdateDistanceInput(state.Distance.ToString());
                }
            }
        }

        /// <summary>
        /// Runs once per view, from the first resume. Gender and division lists must be loaded
        /// before ResetForm reads them. The distance settings must be loaded before
        /// InitPageHeaderItems builds the distance control text.
        /// </summary>
        async void InitialDataLoad()
        {
            if (_availableGenders.NullOrEmpty())
            {
                await GetGenders();
            }
            await GetDivisionsImpl();
            await GetSearchDistanceSettingsImpl();

            InitPageHeaderItems();
            ResetForm();

            // Section 0 is always the search form. ShowSearchResult reuses SectionedListItems[0]
            // and adds results after it.
            SectionedListItems = new List<List<ListItemModel>>
            {
                /* Search form */
                new List<ListItemModel>
                {
                    new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
                        TileConfiguration = SearchFormConfiguration
                    }
                }
            };

            SelectedGender = _availableGenders[0];

            GetPageTutorial();
            // The saved search is restored only after this 250 ms pause, once the form list has
            // been assigned.
            await Task.Delay(250);
            RestoreStateIfNeeded();
        }

        void ShowSearchResult()
        {
            // Rebuilds the whole list: the existing form section, then a header row, then the
            // results.
            var sectionedListItems = new List<List<ListItemModel>>
            {
                SectionedListItems[0], // Search form

                /* Results */
                new List<ListItemModel>
                {
                    new ListItemModel
                    {
                        Payload = "Træk ned for at søge igen",
                        CellIdentifier = TileIdentifier.ContentViewHeaderWithText.ToString(),
                        Extras = new ListItemTileConfiguration(TileIdentifier.ContentViewHeaderWithText) 
                        {
                            TileBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                            CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                            UnderlyingViewModelProviderId = RuntimeID
                        }
                    }
                }
            };

            // Groups the matches by their MatchDate property into month-and-year sections.
            var items = ListItemModelFactory.Wrap(SelectableMatches, "MatchDate", TileIdentifier.MatchProgramRefereeSelect, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
            items.Flatten()
                .ForEach(x =>
                {
                    // Not used further in this loop. Each item only gets its colours set.
                    var referee = (RefereeMatchSelect)x.Payload;
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.MatchProgramRefereeSelect) 
                    {
                        CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        DateViewTextColor = StyleManager.AppColor.White.ColorInfo,
                    };
                    x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                    {
                        BarColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo,
                        TextColorInfo = StyleManager.AppColor.White.ColorInfo
                    };
                });

            // When the wrap produced no sections, a single no-data section is shown instead, so a
            // search always shows some result area.
            if (!items.NotNullAndAny())
            {
                items = ListItemModelFactory.NoDataDescription.SectionedList("Der blev ikke fundet nogle kampe", backgroundColor: TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.ColorInfo);
            }

            sectionedListItems.AddRange(items);

            BottomContentBackgroundColorOverride = StyleManager.AppColor.BackgroundRed.ColorInfo;
            SectionedListItems = sectionedListItems;

            // RaiseAndSetIfChanged only notifies on change. Setting true and then null makes
            // observers see a change after every search, even when true was the last value.
            SearchResultUpdated = true;
            SearchResultUpdated = null;
            RequestScrollContentToTop();
        }

        void UpdateDistanceInput(string input)
        {
            // Whitespace-only or empty input means "use the default". For example, "" with the
            // constructor defaults gives 100.
            if (input.HasVisibleCharacters())
            {
                SearchDistance = input.ToInt();
            }
            else
            {
                SearchDistance = _defaultSearchDistance;
            }

            // Writes the normalised number back, so the field shows what will be searched.
            UpdateSearchFormTextInputValue("distance", SearchDistance);
        }

        async void BeginUpdateMatchSelect(RefereeMatchSelect refMatch)
        {
            DBReturnStatus status = null;
            ShowHudSpinner();

            try
            {   
                // IsSelected picks the flow: a match already selected is offered for sign-off, and
                // any other match for sign-on.
                if (refMatch.IsSelected)
                {
                    // Delete
                    status = await RefereeAPI.GetInitialRefereeMatchDeleteCheck(AuthorizationUtils.LocalPerson.ID, refMatch.MatchId, refMatch.PoolId);
                    // The spinner is dismissed before either the dialog or the alert appears.
                    DismissHud();

                    if (status.IsSuccess)
                    {
                        _updateInteraction = new UpdateDialogViewInteraction(refMatch, status.MessageText);
                        // The dialog runs the delete only when the user confirms. Until then
                        // nothing changes on the server.
                        _updateInteraction.OnSubmit = new System.SSAction("Ja, afmeld mig!", param => DeleteMatchSelect(refMatch));
                        StartViewInteraction(_updateInteraction);
                    }
                    else
                    {
                        ShowAlertDialog(status.MessageText, TXT.Info, TXT.Ok);
                    }
                }
                else
                {
                    // Insert
                    status = await RefereeAPI.GetInitialRefereeMatchSelectCheck(AuthorizationUtils.LocalPerson.ID, refMatch.MatchId, refMatch.PoolId);
                    DismissHud();

                    if (status.IsSuccess)
                    {
                        double drivingDistanceToStadium = 0;
                        // The check may return the driving distance in ExtraReturnObj. Anything
                        // that is not a double leaves the dialog value at 0.
                        if (status.ExtraReturnObj is double d)
                        {
                            drivingDistanceToStadium = d;
                        }
                        _updateInteraction = new UpdateDialogViewInteraction(refMatch, status.MessageText, drivingDistanceToStadium);
                        _updateInteraction.OnSubmit = new System.SSAction("Ja, påsæt mig!", param => InsertMatchSelect(refMatch));
                        StartViewInteraction(_updateInteraction);
                    }
                    else
                    {
                        ShowAlertDialog(status.MessageText, TXT.Info, TXT.Ok);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
                /* Dismiss and Alert */
                DismissHud();
                // Any exception from the check, including a null status, ends here with a generic
                // retry-later alert.
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        async void InsertMatchSelect(RefereeMatchSelect refMatch)
        {
            try
            {
                ShowHudSpinner();
                var response = await RefereeAPI.InsertRefereeMatchSelect(AuthorizationUtils.LocalPerson.ID, refMatch.MatchId, refMatch.PoolId, refMatch.HasAbsence, refMatch.IsAccessible);
                DismissHud();

                if (response.IsSuccess)
                {
                    // Closes the confirmation dialog opened in BeginUpdateMatchSelect.
                    // _updateInteraction still refers to it at this point.
                    _updateInteraction.Exit?.Invoke();
                    await AwaitAlertDialog(response.MessageText, TXT.Info, TXT.Ok);
                    await Task.Delay(150);
                    // Only the local row is flipped and the list reloaded; the search is not run
                    // again. The short delay lets the dialog and alert close first.
                    refMatch.IsSelected = true;
                    RequestListReload();
                }
                else
                {
                    ShowAlertDialog(response.MessageText, TXT.Info, TXT.Ok);
                }

            }
            catch (Exception ex)
            {
                // The exception is handled here, as an async void method cannot pass it to
                // the caller that triggered the submit.
                ex.WriteToConsole();
                DismissHud();
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        async void DeleteMatchSelect(RefereeMatchSelect refMatch)
        {
            try
            {
                ShowHudSpinner();
                var response = await RefereeAPI.DeleteRefereeMatchSelect(AuthorizationUtils.LocalPerson.ID, refMatch.MatchId, refMatch.PoolId, AuthorizationUtils.LocalUser.UserID);
                DismissHud();

                if (response.IsSuccess)
                {
                    _updateInteraction.Exit?.Invoke();
                    // Unlike insert, a successful delete shows no confirmation alert, only the
                    // same pause and reload.
                    await Task.Delay(150);
                    refMatch.IsSelected = false;
                    RequestListReload();
                }
                else
                {
                    ShowAlertDialog(response.MessageText, TXT.Info, TXT.Ok);
                }
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
                DismissHud();
                ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
            }
        }

        async Task<List<DivisionDTO>> GetDivisionsImpl()
        {
            try
            {
                var division = await ServiceAPI.Division.GetDivisions();
                if (division.Item1)
                {
                    // A sentinel "all ages" entry with Id -1 is put at the front of the list the
                    // service returned. This Id is later sent unchanged as the division filter.
                    division.Item2.Insert(0, new ()
                    {
                        Id = -1,
                        Name = TXT.Get("all", "ages"),
                    });
                    AvailableDivisions = division.Item2;
                    SelectedDivision = AvailableDivisions[0];
                }
                else
                {
                    // On failure the list becomes empty and SelectedDivision keeps its previous
                    // value, which may be null.
                    AvailableDivisions = new();
                    AlreTor.BLL.RxUI.RxInteraction.Command.ShowToast(division.Item3);
                }

                // On success this picks the same entry as the line above it. On failure the list
                // is empty, so nothing changes.
                var div = AvailableDivisions.FirstOrDefault();
                if (div is not null)
                {
                    SelectedDivision = div;
                }

                return AvailableDivisions;
            }
            catch
            {
                // On an exception AvailableDivisions is left as it was, not replaced, and only the
                // caller gets an empty list.
                return new();
            }
        }

        public async Task<List<RefereeMatchSelect>> GetSelectableMatchesImpl()
        {
            try
            {
                // A running search has a spinner, so a second tap returns null at once instead of
                // sending a second request.
                if (_searchSpinnerViewModel is not null)
                {
                    return null;
                }

                /* Check search distance */
                if (SearchDistance > _maxSearchDistance)
                {
                    UpdateDistanceInput(_maxSearchDistance.ToString());
                }

                // The throttle is created before the request and awaited before the spinner is
                // dismissed.
                var waitMs = 850d;
                var throttle = Throttle.Initialize(waitMs);

                _searchSpinnerViewModel = StartHudSpinner(_searchSpinnerText ?? "Søger efter kampe");

                var response = await RefereeAPI.GetListRefereeMatchSelectSearch(
                    Lib.AppResources.GetCurrentPersonID(),
                    OnlyAccessible,
                    OnlyNoAbsence,
                    SearchDistance.Clamp(0, _maxSearchDistance),
                    SelectedGender?.Id >= 0 ? SelectedGender.Id : null,
                    SelectedDivision.Id,
                    StartDate,
                    EndDate,
                    StartTime,
                    EndTime);

                await throttle.Finalize();
                _searchSpinnerViewModel.Dismiss();
                // Clearing the field lifts the guard at the top for the next search.
                _searchSpinnerViewModel = null;

                if (response.Parsed && !response.NullResponse)
                {
                    SelectableMatches = response.Data;
                }
                else
                {
                    // An unparsed or null response is treated as "no matches", so the no-data
                    // section is shown.
                    SelectableMatches = new List<RefereeMatchSelect>();
                }

                ShowSearchResult();

                return SelectableMatches;
            }
            catch
            {
                // Clears the guard after a failure so later searches are not blocked. The result
                // list is left unchanged.
                _searchSpinnerViewModel?.Dismiss();
                _searchSpinnerViewModel = null;
                return new();
            }
        }

        async Task<RefereeMatchSelectInitial> GetSearchDistanceSettingsImpl()
        {
            try
            {
                var response = await RefereeAPI.GetInitialRefereeMatchSelect(Lib.AppResources.GetCurrentPersonID());
                // Only a parsed response with a payload replaces the limits. Otherwise the
                // constructor values stay and null is returned.
                if (response.Parsed && response.Single is not null)
                {
                    _maxSearchDistance = response.Single.MaxDistance;
                    _defaultSearchDistance = response.Single.DefaultDistance;
                    _searchSpinnerText = response.Single.SpinnerText;
                    return response.Single;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        void PickDate(DateTime initialValue, Action<DateTime> onChanged)
        {
            RequestDatePickerSheet(TXT.PickDate, initialValue);

            // Date and time pickers share this one callback. Each request replaces it, so only the
            // latest picker's handler receives the chosen value.
            OnDateTimePickerSheetValueChanged = (DateTime dateTime) =>
            {
                onChanged(dateTime);
            };
        }

        void PickTime(DateTime initialValue, Action<DateTime> onChanged)
        {
            RequestTimePickerSheet(TXT.PickTime, initialValue);

            OnDateTimePickerSheetValueChanged = (DateTime dateTime) =>
            {
                onChanged(dateTime);
            };
        }

        void PickDivision()
        {
            var items = new List<PickerSheetListItemModel>();

            // Each sheet item carries its DivisionDTO as Payload, and selecting it assigns that
            // object back through the SelectedDivision setter.
            _availableDivisions.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel 
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object a) =>
                    {
                        var sheetItem = (PickerSheetListItemModel)a;
                        SelectedDivision = (DivisionDTO)sheetItem.Payload;
                    }
                });
            });

            // The preselected row is found with ==. If the current division is not in the list,
            // FindIndex returns -1.
            RequestPickerSheet(TXT.Get("pick", "age_group"), items.ToArray(), _availableDivisions.FindIndex(x => x == _selectedDivision));
        }

        void HandlePickGender(PersonGender gender)
        {
            SelectedGender = gender;
        }

        /// <summary>
        /// Holds the data for the confirmation dialog. OnSubmit is set by BeginUpdateMatchSelect
        /// and starts the insert or delete.
        /// </summary>
        public class UpdateDialogViewInteraction : FootballDialogViewInteraction
        {
            public RefereeMatchSelect RefMatch { get; private set; }
            public string InfoText { get; private set; }
            public double DrivingDistanceToStadium { get; private set; }
            public System.SSAction OnSubmit { get; set; }

            /// <summary>
            /// Used for sign-off, where no driving distance is shown, so the distance is 0.
            /// </summary>
            public UpdateDialogViewInteraction(RefereeMatchSelect refMatch, string infoText) : this(refMatch, infoText, 0)
            { }

            public UpdateDialogViewInteraction(RefereeMatchSelect refMatch, string infoText, double drivingDistanceToStadium) : base()
            {
                RefMatch = refMatch;
                InfoText = infoText;
                DrivingDistanceToStadium = drivingDistanceToStadium;
                // The title is chosen once from IsSelected at construction. It matches the flow
                // BeginUpdateMatchSelect picked from the same flag.
                DialogTitle = refMatch.IsSelected ?
                                "Afmelding af " + TXT.Get("referee_match_select_match") :
                                "Påsætning af " + TXT.Get("referee_match_select_match");
            }
        }

        /// <summary>
        /// The JSON shape written by SaveState and read by RestoreStateIfNeeded. The dates and
        /// times are DateTime ticks, and Gender and SelectedDivision are ids matched against the
        /// loaded lists.
        /// </summary>
        [Newtonsoft.Json.JsonObject]
        public class SearchState
        {
            public long StartDate { get; set; }
            public long EndDate { get; set; }
            public long StartTime { get; set; }
            public long EndTime { get; set; }
            public int Gender { get; set; }
            public int Distance { get; set; }
            public int SelectedDivision{ get; set; }
            public bool OnlyAccessible { get; set; }
            public bool OnlyNoAbsence { get; set; }
        }
    }
}
