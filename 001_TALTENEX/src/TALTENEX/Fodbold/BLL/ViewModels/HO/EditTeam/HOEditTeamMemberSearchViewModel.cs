/*
 * Drives a screen for finding members and adding them to the team passed to the constructor.
 * InitTiles runs GetClubCoopList, which selects the first cooperating club and calls
 * UpdateDepartmentsAndTeams; that loads department and team lists for the selected club, then
 * UpdateSearchConfig rebuilds the search form and ShowSearchResult renders the whole list. The
 * search button runs SearchMembers with the current selections. Each result row has a plus button
 * that runs InsertTeamMember, which removes that member from Members and re-renders the list.
 * Picker callbacks change the selections and update the matching dropdown text in place on the
 * current _searchFormConfiguration.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam
{
    public class HOEditTeamMemberSearchViewModel : HOViewModelBase
    {
        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// Replaced on every UpdateSearchConfig call. The picker callbacks null-check it, but
        /// UpdateYearFromToControl, ResetSearchForm and SearchMembersImpl use it directly, so they
        /// rely on UpdateSearchConfig having run at least once.
        /// </summary>
        private FormListItemTileConfiguration _searchFormConfiguration;

        private string _nameSearchText;
        public string NameSearchText
        {
            get => _nameSearchText;
            set => this.RaiseAndSetIfChanged(ref _nameSearchText, value);
        }

        private List<ClubModel> _coopClubs;
        public List<ClubModel> CoopClubs
        {
            get => _coopClubs;
            set => this.RaiseAndSetIfChanged(ref _coopClubs, value);
        }

        private List<KOClubDepartment> _departments;
        public List<KOClubDepartment> Departments
        {
            get => _departments;
            set => this.RaiseAndSetIfChanged(ref _departments, value);
        }

        private List<KOClubTeam> _teams;
        public List<KOClubTeam> Teams
        {
            get => _teams;
            set => this.RaiseAndSetIfChanged(ref _teams, value);
        }

        private List<MemberModel> _memebers;
        public List<MemberModel> Members
        {
            get => _memebers;
            set => this.RaiseAndSetIfChanged(ref _memebers, value);
        }

        private ClubModel _selectedCoopClub;
        public ClubModel SelectedCoopClub
        {
            get => _selectedCoopClub;
            set => this.RaiseAndSetIfChanged(ref _selectedCoopClub, value);
        }

        private KOClubDepartment _selectedDepartment;
        public KOClubDepartment SelectedDepartment
        {
            get => _selectedDepartment;
            set => this.RaiseAndSetIfChanged(ref _selectedDepartment, value);
        }

        private KOClubTeam _selectedTeam;
        public KOClubTeam SelectedTeam
        {
            get => _selectedTeam;
            set => this.RaiseAndSetIfChanged(ref _selectedTeam, value);
        }

        /// <summary>
        /// 0 means no lower bound. The year picker clamps negative results to 0, and
        /// UpdateYearFromToControl shows no "Fra" part for 0.
        /// </summary>
        private int _selectedYearFrom;
        public int SelectedYearFrom
        {
            get => _selectedYearFrom;
            set => this.RaiseAndSetIfChanged(ref _selectedYearFrom, value);
        }

        private int _selectedYearTo;
        public int SelectedYearTo
        {
            get => _selectedYearTo;
            set => this.RaiseAndSetIfChanged(ref _selectedYearTo, value);
        }

        /// <summary>
        /// Each of these commands is an expression-bodied property, so every read builds a new
        /// ReactiveCommand instance. No execution state carries over from one read to the next.
        /// </summary>
        public ReactiveCommand<Unit, List<ClubModel>> GetClubCoopList =>
            ReactiveCommand.CreateFromTask(_ => GetClubCoopListImpl());

        public ReactiveCommand<ClubModel, List<KOClubDepartment>> GetDepartmentList =>
            ReactiveCommand.CreateFromTask<ClubModel, List<KOClubDepartment>>(GetDepartmentListImpl);

        public ReactiveCommand<ClubModel, List<KOClubTeam>> GetTeamList =>
            ReactiveCommand.CreateFromTask<ClubModel, List<KOClubTeam>>(GetTeamListImpl);

        public ReactiveCommand<Unit, List<MemberModel>> SearchMembers =>
            ReactiveCommand.CreateFromTask(_ => SearchMembersImpl());

        public ReactiveCommand<MemberModel, DBReturnStatus> InsertTeamMember =>
            ReactiveCommand.CreateFromTask<MemberModel, DBReturnStatus>(InsertTeamMemberImpl);
        
        /// <summary>
        /// Suppresses the "no results" notice on the first render of the list, which happens before
        /// any search has run. ShowSearchResult clears it at the end of every call.
        /// </summary>
        private bool _firstSearch = true;

        public HOEditTeamMemberSearchViewModel(HOTeamDTO hoTeam)
        {
            this.HOTeam = hoTeam;
            // Registers this instance under RuntimeID. The result rows set
            // UnderlyingViewModelProviderId to the same RuntimeID, which lets them refer back to
            // this view model.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        /// <summary>
        /// On a non-null response, selects the first cooperating club and starts the department and
        /// team reload, which ends by building the form. On null, both the list and the selection
        /// are cleared, and nothing reloads or builds the form.
        /// </summary>
        private async Task<List<ClubModel>> GetClubCoopListImpl()
        {
            IsBusy = true;
            List<ClubModel> response = await ClubAPI.GetClubCoopList(HOTeam.ClubGUID, HOTeam.Id);
            IsBusy = false;
            if (response != null)
            {
                CoopClubs = response;
                SelectedCoopClub = CoopClubs.FirstOrDefault();
                // UpdateDepartmentsAndTeams is async void, so this method returns and the command
                // completes before the department and team lists have arrived.
                UpdateDepartmentsAndTeams();
            }
            else
            {
                CoopClubs = null;
                SelectedCoopClub = null;
            }

            return response;
        }

        /// <summary>
        /// A null club means the home club (HOTeam.ClubGUID). A club flagged
        /// NoTeamTournamentCooperation gets an empty list without calling the API. Otherwise KOId
        /// must parse as a Guid, or Guid.Parse throws.
        /// </summary>
        private async Task<List<KOClubDepartment>> GetDepartmentListImpl(ClubModel club)
        {
            Guid clubGuid = HOTeam.ClubGUID;
            if (club != null)
            {
                if (club.NoTeamTournamentCooperation)
                {
                    Departments = new List<KOClubDepartment>();
                    SelectedDepartment = null;
                    return new List<KOClubDepartment>();
                }

                clubGuid = Guid.Parse(club.KOId);
            }

            List<KOClubDepartment> response = await ClubAPI.GetKOClubDepartmentList(clubGuid, HOTeam.SportId);
            if (response != null)
            {
                Departments = response;
                // The selection is cleared because a previous department belongs to the previously
                // selected club. A null response leaves both Departments and the selection as they
                // were.
                SelectedDepartment = null;
            }

            return response;
        }

        /// <summary>
        /// Uses the same club resolution as GetDepartmentListImpl: a null club means the home club,
        /// and a flagged club yields an empty list without an API call. A null response leaves
        /// Teams and SelectedTeam unchanged.
        /// </summary>
        private async Task<List<KOClubTeam>> GetTeamListImpl(ClubModel club)
        {
            Guid clubGuid = HOTeam.ClubGUID;
            if (club != null)
            {
                if (club.NoTeamTournamentCooperation)
                {
                    Teams = new List<KOClubTeam>();
                    SelectedTeam = null;
                    return new List<KOClubTeam>();
                }

                clubGuid = Guid.Parse(club.KOId);
            }

            List<KOClubTeam> response = await ClubAPI.GetKOClubTeamList(clubGuid, HOTeam.SportId);
            if (response != null)
            {
                Teams = response;
                SelectedTeam = null;
            }

            return response;
        }

        /// <summary>
        /// Turns the current selections into search arguments and sorts the result by first name,
        /// then last name. A null response leaves Members unchanged, but the form is still rebuilt
        /// and the list is still re-rendered.
        /// </summary>
        private async Task<List<MemberModel>> SearchMembersImpl()
        {
            IsBusy = true;

            int teamId = HOTeam.Id;
            Guid clubGuidHome = HOTeam.ClubGUID;
            // With no cooperating club selected, both club arguments carry the home club's Guid.
            // Department and team fall back to 0, and the name falls back to an empty string.
            Guid clubGuidCoop = SelectedCoopClub != null ? Guid.Parse(SelectedCoopClub.KOId) : HOTeam.ClubGUID;
            int departmentId = SelectedDepartment != null ? SelectedDepartment.Id : 0;
            int teamDbId = SelectedTeam != null ? SelectedTeam.Id : 0;
            string name = NameSearchText ?? "";
            int yearFrom = SelectedYearFrom;
            int yearTo = SelectedYearTo;
            List<MemberModel> response = await TeamMember.GetMemberSearch(teamId, clubGuidHome, clubGuidCoop, departmentId,
                teamDbId, name, yearFrom, yearTo);
            IsBusy = false;
            if (response != null)
            {
                // Sorting reads x.Person, so every returned member must have a Person.
                Members = response.OrderBy(x => x.Person.FirstName)
                    .ThenBy(x => x.Person.LastName).ToList();
            }
            
            // Hide search and show result
            _searchFormConfiguration.ExpandableState = ExpandableState.Collapsed;
            // Passing true makes the freshly built form get ToggleExpandebleState.
            // UpdateSearchConfig then re-renders the list, which now includes the new Members.
            UpdateSearchConfig(true);

            return response;
        }

        /// <summary>
        /// The finally block resets IsBusy on every exit, including the two early returns and any
        /// exception. A null response shows the generic error and returns the status from
        /// FromNullResponse. A failed status shows the server's MessageText.
        /// </summary>
        private async Task<DBReturnStatus> InsertTeamMemberImpl(MemberModel member)
        {
            IsBusy = true;
            try
            {
                Throttle throttle = Throttle.Initialize(1000);
                DBReturnStatus response = await TeamMember.InsertTeamMember(HOTeam.Id, HOTeam.ClubGUID, member.MemberId,
                    member.ClubId, member.Person.Id, AuthorizationUtils.LocalUser.UserID);
                await throttle.Finalize();
                if (response == null)
                {
                    ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                    return DBReturnStatus.FromNullResponse();
                }

                if (!response.IsSuccess)
                {
                    ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
                    return response;
                }

                ShowToast($"{member.Person.FirstName} er nu tilføjet holdet");
                // Removing the member and re-rendering at once rebuilds the rows. This keeps each
                // row's index (row minus 2) lined up with Members after the list shrinks.
                Members.Remove(member);
                ShowSearchResult();
                // Posts true under "HOEditTeamMemberListIsDirty" so that a subscriber to that key
                // can learn the team's member list has changed.
                RxMessageBus.SendMessage(true, "HOEditTeamMemberListIsDirty");
                return response;
            }
            finally
            {
                IsBusy = false;
            }
        }

        #region View model abstract methods

        /// <summary>
        /// The header is built only on the first resume. InitPageHeaderItems also returns early if
        /// PageHeaderItems is already set.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// Builds two header tiles: a dynamic header with the club logo, which falls back to
        /// "ClubLogoDummy", a title and the team name as one text row; then a gray content-view
        /// header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            var headerItems = new List<TileModel>();
            DynamicHeaderConfiguration dynamicHeaderConfiguration = new DynamicHeaderConfiguration()
            {
                TopImage = new ImageReference(HOTeam.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl,
                    "ClubLogoDummy"),
                Title = "Tilføj spiller", // We are adding a new player to the team
                TextRows = new List<TextRow>()
                {
                    new TextRow(HOTeam.Name ?? "", StyleManager.AppFont.Body.Size, SystemFontWeight.Regular,
                        StyleManager.AppColor.FootballBlack.ColorInfo)
                }
            };
            TileModel dynamicHeaderTile = new TileModel()
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(), Extras = dynamicHeaderConfiguration
            };
            headerItems.Add(dynamicHeaderTile);
            TileModel contentHeaderTile = new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            };
            headerItems.Add(contentHeaderTile);

            PageHeaderItems = headerItems;
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. The club list, the departments and
        /// teams, and finally the form appear as each awaited step completes.
        /// </summary>
        public async void InitTiles()
        {
            await GetClubCoopList.Execute();
        }
        #endregion

        /// <summary>
        /// Builds controls in this order: a coop-club dropdown, then department and team dropdowns
        /// or an info box, then the name input, the year-range dropdown and the reset/search
        /// buttons. Example: with exactly one cooperating club that is flagged
        /// NoTeamTournamentCooperation, there is no club dropdown and showDepartmentsAndTeams stays
        /// true. The department and team dropdowns therefore appear with empty lists.
        /// </summary>
        private void UpdateSearchConfig(bool isSearch = false)
        {
            var config = new List<IControlConfiguration>();
            
            bool showDepartmentsAndTeams = true;
            if (CoopClubs.NotNullAndAny() && CoopClubs.Count > 1)
            {
                config.Add(CreateDropdownButtonConfiguration("coopClubs", TXT.Get("club"), SelectedCoopClub != null ? SelectedCoopClub.Name : TXT.NotChosen, PickCoopClub));
                // SelectedCoopClub is expected to be non-null here. GetClubCoopListImpl and
                // ResetSearchForm set it to the first entry of a non-empty list, and PickCoopClub
                // assigns only list entries.
                if (SelectedCoopClub.NoTeamTournamentCooperation)
                {
                    showDepartmentsAndTeams = false;
                }
            }
            
            if (showDepartmentsAndTeams)
            {
                config.AddMany(CreateDropdownButtonConfiguration("department", TXT.Get("department"), SelectedDepartment != null ? SelectedDepartment.Name : TXT.NotChosen, PickDepartment),
                    CreateDropdownButtonConfiguration("team", TXT.Get("team"), SelectedTeam != null ? SelectedTeam.Name : TXT.NotChosen, PickTeam));
            }
            else
            {
                config.Add(CreateInfoBoxTileConfiguration("noTeamTournamentCooperation", SelectedCoopClub.NoTeamTournamentCooperationInfoText, false));
            }

            config.AddMany(CreateTextInputConfiguration("name", TXT.Get("name"), NameSearchText, TXT.Get("name"), 
                    isEnabled: true, onChanged: input =>
                    {
                        // Writes the field directly, so typing raises no property-changed
                        // notification. The value is also mirrored into the current form's "name"
                        // control.
                        _nameSearchText = input;
                        UpdateFormTextInputValue(_searchFormConfiguration, "name", input);
                    }), 
                CreateDropdownButtonConfiguration("yearRange", "Årgang fra og til", "", PickYearRange),
                CreateButtonGroup("buttonGroup",
                    resetAction: ResetSearchForm,
                    submitAction: () =>
                    {
                        // The returned observable is subscribed because ReactiveUI's Execute does
                        // not run the command until something subscribes.
                        SearchMembers.Execute().Subscribe();
                    },
                    resetButtonText: TXT.Reset,
                    submitButtonText: TXT.Search,
                    resetColorStyle: ButtonConfiguration.ColorStyle.BlackGhost,
                    submitColorStyle: ButtonConfiguration.ColorStyle.Primary));
            
            // The form is built with ExpandableState.Expanded every time. A collapsed state set on
            // the previous configuration does not carry over, because that object is replaced.
            _searchFormConfiguration = CreateFormConfiguration("Søgning", true, config.ToArray());
            _searchFormConfiguration.ExpandableState = ExpandableState.Expanded;
            if (isSearch)
            {
                _searchFormConfiguration.ToggleExpandebleState = isSearch;
            }

            ShowSearchResult();
        }

        /// <summary>
        /// Clears the name in the current form, resets the cooperating club to the first entry (or
        /// null) and sets department, team and years to "none". It updates the year label and
        /// clears Members. The form is rebuilt immediately, and again once the async department and
        /// team reload finishes.
        /// </summary>
        private void ResetSearchForm()
        {
            UpdateFormTextInputValue(_searchFormConfiguration, "name", "");
            NameSearchText = null;
            if (CoopClubs.NotNullAndAny())
            {
                SelectedCoopClub = CoopClubs.First();
            }
            else
            {
                SelectedCoopClub = null;
            }

            SelectedDepartment = null;
            SelectedTeam = null;
            SelectedYearFrom = 0;
            SelectedYearTo = 0;
            UpdateYearFromToControl();
            UpdateDepartmentsAndTeams();

            Members = null;
            UpdateSearchConfig();
        }

        /// <summary>
        /// Rows 0 and 1 are always the help info box and the search form, and member rows follow
        /// from row 2. With no members, the "no results" item is added only after the first render.
        /// </summary>
        private void ShowSearchResult()
        {
            var listItems = new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = "Hvis du ikke kan finde spilleren, kan du prøve at ændre dine indstillinger i filteret. Hvis personen stadig ikke vises, kan det skyldes, at klubben endnu ikke har oprettet vedkommende. I så fald bør du kontakte klubben direkte.",
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                },
                ListItemModelFactory.Create(TileIdentifier.FormListItem, _searchFormConfiguration)
            };
            if (Members.NotNullAndAny())
            {
                // Starts at 2 to skip the info box and the form. Each accessory is bound to its
                // own row index.
                int row = 2;
                Members.ForEach(member =>
                {
                    var memberConfig = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID,
                        LeftSideImageShape = Shape2D.Circle,
                        LeftSideImageLeftMargin = 15,
                        LeftSideImage = new ImageReference(member.Person.ImageUrl,
                            ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                        LeftSideImageSize = StyleManager.Dimension.Images.PersonList,
                        LabelLeftSideMargin = 0,
                        TitleFontSize = StyleManager.AppFont.Body.Size
                    };

                    // An embedded plus icon tinted green serves as the add button on each row.
                    ImageReference hoPlus = new ImageReference("HO_Plus", ImageReference.ReferenceType.EmbeddedResource,
                        StyleManager.AppColor.AppleGreen.ColorInfo);
                    ListItemAccessoryConfiguration addPlayerButton =
                        ListItemAccessoryConfiguration.ImageButtonAccessory(hoPlus, IndexPath.FromRow(row), ip =>
                        {
                            // Converts the row back to a list index. Example: the third member
                            // sits at row 4, and 4 minus 2 gives Members[2].
                            var memberToAdd = Members[ip.Row - 2];
                            InsertTeamMember.Execute(memberToAdd).Subscribe();
                        });
                    listItems.Add(new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = memberConfig,
                        Title = member.Person.FullName(),
                        ShowChevron = false,
                        Payload = member,
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            IgnoreTitle = true
                        },
                        RightAccessories = new[]
                        {
                            addPlayerButton
                        }
                    });
                    row++;
                });
            }
            else if (!_firstSearch)
            {
                listItems.Add(ListItemModelFactory.NoDataDescription.Item("Din søgning gav ingen resultater."));
            }

            _firstSearch = false;
            FlatListItems = listItems;
        }

        /// <summary>
        /// Fetches departments and then teams one after the other for the selected cooperating
        /// club, or the home club if none is selected. IsBusy stays true across both fetches. It
        /// then rebuilds the form so the dropdowns show the cleared department and team selections.
        /// </summary>
        private async void UpdateDepartmentsAndTeams()
        {
            IsBusy = true;
            await GetDepartmentList.Execute(SelectedCoopClub);
            await GetTeamList.Execute(SelectedCoopClub);
            IsBusy = false;
            UpdateSearchConfig();
        }

        #region Picker sheets

        /// <summary>
        /// The dropdown that opens this picker is built only when CoopClubs has more than one
        /// entry. Choosing a club updates the dropdown text in place and reloads departments and
        /// teams, which clears their selections and rebuilds the form.
        /// </summary>
        private void PickCoopClub()
        {
            var items = new List<PickerSheetListItemModel>();
            _coopClubs?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                        SelectedCoopClub = (ClubModel)item.Payload;
                        var formControl = _searchFormConfiguration?.GetDropdownButtonConfiguration("coopClubs");
                        formControl?.With(b =>
                        {
                            b.Info.Text = SelectedCoopClub.Name;
                            b.Info.OnUpdated?.Invoke(b.Info);
                        });
                        UpdateDepartmentsAndTeams();
                    }
                });
            });
            RequestPickerSheet(TXT.Get("pick", "coop_club"), items.ToArray(),
                Array.FindIndex(_coopClubs.ToArray(), x => x.Id == _selectedCoopClub?.Id).Clamp(0, int.MaxValue));
        }

        /// <summary>
        /// Item 0 is "not chosen", so each department sits one position later than in _departments.
        /// Choosing an item only sets SelectedDepartment and the dropdown text; the choice is used
        /// at the next search.
        /// </summary>
        private void PickDepartment()
        {
            var items = new List<PickerSheetListItemModel>()
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.Get("not_chosen"),
                    ItemSelected = (x) =>
                    {
                        SelectedDepartment = null;
                        var formControl = _searchFormConfiguration?.GetDropdownButtonConfiguration("department");
                        if (formControl == null)
                        {
                            return;
                        }

                        formControl.With(a =>
                        {
                            a.Info.Text = TXT.NotChosen;
                            a.Info.OnUpdated?.Invoke(a.Info);
                        });
                    }
                }
            };
            _departments?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                        SelectedDepartment = (KOClubDepartment)item.Payload;
                        var formControl = _searchFormConfiguration?.GetDropdownButtonConfiguration("department");
                        if (formControl == null)
                        {
                            return;
                        }

                        formControl.With(b =>
                        {
                            b.Info.Text = SelectedDepartment.Name;
                            b.Info.OnUpdated?.Invoke(b.Info);
                        });
                    }
                });
            });
            // Example: if the selection is _departments[2], the initial index is 3. An unmatched
            // selection gives -1, which stays -1 after Clamp(-1, ...) and becomes 0 after adding
            // 1, so "not chosen" is preselected.
            RequestPickerSheet(TXT.Get("pick", "department"), items.ToArray(),
                SelectedDepartment != null
                    ? Array.FindIndex(_departments.ToArray(), x => x.Id == SelectedDepartment.Id).Clamp(-1, int.MaxValue) + 1
                    : 0);
        }

        /// <summary>
        /// Uses the same layout as PickDepartment: "not chosen" at index 0, the teams offset by
        /// one, and an unmatched selection falling back to index 0.
        /// </summary>
        private void PickTeam()
        {
            var items = new List<PickerSheetListItemModel>()
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.Get("not_chosen"),
                    ItemSelected = (x) =>
                    {
                        SelectedTeam = null;
                        var formControl = _searchFormConfiguration?.GetDropdownButtonConfiguration("team");
                        if (formControl == null)
                        {
                            return;
                        }

                        formControl.With(a =>
                        {
                            a.Info.Text = TXT.NotChosen;
                            a.Info.OnUpdated?.Invoke(a.Info);
                        });
                    }
                }
            };
            _teams?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                        SelectedTeam = (KOClubTeam)item.Payload;
                        var formControl = _searchFormConfiguration?.GetDropdownButtonConfiguration("team");
                        if (formControl == null)
                        {
                            return;
                        }

                        formControl.With(b =>
                        {
                            b.Info.Text = SelectedTeam.Name;
                            b.Info.OnUpdated?.Invoke(b.Info);
                        });
                    }
                });
            });
            RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(),
                SelectedTeam != null ? Array.FindIndex(_teams.ToArray(), x => x.Id == SelectedTeam.Id).Clamp(-1, int.MaxValue) + 1 : 0);
        }

        /// <summary>
        /// Both columns list years from the current year down to 1900 in descending order. Each
        /// current year that is 0 goes through ValueIfZero with int.MinValue before it is passed as
        /// that column's initial value.
        /// </summary>
        private void PickYearRange()
        {
            List<int> years = new List<int>();
            for (int i = DateTime.Now.Year; i >= 1900; i--)
            {
                years.Add(i);
            }

            RequestNumericRangePickerSheet("Årgang fra", "Årgang til", years.ToArray(), years.ToArray(),
                _selectedYearFrom.ValueIfZero(int.MinValue), _selectedYearTo.ValueIfZero(int.MinValue), TXT.Ok,
                addNotChosenItem: true);
            // Assigned after the sheet is requested and reassigned on every open, so only the
            // latest handler is used. Clamp turns any negative value into 0, the "no bound" value
            // used by the search and the label.
            OnNumericRangePickerSheetValueChanged = values =>
            {
                SSLogger.Log($"Start: {values.Item1}  End: {values.Item2}");
                SelectedYearFrom = values.Item1.Clamp(0, int.MaxValue);
                SelectedYearTo = values.Item2.Clamp(0, int.MaxValue);

                UpdateYearFromToControl();
            };
        }

        /// <summary>
        /// Builds the year label. For example, from 2005 to 2008 gives "Fra 2005 til 2008", only a
        /// "to" year of 2008 gives "Til 2008", and both years 0 gives an empty label. The label is
        /// changed on the existing control and announced through OnUpdated rather than by
        /// rebuilding the form.
        /// </summary>
        private void UpdateYearFromToControl()
        {
            var formControl = _searchFormConfiguration.GetDropdownButtonConfiguration("yearRange");
            if (formControl != null)
            {
                string value = "";
                if (_selectedYearFrom > 0 && _selectedYearTo > 0)
                {
                    value = $"Fra {_selectedYearFrom} til {_selectedYearTo}";
                }
                else if (_selectedYearFrom > 0)
                {
                    value = $"Fra {_selectedYearFrom}";
                }
                else if (_selectedYearTo > 0)
                {
                    value = $"Til {_selectedYearTo}";
                }

                formControl.Info.Text = value;
                formControl.Info.OnUpdated?.Invoke(formControl.Info);
            }
        }
        #endregion
    }
}
