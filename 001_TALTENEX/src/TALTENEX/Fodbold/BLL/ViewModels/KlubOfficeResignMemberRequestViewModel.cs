/*
 * Drives a page where club office staff decide on a member's resignation request, either approving
 * it with a date, remark and checkbox options or rejecting it. Requests come in two forms. When
 * the request carries a member id, the detail is fetched for that member and the full form is
 * shown at once. When the member id is empty, the user must first pick a member: the detail is
 * then fetched and the hidden tiles and date control are revealed. Form answers collect in
 * `_resignMemberModel` and `_clubComment`. Approving or rejecting calls the service and then opens
 * a mail dialog, whose send path posts the mail and pops back. `InitForm` builds the content list
 * and `OnAssociatedViewStart` builds the header; the handlers assume `InitForm` has stored the
 * form and button tiles.
 */
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using Microsoft.Maui.Graphics;
using System.Runtime.InteropServices;
using Orientation = AlreTor.BLL.Orientation;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Holds the state for one resignation request: the request passed in, the detail fetched from
    /// the service, the member chosen and the model that gathers the form's answers for approval.
    /// </summary>
    public class KlubOfficeResignMemberRequestViewModel : KlubOfficeDetailsViewModelBase
    {
        /// <summary>
        /// An empty member id marks a free-text request. This flag picks the control set, which
        /// tiles start hidden, whether there is one submit button or two, and the activity
        /// indicator ids ("button" versus "left_button"/"right_button").
        /// </summary>
        private bool IsTextRequest => _sourceRequest.MemberId == Guid.Empty;

        /// <summary>
        /// Read once from the local user at construction; it is written into the resign model and
        /// sent with the reject and mail calls.
        /// </summary>
        private readonly int _userId;

        private ResignMemberRequestModel _sourceRequest;
        /// <summary>
        /// Stays null until fetched: in InitForm for member requests, or after a confirmed pick for
        /// text requests. Whether it is set decides the info tile text, the single button's label
        /// and action, and which id the reject call sends.
        /// </summary>
        private ResignMemberRequestDetailModel _requestDetail;

        /// <summary>
        /// Set in the constructor only when the request names a member. For text requests it stays
        /// null until HandleMemberPicked confirms a pick. Until then rejecting is refused and the
        /// contact buttons do nothing.
        /// </summary>
        private MemberModel _member;

        /// <summary>
        /// Kept so later handlers can change controls of the form built in InitForm, such as
        /// dropdown labels and the hidden date control.
        /// </summary>
        private FormListItemTileConfiguration _formConfig;
        /// <summary>
        /// Kept so the activity indicator can be switched on the submit button or buttons while a
        /// service call runs.
        /// </summary>
        private ListItemModel _submitButtonsTileModel;

        /// <summary>
        /// Only assigned in text mode. UpdateFormWithMember restyles it through the
        /// null-conditional, so in member mode that update does nothing.
        /// </summary>
        private ButtonConfiguration _textRequestSubmitButton;
        /// <summary>
        /// Overwritten on every remark edit and sent with the reject call, with null sent as an
        /// empty string. The approve call sends only `_resignMemberModel`, which this field is not
        /// copied into.
        /// </summary>
        private string _clubComment;

        /// <summary>
        /// Both tile configurations are kept so that tiles built hidden in text mode can later be
        /// shown and refilled with the picked member's data.
        /// </summary>
        private InfoBoxTileConfiguration _staticInfoTileConfig;
        private TwoColumnTextListItemTileConfiguration _personalInformationTileConfig;

        /// <summary>
        /// Created once with the view model and never replaced. FillResignModel and the checkbox
        /// and date callbacks fill it in, the approve call sends this same instance, and its Id is
        /// used when sending the mail.
        /// </summary>
        private KOResignMemberModel _resignMemberModel = new();

        public KlubOfficeResignMemberRequestViewModel(KlubOfficeResignMemberRequestPageRequest pageRequest)
            : base(pageRequest.ClubAccess)
        {
            _sourceRequest = pageRequest.RequestModel;
            _userId = AuthorizationUtils.LocalUser.UserID;

            // A member request builds the member from the request's own person, so the contact
            // buttons work without a separate fetch.
            if (_sourceRequest.MemberId != Guid.Empty)
            {
                _member = new()
                {
                    MemberId = _sourceRequest.MemberId,
                    Person = _sourceRequest.Person,
                };
            }

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        public override void OnAssociatedViewStart()
        {
            // The base start runs first. InitPageHeaderItems returns at once if header items
            // already exist, so repeated view starts do not rebuild the header.
            base.OnAssociatedViewStart();
            InitPageHeaderItems();
        }

        /// <summary>
        /// A member request shows just the person's name. A text request adds a comma and the
        /// request's creation date, formatted day-month-year with dashes.
        /// </summary>
        private string PageHeaderTitle =>
            !IsTextRequest
                ? _sourceRequest.Person.FullName()
                : $"{_sourceRequest.Person.FullName()}, {_sourceRequest.Created.FormatDateDDMMYYYY("-")}";

        protected override void InitPageHeaderItems()
        {
            // Guard that makes header construction happen once per view model.
            if (PageHeaderItems != null)
            {
                return;
            }

            var items = new List<TileModel>();

            // The summary appends the sport name in parentheses only when it has visible
            // characters; otherwise the plain deregistration text is used.
            PageHeaderConfiguration = new PersonPageHeaderConfiguration
            {
                ImageUrl = _sourceRequest.Person.ImageUrl,
                Title = PageHeaderTitle,
                Summary = _sourceRequest.SportName.HasVisibleCharacters()
                    ? $"{TXT.ClubDeregistration} ({_sourceRequest.SportName})"
                    : TXT.ClubDeregistration,
            };

            // The floating header tile receives the header configuration through Extras. The
            // second tile only supplies the gray content header background.
            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = PageHeaderConfiguration
            });

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            });

            PageHeaderItems = items;
        }

        private void FillResignModel()
        {
            // Without a detail nothing is copied and the model keeps its defaults. This is the
            // case for a text request before a member is picked.
            if (_requestDetail != null)
            {
                _resignMemberModel.Id = _requestDetail.Id;
                // The detail's member id is nullable; a missing id becomes Guid.Empty in the
                // model.
                _resignMemberModel.MemberId = _requestDetail.MemberId ?? default;
                _resignMemberModel.SportId = _requestDetail.SportId;
                // The date is stored as DateTime ticks and defaults to today. Running this again
                // after a member is picked keeps any date chosen before.
                if (_resignMemberModel.ResignDate <= 0)
                {
                    _resignMemberModel.ResignDate = DateTime.Today.Ticks;
                }
                // Club and user come from this page's access and the user captured at
                // construction, not from the detail.
                _resignMemberModel.ClubId = ClubAccess.ClubId;
                _resignMemberModel.UserId = _userId;
            }
        }

        /// <summary>
        /// Builds the scrollable content: fetch the detail if possible, stop with an error for a
        /// member request that has none, fill the model, build the controls and tiles, then publish
        /// the list. Because it is async void, callers cannot await it, and ScrollViewListItems is
        /// only set once the fetch completes.
        /// </summary>
        public async void InitForm()
        {
            // The fetch runs only while no detail exists and a real member is known. A text
            // request has no member yet, so its detail stays null here.
            if (_requestDetail == null && _member != null && _member.MemberId != Guid.Empty)
            {
                _requestDetail = await ServiceAPI.KlubOffice.GetResignMemberRequest(_sourceRequest.Id, _member.MemberId);
            }

            // A member request whose detail could not be loaded shows an error list and builds no
            // form. A text request goes on without a detail, because the detail arrives after the
            // member pick.
            if (_requestDetail == null && !IsTextRequest)
            {
                ScrollViewListItems = ListItemModelFactory.NoDataDescription.List(TXT.DefaultErrorMessage);
                return;
            }

            FillResignModel();

            var controlConfigurations = IsTextRequest ? GetTextRequestControls() : GetPersonRequestControls();

            // The form configuration is stored inline so the pick and date handlers can later
            // update its dropdown labels and visibility.
            var listItemModels = new List<ListItemModel>(1)
            {
                ListItemModelFactory.Create(TileIdentifier.FormListItem, _formConfig = CreateFormConfiguration(controlConfigurations))
            };

            // In text mode the info and contact tiles start hidden and UpdateFormWithMember
            // reveals them. Because the detail is still null here, the single button starts with
            // the reject label and Primary style.
            if (IsTextRequest)
            {
                listItemModels.Add(GetStaticInfoTile(true));
                listItemModels.Add(GetPersonalInformationTile(null, true));

                // The button's fixed width is 60 percent of the screen width.
                listItemModels.Add(_submitButtonsTileModel = ListItemModelFactory.SimpleButton(new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                {
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = ColorInfo.Transparent,
                    UnderlyingViewModelProviderId = RuntimeID,
                    ButtonConfiguration = _textRequestSubmitButton = new ButtonConfiguration()
                        .SetText(_requestDetail == null ? TXT.Reject : "Udmeld")
                        .SetStyle(_requestDetail == null ? ButtonConfiguration.ColorStyle.Primary : ButtonConfiguration.ColorStyle.Success)
                        .SetSize(SizeCategory.Large)
                        .SetAlignment(Alignment.Center)
                        .SetTopMargin(40)
                        .SetRightMargin(0)
                        .SetBottomMargin(20)
                        .SetLeftMargin(0)
                        .SetAction(HandleTextRequestSubmitButtonClicked)
                        .SetWidthMeasuring(SizeMeasuring.Fixed)
                        .SetWidthValue(CurrentPlatform.Screen.Width.Percent(60)),
                }, true));
            }
            else
            {
                // In member mode the info tile is visible at once. The contact tile shows the
                // request's person, or starts hidden when there is no person.
                listItemModels.Add(GetStaticInfoTile(false));
                if (_sourceRequest.Person != null)
                {
                    listItemModels.Add(GetPersonalInformationTile(_sourceRequest.Person, false));
                }
                else
                {
                    listItemModels.Add(GetPersonalInformationTile(null, true));
                }

                // Reject is the left button and "Udmeld" the right one. The handlers address them
                // as "left_button" and "right_button" for the activity indicator.
                listItemModels.Add(_submitButtonsTileModel = ListItemModelFactory.DualButton(new DualButtonTileConfiguration
                {
                    ButtonConfigurations = new(
                        new ButtonConfiguration()
                            .SetText(TXT.Reject)
                            .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                            .SetSize(SizeCategory.Large)
                            .SetAlignment(Alignment.Center)
                            .SetAction(HandleRejectButtonClicked),
                        new ButtonConfiguration()
                            .SetText("Udmeld")
                            .SetStyle(ButtonConfiguration.ColorStyle.Success)
                            .SetSize(SizeCategory.Large)
                            .SetAlignment(Alignment.Center)
                            .SetAction(HandleAcceptButtonClicked)),
                }, true));
            }

            ScrollViewListItems = listItemModels;
        }

        private IControlConfiguration[] GetPersonRequestControls()
        {
            // The date dropdown starts labelled with today's date, which matches the default
            // ResignDate that FillResignModel sets when none was chosen.
            var list = new List<IControlConfiguration>
            {
                CreateDropdownButtonConfiguration("resign_date", "Dato", DateTime.Today.FormatDateDDMMYYYY("-"), () =>
                {
                    // The picker opens on the date already chosen, rebuilt from the stored ticks,
                    // or on today if no date has been set yet.
                    PickDate(_resignMemberModel.ResignDate > 0 ? new DateTime(_resignMemberModel.ResignDate) : DateTime.Today.Date, HandleResignDatePicked);
                }),
                CreateMultilineTextInputConfiguration("remark", "", TXT.Remark, true, false, userInput =>
                {
                    _clubComment = userInput;
                }),
            };

            // The checkbox options follow the date and remark controls in the form.
            list.AddMany(GetCheckboxControls());

            return list.ToArray();
        }

        private IControlConfiguration[] GetTextRequestControls()
        {
            // The member picker comes first. It passes the current member, the request's sport and
            // the person's birth date (default DateTime when null) to PickMember, and the chosen
            // member comes back through HandleMemberPicked.
            var list = new List<IControlConfiguration>
            {
                CreateDropdownButtonConfiguration("member_list", "Find medlem", TXT.NotChosen, () =>
                {
                    PickMember(_member, _sourceRequest.SportId, _sourceRequest.Person.DOB ?? default, true);
                }),
                CreateDropdownButtonConfiguration("resign_date", "Dato", DateTime.Today.FormatDateDDMMYYYY("-"), () =>
                {
                    PickDate(_resignMemberModel.ResignDate > 0 ? new DateTime(_resignMemberModel.ResignDate) : DateTime.Today, HandleResignDatePicked);
                }),
                CreateMultilineTextInputConfiguration("remark", "", TXT.Remark, true, false, userInput =>
                {
                    _clubComment = userInput;
                }),
            };

            list.AddMany(GetCheckboxControls());

            // Hide the date picker
            list.FirstOrDefault(x => x.Identifier == "resign_date").InitiallyHidden = true;

            return list.ToArray();
        }

        private IControlConfiguration[] GetCheckboxControls()
        {
            // Each checkbox callback copies the first tuple item into the matching flag on the
            // resign model, so approval sends whatever the checkboxes last reported.
            var list = new List<IControlConfiguration>
            {
                CreateCheckboxConfiguration("block_certificate", "Spær medlem for udlevering af spillercertifikat", x =>
                {
                    _resignMemberModel.BlockCertificate = x.Item1;
                }),
                CreateCheckboxConfiguration("release_certicate", "Frigiv spillercertifikat", x =>
                {
                    _resignMemberModel.ReleaseCerticate = x.Item1;
                }),
                CreateCheckboxConfiguration("remove_from_department", "Fjern medlemmet fra afdeling og stamhold", true, x =>
                {
                    _resignMemberModel.RemoveFromDepartment = x.Item1;
                }),
            };

            // This checkbox depends on the detail existing when the controls are built. In text
            // mode the controls are built before any detail is fetched, so it is not added there.
            if (_requestDetail != null && _requestDetail.ShowRemoveAssignment)
            {
                list.Add(CreateCheckboxConfiguration("remove_from_assignment", "Fjern alle klub- og holdhverv fra person", x =>
                {
                    _resignMemberModel.RemoveFromAssignment = x.Item1;
                }));
            }

            return list.ToArray();
        }

        private ListItemModel GetPersonalInformationTile(PersonModel? person, bool initiallyHidden)
        {
            var leftList = new List<TextRow>();
            var rightList = new List<TextRow>();

            // Rows are added only for a known person. Otherwise both columns stay empty and the
            // tile relies on UpdatePersonalInformationTile to fill it later.
            if (person != null)
            {
                leftList.Add(new TextRow("Medlem:")
                {
                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                });
                rightList.Add(new TextRow(person?.FullName())
                {
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                });
            }

            // The left column takes 30 percent of the width for the caption and the right column
            // 70 percent for the name.
            _personalInformationTileConfig = new TwoColumnTextListItemTileConfiguration
            {
                ShowVisualClickEffect = false,
                ColumnWeights = (0.3f, 0.7f),
                LeftTextRows = leftList.Count == 0 ? [] : leftList.ToArray(),
                RightTextRows = rightList.Count == 0 ? [] : rightList.ToArray(),
                AddExtraTopAndBottomPadding = true,
                InitiallyHidden = initiallyHidden,
                BottomAnchoredButtonGroupConfiguration = GetPersonalInformationButtonGroupConfig(person),
            };

            return new ListItemModel
            {
                Title = TXT.Get("contact"),
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = _personalInformationTileConfig,
            };
        }

        /// <summary>
        /// For a non-null person it shows the tile, pushes new caption and name pairs through
        /// UpdateText (only if the view has set that callback) and replaces the buttons with ones
        /// computed for this person. For a null person it hides the tile.
        /// </summary>
        private void UpdatePersonalInformationTile(PersonModel person)
        {
            if (person != null)
            {
                _personalInformationTileConfig.SetTileVisible(true);

                _personalInformationTileConfig.TextConfiguration.UpdateText?.Invoke((new AttributedTextItem[]
                {
                    new AttributedTextItem
                    {
                        Text = "Medlem:",
                        TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                    },
                }, new AttributedTextItem[]
                {
                    new AttributedTextItem
                    {
                        Text = person.FullName(),
                        TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    },
                }));

                _personalInformationTileConfig.BottomAnchoredButtonGroupConfiguration.UpdateButtons(GetPersonalInformationButtonGroupConfig(person));
            }
            else
            {
                _personalInformationTileConfig.SetTileVisible(false);
            }
        }

        private ButtonGroupConfiguration GetPersonalInformationButtonGroupConfig(PersonModel person)
        {
            // A mobile number with visible characters enables both the SMS and the phone button.
            // Email is checked on its own.
            var canReachBySMS = person != null && person.Mobile != null && person.Mobile.HasVisibleCharacters();
            var canReachByEmail = person != null && person.Email != null && person.Email.HasVisibleCharacters();

            return new ButtonGroupConfiguration(
                buttonType: ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                orientation: Orientation.Horizontal,
                separators: ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                buttonConfigurations:
                [
                    new ButtonConfiguration()
                        .SetIdentifier("email")
                        .SetText("Email")
                        .SetIconBundleResource("Email_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(canReachByEmail)
                        .SetButtonAction(_ => HandlePersonalInformationEmailButtonClicked(), null)
                    ,
                    new ButtonConfiguration()
                        .SetIdentifier("sms")
                        .SetText("SMS")
                        .SetIconBundleResource("Feedback_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(canReachBySMS)
                        .SetButtonAction(_ => HandlePersonalInformationSMSButtonClicked(), null)
                    ,
                    new ButtonConfiguration()
                        .SetIdentifier("mobile")
                        .SetText("Mobil")
                        .SetIconBundleResource("Phone_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(canReachBySMS)
                        .SetButtonAction(_ => HandlePersonalInformationMobileButtonClicked()),
                ]);
        }

        /// <summary>
        /// The contact handlers read `_member.Person`, not the person the tile was built with. They
        /// return silently when no member or person is set and show an alert when the value is
        /// empty.
        /// </summary>
        private void HandlePersonalInformationEmailButtonClicked()
        {
            if (_member == null)
            {
                return;
            }

            if (_member.Person == null)
            {
                return;
            }

            if (_member.Person.Email.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen e-meil adresse associeret med personen", TXT.Info, TXT.Ok);
            }
            else
            {
                RequestEmailSender(null, _member.Person.Email);
            }
        }

        private void HandlePersonalInformationSMSButtonClicked()
        {
            if (_member == null)
            {
                return;
            }

            if (_member.Person == null)
            {
                return;
            }

            if (_member.Person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
            }
            else
            {
                // The single number is wrapped in a new array for the SMS composer; the phone
                // dialer gets the same treatment below.
                RequestSMSComposer(_member.Person.Mobile.ToNewArray());
            }
        }

        private void HandlePersonalInformationMobileButtonClicked()
        {
            if (_member == null)
            {
                return;
            }

            if (_member.Person == null)
            {
                return;
            }

            if (_member.Person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
            }
            else
            {
                RequestPhoneDialer(_member.Person.Mobile.ToNewArray());
            }
        }

        private ListItemModel GetStaticInfoTile(bool initiallyHidden)
        {
            // One 10-unit UI dimension is used for all four box insets.
            var insetDimension = 10.UIDimension();

            // The payload is an empty array when there is no detail yet, as in text mode before a
            // pick. UpdateFormWithMember later pushes the full text through
            // UpdateAttributedTextItems.
            return new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = GetStaticInfoTileText(),
                TileConfiguration = _staticInfoTileConfig = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    AlignBaseStackViewUnderLabel = true,
                    BoxInsets = new Insets(insetDimension, insetDimension, insetDimension, insetDimension),
                    LeftSideImage = null,
                    ShowVisualClickEffect = false,
                    InitiallyHidden = initiallyHidden,
                }
            };
        }

        private AttributedTextItem[] GetStaticInfoTileText()
        {
            // The captions use 12pt regular text, while the values from MakeText use 14pt, which
            // sets captions apart from values.
            AttributedTextItem Label(string text)
            {
                return new AttributedTextItem
                {
                    Text = text,
                    TextSize = 12,
                    FontWeight = SystemFontWeight.Regular,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                };
            }

            if (_requestDetail == null)
            {
                return [];
            }

            var warnings = TXT.Get("none");
            var hasWarnings = false;

            // A warning appears only when a balance exists and is above zero. A missing, zero or
            // negative balance keeps the "none" text in normal style. For example, a balance of
            // 150 gives "Medlemmets saldo er 150" in red demibold.
            if (_requestDetail.DebtorBalance.HasValue)
            {
                if (_requestDetail.DebtorBalance.Value > 0)
                {
                    warnings = $"Medlemmets saldo er {_requestDetail.DebtorBalance.Value}";
                    hasWarnings = true;
                }
            }

            // A bold 15pt "Info" heading is followed by four caption/value pairs separated by
            // blank lines. Missing dates show the not-specified text, and a blank remark shows
            // "none".
            return new AttributedTextItem[]
            {
                new AttributedTextItem
                {
                    Text = "Info",
                    TextSize = 15,
                    FontWeight = SystemFontWeight.Bold,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                },
                AttributedTextItem.Newlines(2),
                

                Label(TXT.Get("warnings")),
                AttributedTextItem.Newline,
                MakeText(warnings, hasWarnings),
                AttributedTextItem.Newlines(2),

                Label("Sidst indmeldt"),
                AttributedTextItem.Newline,
                MakeText(_requestDetail.LastRegisteredDate.HasValue ? _requestDetail.LastRegisteredDate.Value.FormatDateDDMMYYYY("-") : TXT.Get("not_specified"), false),
                AttributedTextItem.Newlines(2),

                Label("Sidst udmeldt"),
                AttributedTextItem.Newline,
                MakeText(_requestDetail.LastExitDate.HasValue ? _requestDetail.LastExitDate.Value.FormatDateDDMMYYYY("-") : TXT.Get("not_specified"), false),
                AttributedTextItem.Newlines(2),

                Label("Bemærkning"),
                AttributedTextItem.Newline,
                MakeText((_requestDetail.Remark.HasVisibleCharacters() ? _requestDetail.Remark : TXT.Get("none")), false),
            };
        }

        /// <summary>
        /// A warning value switches to demibold and the CtaRed color; otherwise the text is regular
        /// and black.
        /// </summary>
        private static AttributedTextItem MakeText(string text, bool warning = false)
        {
            return new AttributedTextItem
            {
                Text = text,
                TextSize = 14,
                FontWeight = warning ? SystemFontWeight.DemiBold : SystemFontWeight.Regular,
                TextColor = warning ? StyleManager.AppColor.CtaRed.ColorInfo : StyleManager.AppColor.FootballBlack.ColorInfo,
            };
        }

        /// <summary>
        /// In text mode the single button rejects while no detail exists and approves once one has
        /// loaded, matching the label that UpdateFormWithMember switches.
        /// </summary>
        private void HandleTextRequestSubmitButtonClicked()
        {
            if (_requestDetail == null)
            {
                HandleRejectButtonClicked();
            }
            else
            {
                HandleAcceptButtonClicked();
            }
        }

        /// <summary>
        /// Sends the resign model as filled so far. The activity indicator id depends on the mode.
        /// The call sits between Throttle.Initialize and an awaited Finalize before the indicator
        /// goes off. On success the mail dialog opens with the server's message, a failure shows
        /// that message, and a null result shows the generic update error.
        /// </summary>
        private async void HandleAcceptButtonClicked()
        {
            _submitButtonsTileModel.ActivityIndicator.On(IsTextRequest ? "button" : "right_button");

            var t = Throttle.Initialize();

            var result = await ServiceAPI.KlubOffice.ApproveResignMemberRequest(_resignMemberModel);

            await t.Finalize();

            _submitButtonsTileModel.ActivityIndicator.Off(IsTextRequest ? "button" : "right_button");

            if (result != null)
            {
                if (result.IsSuccess)
                {
                    ShowMailDialog(true, result.MessageText);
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
        }

        private async void HandleRejectButtonClicked()
        {
            // Rejection needs either a detail or a source request, and also a member. In text mode
            // that means a member must have been picked first.
            if (_requestDetail == null && _sourceRequest == null)
            {
                ShowAlertDialog("Der mangler data for at udføre handlingen", TXT.Info, TXT.Ok);
                return;
            }

            if (_member == null)
            {
                ShowAlertDialog("Du mangler at vælge et medlem", TXT.Info, TXT.Ok);
                return;
            }

            _submitButtonsTileModel.ActivityIndicator.On(IsTextRequest ? "button" : "left_button");

            var t = Throttle.Initialize();

            // The detail's id is preferred and the source request id is the fallback. A null club
            // comment is sent as an empty string.
            var result = await ServiceAPI.KlubOffice.RejectResignMemberRequest(_requestDetail != null ? _requestDetail.Id : _sourceRequest.Id, _member.MemberId, _userId, _clubComment.EmptyIfNull());

            await t.Finalize();

            _submitButtonsTileModel.ActivityIndicator.Off(IsTextRequest ? "button" : "left_button");

            if (result != null)
            {
                if (result.IsSuccess)
                {
                    ShowMailDialog(false, result.MessageText);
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
        }

        /// <summary>
        /// Fetches the mail recipients for the club, member and sport, plus the club's resignation
        /// template texts, then starts the dialog interaction. The dialog's right button sends the
        /// mail; its left button and its close request both dismiss it.
        /// </summary>
        private async void ShowMailDialog(bool requestApproved, string dialogInfoText)
        {
            var mailRecievers = await ServiceAPI.KlubOffice.GetResignMemberMailRecievers(
                ClubAccess.ClubId,
                _sourceRequest.MemberId,
                _sourceRequest.SportId);

            var fixedTextItems = await ServiceAPI.KlubOffice.GetListTemplateText(ClubAccess.ClubId, TemplateTextType.ResignMember);

            var interaction = new KlubOfficeMailDialogViewInteraction(mailRecievers, fixedTextItems.ToArray())
            {
                ViewTitle = "Udmeldelse",
                InfoText = dialogInfoText,
                UnderlyingViewModelProviderId = RuntimeID,
                ClubAccess = ClubAccess,
                RightSubmitButtonAction = x =>
                {
                    // An HTML body is read asynchronously. EndReadHtml is set before BeginReadHtml
                    // is invoked so the read result reaches ProcessMail. A plain-text body is
                    // passed straight through.
                    if (x.mailDialog.MailBodyIsHtml)
                    {
                        x.mailDialog.EndReadHtml = result =>
                        {
                            ProcessMail(x.mailDialog.MailSubjectInputText, result, x.mailDialog);
                        };

                        x.mailDialog.BeginReadHtml?.Invoke();
                    }
                    else
                    {
                        ProcessMail(x.mailDialog.MailSubjectInputText, x.mailDialog.MailBodyInputText, x.mailDialog);
                    }
                },
                LeftSubmitButtonAction = x =>
                {
                    DismissMailDialog();
                },
                CloseRequest = () =>
                {
                    DismissMailDialog();
                },
                OnWebViewJavaScriptError = error =>
                {
                    // Template script errors are always logged. Dev debug builds also show the
                    // error details in the alert.
                    SSLogger.Log($"KlubOfficeMailDialog JS Error :: {error}");

                    if (Global.IsDevDebug)
                    {
                        ShowAlertDialogWithDevInfo("Der opstod en fejl ved behandling af mail skabelonen", error, TXT.Error);
                    }
                    else
                    {
                        ShowAlertDialog("Der opstod en fejl ved behandling af mail skabelonen", TXT.Error, TXT.Ok);
                    }
                },
            };

            interaction.MailDialogConfiguration.RecipientControlsHeadline = "Send evt. email til medlem";

            StartViewInteraction(interaction);
        }

        private void DismissMailDialog()
        {
            // Pops two navigation levels with the flag set to true. This serves cancel, close and
            // the end of a successful send alike.
            RequestPopLevels(2, true);
        }

        /// <summary>
        /// Both the subject and the body must contain more than whitespace before anything is sent.
        /// The assignment and CC id lists become null when the dialog has no such recipients.
        /// </summary>
        private async void ProcessMail(string mailSubject, string mailBody, KlubOfficeMailDialogViewInteraction interaction)
        {
            if (mailSubject.IsNullEmptyOrWhiteSpace() ||
                mailBody.IsNullEmptyOrWhiteSpace())
            {
                ShowAlertDialog("Udfyld emne og besked for at sende en mail", TXT.Info, TXT.Ok);
                return;
            }

            var model = new KOMailModel
            {
                Subject = interaction.MailSubjectInputText,
                BodyText = mailBody,
                ClubAssignmentList = interaction.AssignmentRecipients?.Select(y => y.Id).ToArray(),
                PersonList = interaction.CcRecipients?.Select(y => y.Person.Id).ToArray(),
            };

            // SubmissionWillBegin and SubmissionDidEnd bracket the send so the dialog can show its
            // busy state. The throttle here is initialized with 600.
            interaction.SubmissionWillBegin?.Invoke();

            var t = Throttle.Initialize(600);

            // The request id comes from the resign model, which FillResignModel copied from the
            // detail.
            var result = await ServiceAPI.KlubOffice.SendMailResignMemberRequest(
                model,
                _resignMemberModel != null ? _resignMemberModel.Id : _sourceRequest.Id,
                _userId
            );

            await t.Finalize();

            interaction.SubmissionDidEnd?.Invoke();

            if (result == null)
            {
                ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
            }
            else if (result.IsSuccess)
            {
                // After a successful send, the user acknowledges the message before the dialog is
                // dismissed.
                await AwaitAlertDialog(result.MessageText, TXT.Info, true);
                DismissMailDialog();
            }
            else
            {
                ShowAlertDialog(result.MessageText, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// The pick is accepted only after GetMemberConfirmationByFirstName checks it against the
        /// request person's first name. It then stores the member, updates the picker label and, in
        /// text mode, loads the detail for that member. Because the method is async void, any
        /// exception is only logged.
        /// </summary>
        protected override async void HandleMemberPicked(MemberModel? member)
        {
            try
            {
                if (await GetMemberConfirmationByFirstName(member, _sourceRequest.Person!.FirstName))
                {
                    _member = member;

                    UpdateFormDropdownButtonLabelText(_formConfig, "member_list", member?.Person.FullName() ?? TXT.NotChosen);

                    if (IsTextRequest)
                    {
                        // Details are fetched on the first valid pick for a text request, and
                        // again when a different member is picked afterwards.
                        if (_requestDetail == null || _requestDetail.MemberId != _member?.MemberId)
                        {
                            // This is a TextRequest
                            if (_member != null && _member.MemberId != Guid.Empty)
                            {
                                // After this fetch `_requestDetail.MemberId` matches the picked
                                // member, so picking the same member again skips a second fetch.
                                _requestDetail = await ServiceAPI.KlubOffice.GetResignMemberRequest(_sourceRequest.Id, _member.MemberId);
                            }
                        }
                    }

                    // FillResignModel here keeps any ResignDate picked earlier, matching the date
                    // label.
                    if (_requestDetail != null)
                    {
                        // Both steps need the detail: the tiles show its data, and FillResignModel
                        // copies its ids into the model that approval sends.
                        UpdateFormWithMember();
                        FillResignModel();
                    }
                }
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex.Message);
            }
        }

        private void HandleResignDatePicked(DateTime dt)
        {
            // Storing ticks above zero also stops FillResignModel from resetting the date to today
            // on a later member pick.
            _resignMemberModel.ResignDate = dt.Ticks;

            // The dropdown label is updated to the same day-month-year format that the controls
            // started with.
            UpdateFormDropdownButtonLabelText(_formConfig, "resign_date", dt.FormatDateDDMMYYYY("-"));
        }

        private void UpdateFormWithMember()
        {
            // Reveals and refills the info tile, shows the contact tile for the picked member,
            // makes the date control visible and switches the single button to "Udmeld" with the
            // Success style, which matches its switch from reject to approve.
            _staticInfoTileConfig.SetTileVisible(true);
            _staticInfoTileConfig.UpdateAttributedTextItems?.Invoke(GetStaticInfoTileText());

            if (_member != null)
            {
                UpdatePersonalInformationTile(_member.Person);
            }

            // The null-conditional skips the visibility change if the form has no "resign_date"
            // control.
            _formConfig
                .GetDropdownButtonConfiguration("resign_date")
                ?
                .SetControlVisible(true);

            _textRequestSubmitButton?.UpdateTextAndStyle?.Invoke(("Udmeld", ButtonConfiguration.ColorStyle.Success));
        }
    }
}
