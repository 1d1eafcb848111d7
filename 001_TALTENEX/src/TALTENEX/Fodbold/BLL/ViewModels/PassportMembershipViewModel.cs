/*
 * Loads the current person's club memberships, club assignments and team assignments through the
 * player and person APIs, then turns them into sectioned list items for the screen. InitData sets
 * the order: clubs first, then both assignment lists, then BuildListItems builds the sections from
 * the stored lists. A reload runs on the first resume, on any resume after IsDirty was set, and
 * whenever a "ResignPlayerClub_Completed" message arrives on the message bus. Membership
 * termination goes to the RequestMembershipTermination callback. Assignment deletion runs through
 * a selectable-list view interaction, which sets IsDirty so the next resume reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Selectable;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using Orientation = AlreTor.BLL.Orientation;
using Assignment = TALTENEX.Fodbold.BLL.Model.Assignment;
using static TALTENEX.Fodbold.BLL.Lib;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PassportMembershipViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the interaction most recently started by EditTeamAssignments or
        /// EditClubAssignments. The OnSelectionChanged callbacks read this field, not a local, to
        /// reach UpdateList, so they act on whichever interaction was assigned last.
        /// </summary>
        private SelectableListViewModel.ViewInteraction _viewInteraction;

        private List<ClubMemberModel> _clubs;
        /// <summary>
        /// Only GetClubsImpl assigns this, and only when the response parsed and was not null. A
        /// failed load keeps the previous list, which is null before the first successful load.
        /// </summary>
        public List<ClubMemberModel> Clubs
        {
            get => _clubs;
            set => this.RaiseAndSetIfChanged(ref _clubs, value);
        }

        private List<ClubAssignment> _clubAssignments;
        /// <summary>
        /// Holds raw entries, and a club can appear in several of them. DistinctClubAssignments
        /// groups them per club for display.
        /// </summary>
        public List<ClubAssignment> ClubAssignments
        {
            get => _clubAssignments;
            set => this.RaiseAndSetIfChanged(ref _clubAssignments, value);
        }

        private List<TeamAssignment> _teamAssignments;
        public List<TeamAssignment> TeamAssignments
        {
            get => _teamAssignments;
            set => this.RaiseAndSetIfChanged(ref _teamAssignments, value);
        }

        /// <summary>
        /// Rebuilt on every get by grouping ClubAssignments by club id. For example, entries (club
        /// 1, "A"), (club 1, "  "), (club 2, "B") give two models: club 1 with [A] and club 2 with
        /// [B]. A blank assignment is dropped, but its club still produces a model, possibly with
        /// an empty Assignments list. Entries with a null Club are ignored.
        /// </summary>
        public List<PersonAssignmentModel> DistinctClubAssignments
        {
            get
            {
                List<PersonAssignmentModel> models = [];

                // Returns an empty list instead of null when there is nothing to group, so
                // AssignmentsSection can call ForEach on it directly.
                if (ClubAssignments.NullOrEmpty())
                {
                    return models;
                }

                // DistinctBy keeps the first entry per club id, so that entry's Club object stands
                // for the club in the model.
                ClubAssignments
                    .Where(x => x.Club != null)
                    .DistinctBy(x => x.Club.Id)
                    .Select(x => x.Club)
                    .ForEach(x =>
                    {
                        // Scans the whole list again for each club and keeps only entries with
                        // visible text. Each name is trimmed, and the entry's own Id is kept for
                        // later deletion.
                        IEnumerable<Assignment> assignments =
                            ClubAssignments
                                .Where(y => y.Club?.Id == x.Id && y.Assignment.HasVisibleCharacters())
                                .Select(y => new Assignment { Id = y.Id, Name = y.Assignment.Trim() });

                        // ToList here runs the deferred query once, before the model is stored.
                        models.Add(new PersonAssignmentModel
                        {
                            ClubAssignment = new ClubAssignmentModel { Club = x, Assignments = assignments.ToList() }
                        });
                    });

                return models;
            }
        }

        /// <summary>
        /// Groups TeamAssignments per team ID in the same way as DistinctClubAssignments, and also
        /// carries a PoolRowName for the team.
        /// </summary>
        public List<PersonAssignmentModel> DistinctTeamAssignments
        {
            get
            {
                List<PersonAssignmentModel> models = [];

                if (TeamAssignments.NullOrEmpty())
                {
                    return models;
                }

                TeamAssignments
                    .Where(x => x.Team != null)
                    .DistinctBy(x => x.Team.ID)
                    .Select(x => x.Team)?
                    .ToList()
                    .ForEach(team =>
                    {
                        // Collects the non-blank, trimmed assignment names for this team, each
                        // keeping the Id of its entry.
                        IEnumerable<Assignment> assignments =
                                TeamAssignments
                                    .Where(x => x.Team?.ID == team.ID && x.Assignment.HasVisibleCharacters())
                                    .Select(x => new Assignment { Id = x.Id, Name = x.Assignment.Trim() });

                        // PoolRowName comes from the first entry for the team, even when that
                        // entry's assignment text was blank and filtered out above.
                        models.Add(new PersonAssignmentModel
                        {
                            TeamAssignment = new TeamAssignmentModel
                            {
                                Team = team,
                                Assignments = assignments.ToList(),
                                PoolRowName = TeamAssignments.FirstOrDefault(x => x.Team?.ID == team.ID)?.PoolRowName
                            }
                        });
                    });

                return models;
            }
        }

        /// <summary>
        /// When true, the next GetAssignmentsImpl call loads nothing and resets the flag, so
        /// exactly one load is skipped. This applies to the call inside InitData as well. No code
        /// here sets it to true.
        /// </summary>
        public bool GetAssignmentsSkipOnce { get; set; }

        /// <summary>
        /// Called by the membership-termination button with that tile's club. If nothing is
        /// assigned, the button does nothing.
        /// </summary>
        public Action<ClubMemberModel> RequestMembershipTermination { get; set; }

        /// <summary>
        /// Returns a short message when there are no clubs. With clubs, it adds that assignments
        /// cannot be edited by the user and that a resignation request may be possible.
        /// </summary>
        public string InfoText
        {
            get
            {
                if (!Clubs.NotNullAndAny())
                {
                    return $"Er du ikke registreret korrekt, så kontakt klubben.";
                }

                return $"Er du ikke registreret korrekt, så kontakt klubben. Klub- eller holdhverv kan du ikke selv rette. Hvis klubben har valgt det til, kan du her anmode om at blive meldt ud.";
            }
        }

        /// <summary>
        /// Each get creates a new command instance, so binding to it and executing it separately
        /// involve different commands.
        /// </summary>
        public ReactiveCommand<Unit, List<ClubMemberModel>> GetClubs
        {
            get => ReactiveCommand.CreateFromTask(_ => GetClubsImpl());
        }
        public ReactiveCommand<Unit, Unit> GetAssignments
        {
            get => ReactiveCommand.CreateFromTask(_ => GetAssignmentsImpl());
        }

        /// <summary>
        /// Registers this instance with ViewModelProvider under RuntimeID. Assignment tiles use the
        /// same id in UnderlyingViewModelProviderId.
        /// </summary>
        public PassportMembershipViewModel()
        {
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            // The message payload is ignored; any completed resignation triggers a full reload.
            valueObservables.Add(
                MessageBus.Current.Listen<List<ClubMemberModel>>("ResignPlayerClub_Completed").Subscribe(x =>
                {
                    InitData();
                }));

            AnalyticsTrackingSegment = TrackingAppSegment.FP;
        }

        /// <summary>
        /// Returns the current Clubs value after the attempt, which is the previous value if the
        /// response failed.
        /// </summary>
        private async Task<List<ClubMemberModel>> GetClubsImpl()
        {
            Response<List<ClubMemberModel>> response = await PlayerAPI.GetPlayerClubs(AppResources.GetCurrentPersonID());
            if (response.Parsed && !response.NullResponse)
            {
                Clubs = response.Data;
            }

            return Clubs;
        }

        /// <summary>
        /// Loads club assignments and then team assignments one after the other, with IsBusy set
        /// for the duration.
        /// </summary>
        private async Task<Unit> GetAssignmentsImpl()
        {
            if (GetAssignmentsSkipOnce)
            {
                GetAssignmentsSkipOnce = false;
                return Unit.Default;
            }

            IsBusy = true;

            await GetPersonClubAssignmentsImpl();
            await GetPersonTeamAssignmentsImpl();

            IsBusy = false;
            return Unit.Default;
        }

        private async Task<List<ClubAssignment>> GetPersonClubAssignmentsImpl()
        {
            Response<List<ClubAssignment>> response = await PersonAPI.GetPersonClubAssignments(AppResources.GetCurrentPersonID());
            if (response.Parsed && !response.NullResponse)
            {
                ClubAssignments = response.Data;
            }

            return ClubAssignments;
        }

        private async Task<List<TeamAssignment>> GetPersonTeamAssignmentsImpl()
        {
            Response<List<TeamAssignment>> response = await PersonAPI.GetPersonTeamAssignments(AppResources.GetCurrentPersonID());
            if (response.Parsed && !response.NullResponse)
            {
                TeamAssignments = response.Data;
            }

            return TeamAssignments;
        }

        /// <summary>
        /// The base class handles the resume first. Data is reloaded only on the first resume or
        /// after an edit marked the view dirty.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (firstResume || IsDirty)
            {
                InitData();
            }
        }

        /// <summary>
        /// Because it is async void, callers cannot await it. The list is rebuilt only after all
        /// three loads finish, and IsDirty is cleared before the rebuild.
        /// </summary>
        public async void InitData()
        {
            await GetClubsImpl();
            await GetAssignmentsImpl();

            IsDirty = false;
            BuildListItems();
        }

        /// <summary>
        /// Section 0 is always the info box. Memberships, club assignments and team assignments
        /// follow in that order, each only if its source list has entries. Section indexes
        /// therefore shift. With no clubs but both assignment lists filled, club assignments become
        /// section 1 and team assignments section 2. The assignment button reads items back through
        /// these indexes.
        /// </summary>
        private void BuildListItems()
        {
            List<List<ListItemModel>> sectionedListItems =
            [
                // Section 0
                new List<ListItemModel>() { new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                        Payload = InfoText,
                        TileConfiguration = new InfoBoxTileConfiguration( TileIdentifier.InfoBoxTileView )
                    }
                }
            ];

            if (Clubs.NotNullAndAny())
            {
                sectionedListItems.Add(ClubMembershipsSection());
            }

            // The check is on the raw list, so entries that all lack a Club still add a section,
            // which is then empty.
            if (ClubAssignments.NotNullAndAny())
            {
                sectionedListItems.Add(AssignmentsSection(false));
            }

            if (TeamAssignments.NotNullAndAny())
            {
                sectionedListItems.Add(AssignmentsSection(true));
            }

            SectionedListItems = sectionedListItems;
        }

        /// <summary>
        /// Builds one membership item per club, in the order Clubs holds them.
        /// </summary>
        private List<ListItemModel> ClubMembershipsSection()
        {
            List<ListItemModel> clubList = [];
            Clubs.ForEach(club =>
            {
                clubList.Add(MembershipListItem(club));
            });
            return clubList;
        }

        /// <summary>
        /// The teamLevel flag decides both the source grouping and how each item is labelled.
        /// </summary>
        private List<ListItemModel> AssignmentsSection(bool teamLevel)
        {
            List<ListItemModel> assignmentsList = [];
            if (teamLevel)
            {
                DistinctTeamAssignments.ForEach(assignment =>
                {
                    assignmentsList.Add(AssignmentListItem(assignment, teamLevel));
                });
                return assignmentsList;
            }

            DistinctClubAssignments.ForEach(assignment =>
            {
                assignmentsList.Add(AssignmentListItem(assignment, teamLevel));
            });
            return assignmentsList;
        }

        /// <summary>
        /// Builds one membership tile. When a resignation date exists, the tile adds red rows that
        /// say the request was sent and show the date.
        /// </summary>
        private ListItemModel MembershipListItem(ClubMemberModel club)
        {
            // ResignDateTime having zero ticks (the default DateTime) means no resignation is
            // recorded. The termination button is enabled only in that case and when the club
            // allows members to resign.
            bool clubCanResign = ClubCanResign(club);
            bool clubDidReceiveResignation = ClubDidReceiveResignation(club);
            string clubResignDateTimeDisplay = ClubResignDateTimeDisplay(club);

            // These stay null when no resignation is recorded, so each row collection then holds a
            // null second entry.
            TextRow resignClubFinalTextRow = null;
            TextRow resignClubFinalDateTextRow = null;
            if (clubDidReceiveResignation)
            {
                resignClubFinalTextRow = new TextRow(TXT.Get("membership_termination_request_sent"),
                    StyleManager.AppFont.ListItemSubtitle.Size,
                    SystemFontWeight.Bold,
                    StyleManager.AppColor.CtaRed.ColorInfo);

                resignClubFinalDateTextRow = new TextRow(clubResignDateTimeDisplay,
                    StyleManager.AppFont.ListItemSubtitle.Size,
                    SystemFontWeight.Light,
                    StyleManager.AppColor.CtaRed.ColorInfo);
            }

            // Payload is the club object itself. The right column shows the start date formatted
            // as day-month-year.
            return new ListItemModel
            {
                Title = club.Name,
                Subtitle = club.SportsType.Name,
                CellIdentifier = TileIdentifier.TextRowListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                Payload = club,
                Section = new SectionInfo { Title = "Medlemsskab" },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
                {
                    ShowVisualClickEffect = false,
                    LeftSideImage = new ImageReference(club.LogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = club.Name,
                    LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamLogoSizeLarge,
                    LeftSideImageShape = Shape2D.Rect,
                    LeftTextRows = [
                        new TextRow(TXT.Get("signup_registered"),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            SystemFontWeight.Bold,
                            StyleManager.AppColor.FootballBlack.ColorInfo),

                        resignClubFinalTextRow
                    ],
                    RightTextRows = [
                        new TextRow(club.StartDateTime.ToString("dd-MM-yyyy"),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            SystemFontWeight.Light,
                            StyleManager.AppColor.FootballBlack.ColorInfo),

                        resignClubFinalDateTextRow
                    ],
                    LeftSideImageVerticalAlignment = Alignment.Top,
                    LeftsideImageMargins = new MarginsF(20, 15, 20, 15),
                    LeftSideImageLeftMargin = 20,
                    BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                        [
                            new ButtonConfiguration()
                            .SetText(TXT.Get("contact"))
                            .SetIconBundleResource("Contact_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetAction(() =>
                            {
                                // Opens the club page on its contact tab, passing the tab enum as
                                // an int.
                                RequestPage( new PageRequests.ClubPageRequest(club.Id, (int)PageRequests.ClubPageRequest.ShowTab.Contact ));
                            }),

                            new ButtonConfiguration()
                            .SetText(TXT.Get("membership_termination"))
                            .SetIconBundleResource("Exit_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetEnabled(clubCanResign)
                            .SetAction(() =>
                            {
                                // The null-conditional call makes the button a no-op if no handler
                                // is assigned.
                                RequestMembershipTermination?.Invoke(club);
                            }),
                        ]
                    )
                },
            };
        }

        /// <summary>
        /// Builds the subtitle by joining assignment names into lines. For a team with pool row "P"
        /// and assignments X and Y, the result is "P", then " –  X", then " –  Y", separated by
        /// newlines. An empty assignment list gives an empty subtitle, and the pool row is then not
        /// shown either.
        /// </summary>
        private ListItemModel AssignmentListItem(PersonAssignmentModel personAssignment, bool teamLevel)
        {
            List<Assignment> assignmentList = GetAssignmentList(personAssignment, teamLevel);

            string logoUrl = GetLogoUrl(personAssignment, teamLevel);
            string title = GetTitle(personAssignment, teamLevel);
            string assignments = "";

            assignmentList.ForEach(assignment =>
            {
                // The pool row is added only before the first assignment, while the subtitle is
                // still blank.
                if (teamLevel && assignments.HasNoVisibleCharacters())
                {
                    assignments += personAssignment.TeamAssignment.PoolRowName + Environment.NewLine;
                }

                // Comparing with the last element leaves no trailing newline after the final line.
                if (assignment != assignmentList.Last())
                {
                    assignments += " –  " + assignment.Name + Environment.NewLine;
                }
                else
                {
                    assignments += " –  " + assignment.Name;
                }
            });

            // Payload is a (model, teamLevel) tuple, which the button action casts back to exactly
            // this tuple type.
            return new ListItemModel
            {
                Title = title,
                Subtitle = assignments,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                Payload = (personAssignment, teamLevel),
                Section = new SectionInfo { Title = teamLevel ? "Holdhverv" : "Klubhverv" },
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    UnderlyingViewModelProviderId = RuntimeID,
                    ShowVisualClickEffect = false,
                    LeftSideImage = new ImageReference(logoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = title,
                    LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                    LeftSideImageVerticalAlignment = Alignment.Top,
                    LeftsideImageMargins = new MarginsF(20, 13, 20, 13),
                    LeftSideImageLeftMargin = 20,
                    BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                        ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                        Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                        [
                            new ButtonConfiguration()
                            .SetText(teamLevel ? "Administrer holdhverv" : "Administrer klubhverv")
                            .SetIconBundleResource(teamLevel ? "TeamAssignment_80" : "ClubAssignment_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetButtonAction(ip =>
                            {
                                // The item is looked up by the tapped index path in the current
                                // SectionedListItems, not taken from the variables captured when
                                // this tile was built.
                                ListItemModel listItem = SectionedListItems[ip.Section][ip.Row];
                                (PersonAssignmentModel personAssignment, bool teamLevel) data = ((PersonAssignmentModel personAssignment, bool teamLevel))listItem.Payload;
                                List<SelectableItem> selectables = [];

                                // A single details list, holding the title and for teams also the
                                // pool row, is shared by every selectable built below.
                                List<string> details = [GetTitle(data.personAssignment, data.teamLevel)];
                                if (data.teamLevel)
                                {
                                    details.Add(data.personAssignment.TeamAssignment.PoolRowName);
                                }

                                List<Assignment> assignmentList = GetAssignmentList(data.personAssignment, data.teamLevel);
                                assignmentList.ForEach(assignment =>
                                {
                                    // The Assignment is kept as Payload so that OnSelectionChanged
                                    // can cast it back and use its Id for deletion.
                                    selectables.Add(new SelectableItem
                                    {
                                        Id = assignment.Id,
                                        Title = assignment.Name,
                                        Details = details,
                                        LeftImage = new ImageReference(GetLogoUrl(data.personAssignment, data.teamLevel), ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                                        LeftImageSize = 28.UIDimension(),
                                        Payload = assignment
                                    });
                                });

                                if (data.teamLevel)
                                {
                                    EditTeamAssignments(selectables);
                                }
                                else
                                {
                                    EditClubAssignments(selectables);
                                }
                            })
                        ]
                    )
                },
            };
        }

        /// <summary>
        /// Opens a deletion list for team assignments. The isChecked argument is ignored: each
        /// selection asks for confirmation, and deletes only if confirmed.
        /// </summary>
        private void EditTeamAssignments(List<SelectableItem> selectables)
        {
            _viewInteraction = new SelectableListViewModel.ViewInteraction
            {
                ViewTitle = "Holdhverv",
                ViewSubtitle = "Her kan du slette holdhverv du ikke længere ønsker at have.",
                ViewSubtitleFontSize = 13,
                RightIcon = new ImageReference("RecycleBin_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
                NoItemsMessage = "Ingen hverv fundet",
                InitialItems = selectables,
                OnSelectionChanged = async (bool isChecked, ListItemModel listItem) =>
                {
                    // The cast expects the SelectableItem built in AssignmentListItem and throws
                    // for any other payload.
                    SelectableItem selectableItem = (SelectableItem)listItem.Payload;
                    Assignment assignment = (Assignment)selectableItem.Payload;

                    if((await AwaitConfirmationDialog($"Er du sikker på at du vil slette holdhvervet {assignment.Name}?", "Slet holdhverv")).IsPositive())
                    {
                        DBReturnStatus deleteTeamAssignmentStatus = await PersonAPI.DeletePersonTeamAssignment(assignment.Id);
                        if (deleteTeamAssignmentStatus.IsSuccess)
                        {
                            // Removes the item only after the server reports success, so
                            // UpdateList receives the reduced list together with the status.
                            selectables.Remove(selectableItem);
                        }

                        _viewInteraction.UpdateList?.Invoke(deleteTeamAssignmentStatus, selectables, listItem);
                    }
                    else
                    {
                        // On cancel, a success status and the unchanged list are passed to the
                        // view.
                        _viewInteraction.UpdateList?.Invoke(DBReturnStatus.FakeSuccess(), selectables, listItem);
                    }


                    // Runs whether or not anything was deleted, so the next resume always reloads.
                    IsDirty = true;
                },
                AnalyticsTrackingAppSegment = TrackingAppSegment.FP,
                AnalyticsTrackingScreenName = "PassportMembership",
                AnalyticsTrackingSubPath = "EditTeamAssignments"
            };

            StartViewInteraction(_viewInteraction);
        }

        /// <summary>
        /// Opens a deletion list for club assignments. Unlike team assignments, the server is asked
        /// first whether deletion is allowed, and its message text serves as the confirmation
        /// prompt.
        /// </summary>
        private void EditClubAssignments(List<SelectableItem> selectables)
        {
            _viewInteraction = new SelectableListViewModel.ViewInteraction
            {
                ViewTitle = "Klubhverv",
                ViewSubtitle = "Her kan du slette klubhverv du ikke længere ønsker at have.",
                ViewSubtitleFontSize = 13,
                RightIcon = new ImageReference("RecycleBin_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
                NoItemsMessage = "Ingen hverv fundet",
                InitialItems = selectables,
                OnSelectionChanged = async (bool isChecked, ListItemModel listItem) =>
                {
                    SelectableItem selectableItem = (SelectableItem)listItem.Payload;
                    Assignment assignment = (Assignment)selectableItem.Payload;

                    // A non-success status here means the deletion is not permitted, and its
                    // message is shown as an alert instead.
                    DBReturnStatus getConfirmDeletePersonClubAssignmentStatus = await PersonAPI.GetConfirmDeletePersonClubAssignment(assignment.Id);
                    if (getConfirmDeletePersonClubAssignmentStatus.IsSuccess)
                    {
                        if ((await AwaitConfirmationDialog(getConfirmDeletePersonClubAssignmentStatus.MessageText.ParseHtmlBreakTags(), "Slet klubhverv")).IsPositive())
                        {
                            // The delete call also passes the logged-in user's id.
                            DBReturnStatus deleteClubAssignmentStatus =
                                    await PersonAPI.DeletePersonClubAssignment(assignment.Id, AuthorizationUtils.LocalUser.UserID);
                            if (deleteClubAssignmentStatus.IsSuccess)
                            {
                                selectables.Remove(selectableItem);
                            }
                            _viewInteraction.UpdateList?.Invoke(deleteClubAssignmentStatus, selectables, listItem);
                        }
                        else
                        {
                            _viewInteraction.UpdateList?.Invoke(DBReturnStatus.FakeSuccess(), selectables, listItem);
                        }
                    }
                    else
                    {
                        // In this branch UpdateList is not invoked, so the view list is left as it
                        // was.
                        ShowAlertDialog(getConfirmDeletePersonClubAssignmentStatus.MessageText.ParseHtmlBreakTags(), TXT.Info, TXT.Ok);
                    }

                    // Set on every selection, including refusals and cancellations.
                    IsDirty = true;
                },
                AnalyticsTrackingAppSegment = TrackingAppSegment.FP,
                AnalyticsTrackingScreenName = "PassportMembership",
                AnalyticsTrackingSubPath = "EditClubAssignments"
            };

            StartViewInteraction(_viewInteraction);
        }

        /// <summary>
        /// The teamLevel flag must match the model. Models from DistinctClubAssignments have only
        /// ClubAssignment set, and team models have only TeamAssignment set.
        /// </summary>
        private List<Assignment> GetAssignmentList(PersonAssignmentModel personAssignment, bool teamLevel)
        {
            if (teamLevel)
            {
                return personAssignment.TeamAssignment.Assignments;
            }
            return personAssignment.ClubAssignment.Assignments;
        }

        /// <summary>
        /// Returns the team or club name, depending on the level, for use as both tile title and
        /// detail text.
        /// </summary>
        private string GetTitle(PersonAssignmentModel personAssignment, bool teamLevel)
        {
            if (teamLevel)
            {
                return personAssignment.TeamAssignment.Team.Name;
            }
            return personAssignment.ClubAssignment.Club.Name;
        }

        /// <summary>
        /// Returns the logo URL for the team or the club, depending on the level.
        /// </summary>
        private string GetLogoUrl(PersonAssignmentModel personAssignment, bool teamLevel)
        {
            if (teamLevel)
            {
                return personAssignment.TeamAssignment.Team.LogoUrl;
            }
            return personAssignment.ClubAssignment.Club.LogoUrl;
        }

        /// <summary>
        /// Resignation is allowed only when no resignation date is recorded and the club permits
        /// members to resign.
        /// </summary>
        private bool ClubCanResign(ClubMemberModel club) => club.ResignDateTime.Ticks == 0 && club.AllowMemberResign;

        private bool ClubDidReceiveResignation(ClubMemberModel club) => club.ResignDateTime.Ticks > 0;

        /// <summary>
        /// Returns null when there is no resignation. The value is only shown when
        /// ClubDidReceiveResignation is true.
        /// </summary>
        private string ClubResignDateTimeDisplay(ClubMemberModel club) => club.ResignDateTime.Ticks > 0 ? club.ResignDateTime.ToString("dd-MM-yyyy") : null;
    }
}
