/*
 * Shows one request for a club assignment, lets the user approve or reject it, and on approval
 * sends along any related assignments the user has chosen. OnAssociatedViewStart loads the request
 * by id, then loads the union's related assignments, then builds the page header. InitForm turns
 * the loaded request into a list of tiles. A decided request gets a read-only status tile. A
 * pending request also gets a checkbox list of related assignments and reject/approve buttons. The
 * checkbox callbacks fill _relatedAssignmentIds, and the approve call reads it. Both button
 * handlers broadcast a list-dirty message and close the view when the service reports success.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Almost all of its state hangs off ClubAssignmentRequest. The tile builders dereference it
    /// and its Person without null checks, so they need a successful load first.
    /// </summary>
    public class KlubOfficeClubAssignmentViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Gives the club context. If it is null, the view closes at start, and its ClubId scopes
        /// the lookup of related assignments.
        /// </summary>
        private ClubAccessModel _clubAccess;

        /// <summary>
        /// Set only by GetClubAssignmentRequestImpl, and only when the service returns a model.
        /// </summary>
        private ClubAssignmentRequestModel _clubAssignmentRequest;

        /// <summary>
        /// Stays null if the service returns nothing. InitForm adds the related tile only when this
        /// list holds at least one item.
        /// </summary>
        private List<AssignmentModel> _relatedAssignments;

        /// <summary>
        /// Holds the same tile instance that GetButtonTile handed to the list, so the handlers
        /// toggle the activity indicators on the buttons actually shown. It is assigned only when
        /// GetButtonTile runs.
        /// </summary>
        private ListItemModel _buttonsTileModel;

        /// <summary>
        /// Contains IDs of related assignments selected in checkbox list.
        /// </summary>
        private List<int> _relatedAssignmentIds;

        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the arguments and registers the instance; no data is loaded until the view
        /// starts. The registration under RuntimeID is what lets the checkbox tile find this view
        /// model through its UnderlyingViewModelProviderId.
        /// </summary>
        public KlubOfficeClubAssignmentViewModel(ClubAccessModel clubAccess, int id)
        {
            ClubAccess = clubAccess;

            // The request id that OnAssociatedViewStart passes to GetClubAssignmentRequest.
            ItemId = id;

            // Share this ViewModel through a common interface with other components
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        #endregion

        #region ViewModelBase Overrides

        /// <summary>
        /// Builds two tiles: a floating person header with image, full name and a fixed summary,
        /// and a gray content header. It returns early when PageHeaderItems already exists, so
        /// later view starts keep the first header. It reads ClubAssignmentRequest.Person, so it
        /// runs only after the request has loaded.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> l = new List<TileModel>();

            PersonPageHeaderConfiguration tc = new PersonPageHeaderConfiguration()
            {
                ImageUrl = ClubAssignmentRequest.Person.ImageUrl,
                Title = ClubAssignmentRequest.Person.FullName(),
                Summary = "Anmodning om klubhverv",
            };

            TileModel p = new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = tc,
            };

            l.Add(p);

            l.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            });

            PageHeaderItems = l;
        }

        /// <summary>
        /// The order matters. The request must load before the related lookup, because that lookup
        /// needs ClubAssignmentRequest.ClubAssignmentId. A missing club access or a failed request
        /// load closes the view before anything reads them. The result of the related lookup is not
        /// checked: a null result just leaves RelatedAssignments unset, and the related tile is
        /// skipped.
        /// </summary>
        public override async void OnAssociatedViewStart()
        {
            // Do not remove base method. The base implementation submits analytics ping.
            base.OnAssociatedViewStart();

            // Validate paremeters
            if (ClubAccess == null)
            {
                RequestCloseView();
                return;
            }

            // Load data
            await GetClubAssignmentRequest.Execute(ItemId);
            if (ClubAssignmentRequest == null)
            {
                RequestCloseView();
                return;
            }
            await GetListUnionRelatedClubAssignment.Execute();

            // Build list
            InitPageHeaderItems();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds tiles in this order: status (decided requests only), personal information, remark
        /// (if it has visible text), assignment, then related checkboxes and buttons (pending
        /// requests only). Example: a pending request with a remark and two related assignments
        /// yields five tiles: person, remark, assignment, related, buttons.
        /// </summary>
        public void InitForm()
        {
            List<ListItemModel> l = new List<ListItemModel>();

            // A null IsApproved means the request is still pending; true or false means it has
            // been decided.
            if (ClubAssignmentRequest.IsApproved != null)
            {
                l.Add(GetIsApprovedTile());
            }

            l.Add(GetPersonalInformationTile());

            if (ClubAssignmentRequest.Remark.HasVisibleCharacters())
            {
                l.Add(GetRemarkTile());
            }

            l.Add(GetAssignmentTile());

            // A decided request stops here, so it never shows checkboxes or action buttons.
            if (ClubAssignmentRequest.IsApproved != null)
            {
                FlatListItems = l;
                return;
            }

            if (RelatedAssignments.NotNullAndAny())
            {
                l.Add(GetRelatedTile());
            }

            l.Add(GetButtonTile());

            FlatListItems = l;
        }

        /// <summary>
        /// A centered, non-clickable banner: green "Godkendt" when approved, red "Afvist" when
        /// rejected. IsApproved.Value is read only after InitForm has checked it is non-null.
        /// </summary>
        private ListItemModel GetIsApprovedTile()
        {
            return new ListItemModel()
            {
                Title = ClubAssignmentRequest.IsApproved.Value ? "Godkendt" : "Afvist",
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = ClubAssignmentRequest.IsApproved.Value ? StyleManager.AppColor.AppleGreen.ColorInfo : StyleManager.AppColor.CtaRed.ColorInfo,
                    TitleTextAlignment = TextAlignment.Center,
                    TitleTextColor = StyleManager.AppColor.White.ColorInfo
                },
            };
        }

        /// <summary>
        /// Builds parallel label and value columns. Each optional field adds one row to both lists
        /// together, so row n on the left always labels row n on the right. The three contact
        /// buttons below are enabled only when the matching contact value has visible text.
        /// </summary>
        private ListItemModel GetPersonalInformationTile()
        {
            List<TextRow> leftRows = new List<TextRow>();
            List<TextRow> rightRows = new List<TextRow>();

            // Name
            leftRows.Add(new TextRow("Navn")
            {
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            });
            rightRows.Add(new TextRow(ClubAssignmentRequest.Person.FullName()));

            // A null birth date and DateTime.MinValue are both treated as "no date", and the row
            // is left out.
            if (ClubAssignmentRequest.Person.DOB != null && ClubAssignmentRequest.Person.DOB != DateTime.MinValue)
            {
                leftRows.Add(new TextRow("Fødselsdato")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });
                rightRows.Add(new TextRow(ClubAssignmentRequest.Person.DOB?.FormatDayMonthYearVerbose()));
            }

            // Address
            string address = "";
            // Joins the two address parts with a newline only when both are present. For example,
            // "Vej 1" and "1000 By" become "Vej 1\n1000 By", while "1000 By" alone stays a single
            // line.
            if (ClubAssignmentRequest.Person.Address.HasVisibleCharacters())
            {
                address += ClubAssignmentRequest.Person.Address;
            }

            if (ClubAssignmentRequest.Person.ZipCity.HasVisibleCharacters())
            {
                if (address.HasVisibleCharacters())
                {
                    address += "\n";
                }

                address += ClubAssignmentRequest.Person.ZipCity;
            }

            if (address.HasVisibleCharacters())
            {
                leftRows.Add(new TextRow("Adresse")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });
                rightRows.Add(new TextRow(address));
            }

            // Email
            if (ClubAssignmentRequest.Person.Email.HasVisibleCharacters())
            {
                leftRows.Add(new TextRow("Email")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });
                rightRows.Add(new TextRow(ClubAssignmentRequest.Person.Email));
            }

            // Mobile
            if (ClubAssignmentRequest.Person.Mobile.HasVisibleCharacters())
            {
                leftRows.Add(new TextRow("Telefon")
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });
                rightRows.Add(new TextRow(ClubAssignmentRequest.Person.Mobile));
            }

            // The label column takes 37% of the width and the value column 63%.
            TwoColumnTextListItemTileConfiguration c = new TwoColumnTextListItemTileConfiguration()
            {
                ShowVisualClickEffect = false,
                ColumnWeights = (0.37f, 0.63f),
                LeftTextRows = leftRows.ToArray(),
                RightTextRows = rightRows.ToArray(),
                AddExtraTopAndBottomPadding = true,
            };

            // Each action re-reads the request when the button is clicked and checks the value
            // again, so an empty number or email is never handed to the composer, dialer or mail
            // sender.
            List<ButtonConfiguration> buttons = new List<ButtonConfiguration>()
            {
                new ButtonConfiguration()
                .SetIdentifier("sms")
                .SetText("SMS")
                .SetIconBundleResource("Feedback_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetEnabled(ClubAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                .SetButtonAction(ip =>
                {
                    if (ClubAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                    {
                        // The collection expression passes the single mobile number as a
                        // one-element recipient array.
                        RequestSMSComposer([ClubAssignmentRequest.Person.Mobile]);
                    }
                }),

                new ButtonConfiguration()
                .SetIdentifier("phone")
                .SetText("Ring")
                .SetIconBundleResource("Phone_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetEnabled(ClubAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                .SetButtonAction(ip =>
                {
                    if (ClubAssignmentRequest.Person.Mobile.HasVisibleCharacters())
                    {
                        RequestPhoneDialer([ClubAssignmentRequest.Person.Mobile]);
                    }
                }),

                new ButtonConfiguration()
                .SetIdentifier("email")
                .SetText("Email")
                .SetIconBundleResource("Email_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetEnabled(ClubAssignmentRequest.Person.Email.HasVisibleCharacters())
                .SetButtonAction(ip =>
                {
                    if (ClubAssignmentRequest.Person.Email.HasVisibleCharacters())
                    {
                        RequestEmailSender(null, ClubAssignmentRequest.Person.Email);
                    }
                })
            };

            // The buttons sit in a horizontal icon row anchored at the bottom of the tile, with
            // separators on the top edge and between buttons.
            c.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, buttons.ToArray());

            return new ListItemModel()
            {
                Title = "Personlige oplysninger",
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = c,
            };
        }

        /// <summary>
        /// A non-clickable tile showing the requester's free-text remark at body font size.
        /// InitForm adds it only when the remark has visible characters.
        /// </summary>
        private ListItemModel GetRemarkTile()
        {
            return new ListItemModel()
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                Title = "Bemærkning fra anmoder",
                Subtitle = ClubAssignmentRequest.Remark,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = false,
                    SubtitleFontSize = StyleManager.AppFont.Body.Size,
                    AddExtraTopAndBottomPadding = true
                }
            };
        }

        /// <summary>
        /// Shows the assignment name in bold and the request's creation date, using the same 37/63
        /// column split as the personal tile.
        /// </summary>
        private ListItemModel GetAssignmentTile()
        {
            return new ListItemModel()
            {
                Title = "Hverv",
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = new TwoColumnTextListItemTileConfiguration()
                {
                    ShowVisualClickEffect = false,
                    ColumnWeights = (0.37f, 0.63f),
                    LeftTextRows = new TextRow[]
                {
                    new TextRow("Klubhverv")
                    {
                        TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    },
                    new TextRow("Anmodet")
                    {
                        TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    }
                },
                    RightTextRows = new TextRow[]
                {
                    new TextRow(ClubAssignmentRequest.ClubAssignmentName)
                    {
                        TextFontWeight = SystemFontWeight.Bold,
                    },
                    new TextRow(ClubAssignmentRequest.Created.FormatDayMonthYearVerbose())
                },
                    AddExtraTopAndBottomPadding = true
                }
            };
        }

        /// <summary>
        /// Turns each related assignment into a checkbox that starts checked, and adds its id to
        /// _relatedAssignmentIds, so the default selection matches the UI: every related assignment
        /// is included. CheckedChanged then adds or removes ids. Example: related ids 4 and 7 give
        /// [4, 7]; unchecking 7 gives [4]; checking it again gives [4, 7].
        /// </summary>
        private ListItemModel GetRelatedTile()
        {
            List<CheckboxItemModel> checkboxItems = new List<CheckboxItemModel>();

            RelatedAssignments.ForEach(x =>
            {
                checkboxItems.Add(new CheckboxItemModel()
                {
                    Id = x.Id,
                    Text = x.Name,
                    CheckedChanged = (isChecked, id) =>
                    {
                        if (isChecked)
                        {
                            _relatedAssignmentIds.Add(id);
                        }
                        else
                        {
                            _relatedAssignmentIds.Remove(id);
                        }
                    },
                    InitiallyChecked = true,
                    Enabled = true
                });

                // The list is created inside the loop before the first Add. By the time a user can
                // toggle a checkbox, the list already exists for the callbacks.
                if (_relatedAssignmentIds == null)
                {
                    _relatedAssignmentIds = new List<int>();
                }

                _relatedAssignmentIds.Add(x.Id);
            });

            CheckboxListModel itemPayload = new CheckboxListModel()
            {
                Title = "Relaterede hverv",
                Details = "Klubhvervet har relaterede hverv. Marker de hverv i nedenstående liste, som personen også skal tilføjes.",
                CheckboxItems = checkboxItems
            };

            // The tile carries RuntimeID so the checkbox cell can look this view model up through
            // the registration made in the constructor.
            return new ListItemModel()
            {
                CellIdentifier = TileIdentifier.MultipleCheckboxesListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MultipleCheckboxesListItem)
                {
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID,
                    SubtitleFontSize = StyleManager.AppFont.Body.Size
                },
                Payload = itemPayload
            };
        }

        /// <summary>
        /// Reject goes on the left button and approve on the right, matching the "left_button" and
        /// "right_button" keys the handlers use for their activity indicators.
        /// </summary>
        private ListItemModel GetButtonTile()
        {
            _buttonsTileModel = ListItemModelFactory.DualButton(new DualButtonTileConfiguration()
            {
                ButtonConfigurations = ((new ButtonConfiguration())
                .SetText(TXT.Reject)
                .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                .SetSize(SizeCategory.Large)
                .SetAlignment(Alignment.Center)
                .SetAction(HandleRejectButtonClicked),
                (new ButtonConfiguration())
                .SetText(TXT.Get("approve"))
                .SetStyle(ButtonConfiguration.ColorStyle.Success)
                .SetSize(SizeCategory.Large)
                .SetAlignment(Alignment.Center)
                .SetAction(HandleSubmitButtonClicked))
            }, true);

            return _buttonsTileModel;
        }

        /// <summary>
        /// Shows the right button's spinner while approval runs. On success it sends true under
        /// "KlubOfficeClubAssignmentListIsDirty" on the message bus and closes the view. On failure
        /// or a null result the view stays open; the command implementation has already shown the
        /// dialog. The spinner is turned off in every case.
        /// </summary>
        private async void HandleSubmitButtonClicked()
        {
            _buttonsTileModel.ActivityIndicator.On("right_button");

            DBReturnStatus result = await ApproveClubAssignmentRequest.Execute();

            if (result != null && result.IsSuccess)
            {
                RxMessageBus.SendMessage<bool>(true, "KlubOfficeClubAssignmentListIsDirty");
                RequestCloseView();
            }

            _buttonsTileModel.ActivityIndicator.Off("right_button");
        }

        /// <summary>
        /// The reject counterpart of the approve handler, using the left button's spinner and the
        /// same dirty message on success.
        /// </summary>
        private async void HandleRejectButtonClicked()
        {
            _buttonsTileModel.ActivityIndicator.On("left_button");

            DBReturnStatus result = await RejectClubAssignmentRequest.Execute();

            if (result != null && result.IsSuccess)
            {
                RxMessageBus.SendMessage<bool>(true, "KlubOfficeClubAssignmentListIsDirty");
                RequestCloseView();
            }

            _buttonsTileModel.ActivityIndicator.Off("left_button");
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each of these properties raises a ReactiveUI change notification only when the assigned
        /// reference differs.
        /// </summary>
        public ClubAccessModel ClubAccess
        {
            get => _clubAccess;
            set => this.RaiseAndSetIfChanged(ref _clubAccess, value);
        }

        public ClubAssignmentRequestModel ClubAssignmentRequest
        {
            get => _clubAssignmentRequest;
            set => this.RaiseAndSetIfChanged(ref _clubAssignmentRequest, value);
        }

        public List<AssignmentModel> RelatedAssignments
        {
            get => _relatedAssignments;
            set => this.RaiseAndSetIfChanged(ref _relatedAssignments, value);
        }

        /// <summary>
        /// Set once in the constructor; the private setter keeps it fixed afterwards.
        /// </summary>
        public int ItemId { get; private set; }

        #endregion

        #region Commands

        /// <summary>
        /// Expression-bodied, so every access creates a new ReactiveCommand that wraps the
        /// implementation below. Callers await Execute to get the task's result.
        /// </summary>
        public ReactiveCommand<int, ClubAssignmentRequestModel> GetClubAssignmentRequest => ReactiveCommand.CreateFromTask<int, ClubAssignmentRequestModel>(GetClubAssignmentRequestImpl);

        /// <summary>
        /// Takes Unit and ignores it; the club and assignment ids come from the current properties.
        /// </summary>
        public ReactiveCommand<Unit, List<AssignmentModel>> GetListUnionRelatedClubAssignment => ReactiveCommand.CreateFromTask<Unit, List<AssignmentModel>>(_ => GetListUnionRelatedClubAssignmentImpl());

        /// <summary>
        /// This CreateFromTask overload takes no argument, so the input type is Unit and Execute()
        /// needs no parameter.
        /// </summary>
        public ReactiveCommand<Unit, DBReturnStatus> ApproveClubAssignmentRequest => ReactiveCommand.CreateFromTask<DBReturnStatus>(_ => ApproveClubAssignmentRequestImpl());

        public ReactiveCommand<Unit, DBReturnStatus> RejectClubAssignmentRequest => ReactiveCommand.CreateFromTask<DBReturnStatus>(_ => RejectClubAssignmentRequestImpl());

        #endregion

        #region Commands Implementation

        /// <summary>
        /// Sets IsBusy around the service call. A null model leaves the property unchanged, and the
        /// null is returned to the caller. This method has no try/catch, unlike approve and reject.
        /// </summary>
        private async Task<ClubAssignmentRequestModel> GetClubAssignmentRequestImpl(int id)
        {
            IsBusy = true;

            var model = await ServiceAPI.KlubOffice.GetClubAssignmentRequest(id);

            IsBusy = false;

            if (model != null)
            {
                ClubAssignmentRequest = model;
            }

            return model;
        }

        private async Task<List<AssignmentModel>> GetListUnionRelatedClubAssignmentImpl()
        {
            IsBusy = true;

            // Dereferences both ClubAccess and ClubAssignmentRequest, which is why
            // OnAssociatedViewStart runs this only after both have been checked for null.
            var model = await ServiceAPI.KlubOffice.GetListUnionRelatedClubAssignment(ClubAccess.ClubId, ClubAssignmentRequest.ClubAssignmentId);

            IsBusy = false;

            if (model != null)
            {
                RelatedAssignments = model;
            }

            return model;
        }

        /// <summary>
        /// Sends the request id, the local user's id and the selected related ids. The list is
        /// created if still null, so a request with no related tile is approved with an empty list
        /// rather than null. The service call sits between Throttle.Initialize(1000) and an awaited
        /// Finalize, and IsBusy is cleared only after both.
        /// </summary>
        private async Task<DBReturnStatus> ApproveClubAssignmentRequestImpl()
        {
            IsBusy = true;

            try
            {
                if (_relatedAssignmentIds == null)
                {
                    _relatedAssignmentIds = new List<int>();
                }

                Throttle throttle = Throttle.Initialize(1000);
                DBReturnStatus result = await ServiceAPI.KlubOffice.ApproveClubAssignmentRequest(ClubAssignmentRequest.Id, AuthorizationUtils.LocalUser.UserID, _relatedAssignmentIds);
                await throttle.Finalize();

                IsBusy = false;

                if (result != null)
                {
                    // On success the info dialog is awaited, so the caller closes the view only
                    // after the user dismisses it. A service-side failure shows its message
                    // without waiting, and a null result shows the generic update error.
                    if (result.IsSuccess)
                    {
                        await AwaitAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    }
                    else
                    {
                        ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    }
                }
                else
                {
                    ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
                }

                return result;
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
                return null;
            }
        }

        /// <summary>
        /// Mirrors the approve flow but sends only the request id and the local user's id. Related
        /// assignments play no part in a rejection.
        /// </summary>
        private async Task<DBReturnStatus> RejectClubAssignmentRequestImpl()
        {
            IsBusy = true;

            try
            {
                Throttle throttle = Throttle.Initialize(1000);
                DBReturnStatus result = await ServiceAPI.KlubOffice.RejectClubAssignmentRequest(ClubAssignmentRequest.Id, AuthorizationUtils.LocalUser.UserID);
                await throttle.Finalize();

                IsBusy = false;

                // Same outcome handling as approval: an awaited info dialog on success, a
                // non-awaited message on failure, and the update error when there is no result.
                if (result != null)
                {
                    if (result.IsSuccess)
                    {
                        await AwaitAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    }
                    else
                    {
                        ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    }
                }
                else
                {
                    ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
                }

                return result;
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return null;
            }
        }

        #endregion
    }
}
