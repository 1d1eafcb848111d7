/*
 * Loads one pending or decided team-assignment request for a club, plus that club's list of club
 * assignments, and builds the header and form tiles through which a user picks a club assignment
 * and approves or rejects the request. OnAssociatedViewStart drives the order: it loads the
 * request, then the list, then chooses a default ClubAssignment, and only then builds the header.
 * InitForm and the tile builders read TeamAssignmentRequest and ClubAssignment, so they assume
 * that start sequence has finished. The approve and reject commands send the current selection to
 * the service and report the outcome in a dialog. On success, the button handlers broadcast a
 * list-dirty message and close the view. The picker writes the chosen assignment back into
 * ClubAssignment and into the stored _formConfiguration's dropdown text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;

using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;

using System.Threading.Tasks;

using ReactiveUI;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL.Timing;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeTeamAssignmentViewModel : ViewModelBase
    {
        /// <summary>
        /// Each setter goes through RaiseAndSetIfChanged, so bound views are notified only when the
        /// new value differs from the stored one.
        /// </summary>
        public ClubAccessModel ClubAccess { get => _clubAccess; set => this.RaiseAndSetIfChanged(ref _clubAccess, value); }
        public TeamAssignmentRequestModel TeamAssignmentRequest { get => _teamAssignmentRequest; set => this.RaiseAndSetIfChanged(ref _teamAssignmentRequest, value); }
        /// <summary>
        /// Stays null until the list call returns a non-null result, which is why several readers
        /// below use null-conditional access on it.
        /// </summary>
        public List<AssignmentModel> ClubAssignmentList { get => _clubAssignmentList; set => this.RaiseAndSetIfChanged(ref _clubAssignmentList, value); }
        /// <summary>
        /// The assignment chosen for this request: seeded in OnAssociatedViewStart, replaced by the
        /// picker, and its Id is what ApproveTeamAssignmentRequestImpl sends.
        /// </summary>
        public AssignmentModel ClubAssignment { get => _clubAssignment; set => this.RaiseAndSetIfChanged(ref _clubAssignment, value); }

        /// <summary>
        /// The request id given to the constructor and passed to GetTeamAssignmentRequest when the
        /// view starts.
        /// </summary>
        public int ItemId { get; private set; }

        /// <summary>
        /// These are expression-bodied properties, so every read builds a new ReactiveCommand
        /// around the matching Impl method; each Execute call therefore runs on its own command
        /// instance.
        /// </summary>
        public ReactiveCommand<int, TeamAssignmentRequestModel> GetTeamAssignmentRequest => ReactiveCommand.CreateFromTask((int itemId) => GetTeamAssignmentRequestImpl(itemId));
        public ReactiveCommand<Unit, List<AssignmentModel>> GetListClubAssignmentByKOClub => ReactiveCommand.CreateFromTask((Unit _) => GetListClubAssignmentByKOClubImpl());
        public ReactiveCommand<Unit, DBReturnStatus> ApproveTeamAssignmentRequest => ReactiveCommand.CreateFromTask((_) => ApproveTeamAssignmentRequestImpl());
        public ReactiveCommand<Unit, DBReturnStatus> RejectTeamAssignmentRequest => ReactiveCommand.CreateFromTask((_) => RejectTeamAssignmentRequestImpl());

        private ClubAccessModel _clubAccess;
        private TeamAssignmentRequestModel _teamAssignmentRequest;
        private List<AssignmentModel> _clubAssignmentList;
        private AssignmentModel _clubAssignment;

        /// <summary>
        /// Kept after GetAssignmentTile builds it so that PickClubAssignment can later find the
        /// "clubAssignment" dropdown inside it and update its text.
        /// </summary>
        private FormListItemTileConfiguration _formConfiguration;
        private ListItemModel _buttonsTileModel;

        /// <summary>
        /// Registers the instance with ViewModelProvider under its RuntimeID and tags analytics
        /// with the KO segment; no data is loaded until the view starts.
        /// </summary>
        public KlubOfficeTeamAssignmentViewModel(ClubAccessModel clubAccess, int itemId)
        {
            ClubAccess = clubAccess;
            ItemId = itemId;
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        /// <summary>
        /// Brackets the service call with IsBusy and stores the result only when it is non-null, so
        /// a failed load leaves TeamAssignmentRequest unchanged; OnAssociatedViewStart then checks
        /// the property, not the return value.
        /// </summary>
        private async Task<TeamAssignmentRequestModel> GetTeamAssignmentRequestImpl(int itemId)
        {
            IsBusy = true;

            // The club id is sent along with the item id, so the lookup is made in the context of
            // the club the user has access to.
            var model = await ServiceAPI.KlubOffice.GetTeamAssignmentRequest(itemId, ClubAccess.ClubId);

            IsBusy = false;

            if (model != null)
            {
                TeamAssignmentRequest = model;
            }

            return model;
        }

        /// <summary>
        /// Works the same way as the request loader: IsBusy wraps the call, and a null list is
        /// returned but never overwrites ClubAssignmentList.
        /// </summary>
        private async Task<List<AssignmentModel>> GetListClubAssignmentByKOClubImpl()
        {
            IsBusy = true;

            var list = await ServiceAPI.KlubOffice.GetListClubAssignmentByKOClub(ClubAccess.ClubId);

            IsBusy = false;

            if (list != null)
            {
                ClubAssignmentList = list;
            }

            return list;
        }

        /// <summary>
        /// Sends the approval with the request id, club id, selected ClubAssignment id and local
        /// user id. On a success status, the dialog is awaited, so the caller only gets the result
        /// after the user dismisses it. A failure status or a null status shows a non-blocking
        /// dialog. An exception shows the default error and returns null, and the finally block
        /// clears IsBusy on every path.
        /// </summary>
        private async Task<DBReturnStatus> ApproveTeamAssignmentRequestImpl()
        {
            IsBusy = true;

            try
            {
                // The throttle is started before the service call and awaited after it, so
                // whatever timing it applies spans the whole request.
                var throttle = Throttle.Initialize(1000);

                var returnStatus = await ServiceAPI.KlubOffice.ApproveTeamAssignmentRequest(TeamAssignmentRequest.Id, ClubAccess.ClubId, ClubAssignment.Id, AuthorizationUtils.LocalUser.UserID);

                await throttle.Finalize();

                if (returnStatus != null)
                {
                    if (returnStatus.IsSuccess)
                    {
                        await AwaitAlertDialog(returnStatus.MessageText, TXT.Info, TXT.Ok);
                    }
                    else
                    {
                        ShowAlertDialog(returnStatus.MessageText, TXT.Info, TXT.Ok);
                    }
                }
                else
                {
                    ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
                }

                return returnStatus;
            }
            catch
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
            }
            finally
            {
                IsBusy = false;
            }

            return null;
        }

        /// <summary>
        /// Mirrors the approve flow, but only the request id and user id are sent; no club
        /// assignment is involved in a rejection.
        /// </summary>
        private async Task<DBReturnStatus> RejectTeamAssignmentRequestImpl()
        {
            IsBusy = true;

            try
            {
                var throttle = Throttle.Initialize(1000);

                var returnStatus = await ServiceAPI.KlubOffice.RejectTeamAssignmentRequest(TeamAssignmentRequest.Id, AuthorizationUtils.LocalUser.UserID);

                await throttle.Finalize();

                if (returnStatus != null)
                {
                    if (returnStatus.IsSuccess)
                    {
                        await AwaitAlertDialog(returnStatus.MessageText, TXT.Info, TXT.Ok);
                    }
                    else
                    {
                        ShowAlertDialog(returnStatus.MessageText, TXT.Info, TXT.Ok);
                    }
                }
                else
                {
                    ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
                }

                return returnStatus;
            }
            catch
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
            }
            finally
            {
                IsBusy = false;
            }

            return null;
        }

        /// <summary>
        /// Runs at most once: if PageHeaderItems is already set, it returns without rebuilding. It
        /// dereferences TeamAssignmentRequest.Person, so it is only called after the request has
        /// loaded.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            var pageHeaderItems = new List<TileModel>();

            var pageHeaderItemConfiguration = new PersonPageHeaderConfiguration()
            {
                ImageUrl = TeamAssignmentRequest.Person.ImageUrl,
                Title = TeamAssignmentRequest.Person.FullName(),
                Summary = "Anmodning om holdhverv",
            };
            // The floating person header comes first, followed by a gray ContentViewHeader tile
            // that sits beneath it.
            pageHeaderItems.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = pageHeaderItemConfiguration,
            });

            // Footer - Cell Extra Info
            var footerConfig = new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            };

            pageHeaderItems.Add(footerConfig);

            PageHeaderItems = pageHeaderItems;
        }

        /// <summary>
        /// Its async void shape means callers cannot await it, and each early return also requests
        /// the view to close.
        /// </summary>
        public override async void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // Every later service call needs ClubAccess.ClubId, so without it the view closes
            // straight away.
            if (ClubAccess == null)
            {
                RequestCloseView();
                return;
            }

            await GetTeamAssignmentRequest.Execute(ItemId);

            // Without a request there is nothing to show, so the user sees an error and the view
            // closes.
            if (TeamAssignmentRequest == null)
            {
                await AwaitAlertDialog(TXT.DefaultErrorMessage, TXT.Error);

                RequestCloseView();
                return;
            }

            // The list is loaded only after the request, because the default selection below
            // depends on both.
            await GetListClubAssignmentByKOClub.Execute();

            // A request-specific default wins when it is set. For example, DefaultClubAssignmentId
            // 7 with list ids {3, 7} selects the item with Id 7. If the id is not in the list, or
            // the list is null, ClubAssignment ends up null.
            if (TeamAssignmentRequest.DefaultClubAssignmentId != null)
            {
                ClubAssignment = ClubAssignmentList?.FirstOrDefault(x => x.Id == TeamAssignmentRequest.DefaultClubAssignmentId);
            }
            else if (ClubAssignmentList.NotNullAndAny())
            {
                // With no default id, the first assignment in a non-empty list is used.
                ClubAssignment = ClubAssignmentList[0];
            }

            // Approving reads ClubAssignment.Id, so the view refuses to continue without a
            // selection; the header is built only on the success path.
            if (ClubAssignment == null)
            {
                await AwaitAlertDialog(TXT.DefaultErrorMessage, TXT.Error);

                RequestCloseView();
            }
            else
            {
                InitPageHeaderItems();
            }
        }

        /// <summary>
        /// Builds the tiles in a fixed order. A status banner appears only when the request is
        /// already decided. The personal information tile follows, then the remark only when it has
        /// visible characters, then the assignment form. Approve and reject buttons are added only
        /// while IsApproved is null, meaning undecided.
        /// </summary>
        public void InitForm()
        {
            var flatListItems = new List<ListItemModel>();

            if (TeamAssignmentRequest.IsApproved.HasValue)
            {
                flatListItems.Add(GetIsApprovedTile());
            }

            flatListItems.Add(GetPersonalInformationTile());

            if (TeamAssignmentRequest.Remark.HasVisibleCharacters())
            {
                flatListItems.Add(GetRemarkTile());
            }

            flatListItems.Add(GetAssignmentTile());

            if (TeamAssignmentRequest.IsApproved == null)
            {
                flatListItems.Add(GetButtonTile());
            }

            FlatListItems = flatListItems;
        }

        /// <summary>
        /// The cast to bool is valid because InitForm calls this only when IsApproved.HasValue.
        /// True gives a green "Godkendt" banner and false a red "Afvist" one.
        /// </summary>
        private ListItemModel GetIsApprovedTile()
        {
            return new ListItemModel()
            {
                Title = (bool)TeamAssignmentRequest.IsApproved ? "Godkendt" : "Afvist",
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = (bool)TeamAssignmentRequest.IsApproved ? StyleManager.AppColor.AppleGreen.ColorInfo : StyleManager.AppColor.CtaRed.ColorInfo,
                    TitleTextAlignment = TextAlignment.Center,
                    TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                },
            };
        }

        private ListItemModel GetPersonalInformationTile()
        {
            // Labels and values go into two parallel lists, and each field adds to both together,
            // so index n on the left always labels index n on the right.
            var leftTextRows = new List<TextRow>();
            var rightTextRows = new List<TextRow>();

            leftTextRows.Add(new TextRow("Navn")
            {
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            });

            rightTextRows.Add(new TextRow(TeamAssignmentRequest.Person.FullName()));

            // Both null and DateTime.MinValue are treated as "no birth date", so neither produces
            // a row.
            if (TeamAssignmentRequest.Person.DOB != null && TeamAssignmentRequest.Person.DOB != DateTime.MinValue)
            {
                leftTextRows.Add(new TextRow("Fødselsdato")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });

                rightTextRows.Add(new TextRow(TeamAssignmentRequest.Person.DOB?.FormatDayMonthYearVerbose()));
            }

            // Joins address and zip/city with a newline only when both are present. For example,
            // "Street 1" and "1000 City" give "Street 1\n1000 City", while zip/city alone gives
            // "1000 City" with no leading newline.
            var address = "";

            if (TeamAssignmentRequest.Person.Address.HasVisibleCharacters())
            {
                address += TeamAssignmentRequest.Person.Address;
            }

            if (TeamAssignmentRequest.Person.ZipCity.HasVisibleCharacters())
            {
                if (address.HasVisibleCharacters())
                {
                    address += "\n";
                }

                address += TeamAssignmentRequest.Person.ZipCity;
            }

            if (address.HasVisibleCharacters())
            {
                leftTextRows.Add(new TextRow("Adresse")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });

                rightTextRows.Add(new TextRow(address));
            }

            if (TeamAssignmentRequest.Person.Email.HasVisibleCharacters())
            {
                leftTextRows.Add(new TextRow("Email")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });

                rightTextRows.Add(new TextRow(TeamAssignmentRequest.Person.Email));
            }

            if (TeamAssignmentRequest.Person.Mobile.HasVisibleCharacters())
            {
                leftTextRows.Add(new TextRow("Telefon")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });

                rightTextRows.Add(new TextRow(TeamAssignmentRequest.Person.Mobile));
            }

            //text configuration
            var twoColumnTableListItemTileConfiguration = new TwoColumnTextListItemTileConfiguration()
            {
                ShowVisualClickEffect = false,
                ColumnWeights = (0.37f, 0.63f),
                LeftTextRows = leftTextRows.ToArray(),
                RightTextRows = rightTextRows.ToArray(),
                AddExtraTopAndBottomPadding = true,
            };

            // Each contact button is disabled when its field is blank. Its action still re-checks
            // the field, because it reads the live TeamAssignmentRequest at click time.
            var buttonConfigs = new List<ButtonConfiguration>()
            {
                new ButtonConfiguration()
                    .SetIdentifier("sms")
                    .SetText("SMS")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(TeamAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                    .SetButtonAction((ip) =>
                    {
                        if (TeamAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                        {
                            RequestSMSComposer(new[] { TeamAssignmentRequest.Person.Mobile });
                        }
                    }),
                new ButtonConfiguration()
                    .SetIdentifier("phone")
                    .SetText("Ring")
                    .SetIconBundleResource("Phone_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(TeamAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                    .SetButtonAction((ip) =>
                    {
                        if (TeamAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                        {
                            RequestPhoneDialer(new[] { TeamAssignmentRequest.Person.Mobile });    
                        }
                    }),
                new ButtonConfiguration()
                    .SetIdentifier("email")
                    .SetText("Email")
                    .SetIconBundleResource("Email_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(TeamAssignmentRequest.Person.Email.HasVisibleCharacters())
                    .SetButtonAction((ip) =>
                    {
                        if (TeamAssignmentRequest.Person.Email.HasVisibleCharacters())
                        {
                            RequestEmailSender(null, TeamAssignmentRequest.Person.Email);
                        }
                    }),
            };

            //button group configuration
            twoColumnTableListItemTileConfiguration.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                buttonConfigs.ToArray()
            );

            // The 0.37/0.63 column split above matches GetTextRow, so this table and the
            // assignment form line up.
            return new ListItemModel()
            {
                Title = "Personlige oplysninger",
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = twoColumnTableListItemTileConfiguration
            };
        }

        private ListItemModel GetRemarkTile()
        {
            return new ListItemModel()
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                Title = "Bemærkning fra anmoder",
                Subtitle = TeamAssignmentRequest.Remark,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = false,
                    SubtitleFontSize = StyleManager.AppFont.Body.Size,
                    AddExtraTopAndBottomPadding = true,
                },
            };
        }

        /// <summary>
        /// A decided request shows the club assignment as read-only text. A pending one shows a
        /// dropdown that opens PickClubAssignment and is disabled when DisableClubAssignment is
        /// set. Both use the identifier "clubAssignment", which the picker relies on to find the
        /// control.
        /// </summary>
        private ListItemModel GetAssignmentTile()
        {
            var builder = new List<IControlConfiguration>();

            builder.AddMany(
                GetTextRow("teamName", "Stamhold", TeamAssignmentRequest.TeamName, false),
                GetTextRow("teamAssignmentName", "Holdhverv", TeamAssignmentRequest.TeamAssignmentName, true)
            );

            if (TeamAssignmentRequest.IsApproved != null)
            {
                builder.Add(GetTextRow("clubAssignment", "Klubhverv", ClubAssignment.Name, false));
            }
            else
            {
                var dropdownButtonConfig = CreateDropdownButtonConfiguration("clubAssignment", "Klubhverv", ClubAssignment?.Name ?? "", () => PickClubAssignment());

                dropdownButtonConfig.SetEnabled(!TeamAssignmentRequest.DisableClubAssignment);

                builder.Add(dropdownButtonConfig);
            }

            builder.AddMany(
                 GetTextRow("created", "Anmodet", TeamAssignmentRequest.Created.FormatDayMonthYearVerbose(), false),
                 GetTextRow("createdBy", "Anmoder", TeamAssignmentRequest.CreatedByPerson.FullName(), false)
            );

            // Stored in a field rather than only returned, so that later picker selections can
            // update the dropdown in place.
            _formConfiguration = CreateFormConfiguration("Hverv", false, builder.ToArray());
            _formConfiguration.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _formConfiguration);
        }

        /// <summary>
        /// Reject is the first button in the tuple and approve the second. Both run async void
        /// handlers, and the activity indicator is enabled on the tile.
        /// </summary>
        private ListItemModel GetButtonTile()
        {
            _buttonsTileModel = ListItemModelFactory.DualButton(new DualButtonTileConfiguration()
                                                                {
                                                                    ButtonConfigurations = (
                                                                        new ButtonConfiguration()
                                                                        .SetText(TXT.Reject)
                                                                        .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                                                                        .SetSize(SizeCategory.Large)
                                                                        .SetAlignment(Alignment.Center)
                                                                        .SetAction(() => HandleRejectButtonClicked()),

                                                                        new ButtonConfiguration()
                                                                        .SetText(TXT.Get("approve"))
                                                                        .SetStyle(ButtonConfiguration.ColorStyle.Success)
                                                                        .SetSize(SizeCategory.Large)
                                                                        .SetAlignment(Alignment.Center)
                                                                        .SetAction(() => HandleSubmitButtonClicked()))
                                                                },
                                                                activityIndicatorEnabled: true);

            return _buttonsTileModel;
        }

        /// <summary>
        /// Builds one label/value row with the same 0.37/0.63 weights and 13-point text on both
        /// sides. Only the right side's weight varies, bold or regular, and it is right-aligned.
        /// </summary>
        private TwoColumnTextConfiguration GetTextRow(string identifier, string leftText, string rightText, bool rightTextBold)
        {
            return new TwoColumnTextConfiguration()
            {
                Identifier = identifier,
                InitiallyHidden = false,
                LeftWeight = 0.37f,
                LeftOuterMargin = 5,
                RightWeight = 0.63f,
                RightOuterMargin = 5,
                LeftText = new AlreTor.BLL.Text.AttributedTextItem()
                {
                    Text = leftText,
                    TextSize = 13f,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                },
                RightText = new AlreTor.BLL.Text.AttributedTextItem()
                {
                    Text = rightText,
                    TextSize = 13f,
                    FontWeight = rightTextBold ? SystemFontWeight.BOLD : SystemFontWeight.REGULAR,
                    Alignment = TextAlignment.Right,
                },
            };
        }

        /// <summary>
        /// The result is null when the approve call threw. The view closes only on an explicit
        /// success, so after a failure the user stays on the form and can try again.
        /// </summary>
        private async void HandleSubmitButtonClicked()
        {
            var result = await ApproveTeamAssignmentRequest.Execute();

            if (result?.IsSuccess == true)
            {
                // The "KlubOfficeTeamAssignmentListIsDirty" message, sent with true, is sent
                // before closing, so subscribers hear about the change as this view goes away.
                RxMessageBus.SendMessage(true, "KlubOfficeTeamAssignmentListIsDirty");

                RequestCloseView();
            }
        }

        /// <summary>
        /// Same pattern as the approve handler, but runs the reject command.
        /// </summary>
        private async void HandleRejectButtonClicked()
        {
            var result = await RejectTeamAssignmentRequest.Execute();

            if (result?.IsSuccess == true)
            {
                RxMessageBus.SendMessage(true, "KlubOfficeTeamAssignmentListIsDirty");

                RequestCloseView();
            }
        }

        /// <summary>
        /// Makes one picker item per club assignment, carrying the assignment as its Payload. On
        /// selection, it sets ClubAssignment and pushes the new name into the existing dropdown
        /// through Info.Text and its OnUpdated callback, without rebuilding the form.
        /// </summary>
        private void PickClubAssignment()
        {
            var items = new List<PickerSheetListItemModel>();

            ClubAssignmentList?.ForEach((x) =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (obj) =>
                    {
                        var pickerSheetListItemModel = (PickerSheetListItemModel)obj;

                        ClubAssignment = (AssignmentModel)pickerSheetListItemModel.Payload;

                        _formConfiguration?.GetDropdownButtonConfiguration("clubAssignment")?.With((config) =>
                        {
                            config.Info.Text = ClubAssignment.Name;

                            config.Info.OnUpdated?.Invoke(config.Info);
                        });
                    }
                });
            });

            // FindIndex gives -1 when nothing matches, so with ids {3, 7, 9} and 7 selected the
            // sheet opens at index 1, and with no selection at -1.
            RequestPickerSheet(
                title: "Vælg klubhverv",
                items: items.ToArray(),
                initiallySelectedIndex: Array.FindIndex(ClubAssignmentList.ToArray(), (x) => x.Id == ClubAssignment?.Id).Clamp(-1, int.MaxValue)
            );
        }
    }
}
