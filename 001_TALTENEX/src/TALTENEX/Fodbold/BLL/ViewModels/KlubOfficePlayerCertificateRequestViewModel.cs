/*
 * Drives the screen where a club office handles a request for a player certificate, and lets the
 * user accept or reject it. InitForms loads the request detail from ServiceAPI.KlubOffice and
 * decides whether the player is already a known member. It then builds the form tiles, whose
 * control callbacks write straight into one shared KOPlayerCertificateModel. FillForms pushes the
 * loaded member and request data into those tiles through their view-bound delegates. A text-only
 * request hides the member-dependent tiles until HandleMemberPicked supplies a member and refills
 * the forms. The accept and reject handlers send the collected model or a reason to the service
 * and close the view when the call succeeds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using Newtonsoft.Json;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using static TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonGroupConfiguration;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficePlayerCertificateRequestViewModel : KlubOfficeDetailsViewModelBase
    {
        #region GENERAL

        /// <summary>
        /// Id of the logged-in user, read once in the constructor; it is sent as the certificate's
        /// UserId and as the rejecting user in PostRejection.
        /// </summary>
        private readonly int _userId;
        /// <summary>
        /// Summary of the request from the page request; it feeds the header title, the request id,
        /// and the text-only player rows.
        /// </summary>
        private PlayerCertificateRequestModel _sourceRequest;
        /// <summary>
        /// Detail loaded from the service in InitForms, or loaded again for a picked member; null
        /// until the first fetch returns.
        /// </summary>
        private PlayerCertificateRequestDetailModel _request;
        /// <summary>
        /// Outgoing payload for ApprovePlayerCertificateRequest. Form callbacks fill it field by
        /// field while the user edits.
        /// </summary>
        private KOPlayerCertificateModel _certificateRequest = new KOPlayerCertificateModel();

        #endregion

        #region DATA

        /// <summary>
        /// Falls back to a fixed title when the page was opened without a source request.
        /// </summary>
        private string PageHeaderTitle => _sourceRequest == null ? "Indmeldelse" : _sourceRequest.PlayerName;
        private string PageHeaderSummary => null;

        /// <summary>
        /// Tile references are kept so that FillForms and the handlers can reach their controls by
        /// identifier after the list is built.
        /// </summary>
        private FormListItemTileConfiguration _textPlayerForm;
        private TwoColumnTextListItemTileConfiguration _clubPlayerInformationTileConfig;
        private FormListItemTileConfiguration _clubPlayerInformationForm;
        private FormListItemTileConfiguration _deregistrationForm;
        private FormListItemTileConfiguration _playerInfoInputForm;
        private FormListItemTileConfiguration _taltenexBookingPointsForm;
        /// <summary>
        /// Holds the dual-button tile so the accept and reject handlers can switch its activity
        /// indicators on and off.
        /// </summary>
        private ListItemModel _submitButtonsTileModel;

        #endregion

        #region STATE

        /// <summary>
        /// True when neither the fetched request nor the page request carries a member. Every form
        /// reads this flag for its InitiallyHidden state, so it must be set before the Init*
        /// methods run.
        /// </summary>
        private bool _isTextRequest;

        #endregion
        /// <summary>
        /// Member whose data fills the forms. A non-null value is what FillForms treats as "data
        /// loaded".
        /// </summary>
        private MemberModel _member;

        // Page request
        private KlubOfficePlayerCertificateRequestPageRequest _pageRequest;

        /// <summary>
        /// Copies the page request, stamps the local user's id on the payload, and marks the view
        /// for KO analytics. No network work happens here; loading starts in InitForms.
        /// </summary>
        public KlubOfficePlayerCertificateRequestViewModel(KlubOfficePlayerCertificateRequestPageRequest pageRequest) : base(pageRequest.ClubAccess)
        {
            _pageRequest = pageRequest;
            _sourceRequest = pageRequest.RequestModel;
            _userId = AuthorizationUtils.LocalUser.UserID;
            _certificateRequest.UserId = _userId;

            // Three empty slots are allocated up front so the booking-point handlers can index 0
            // to 2 directly, without null checks.
            _certificateRequest.TALTENEXBookingPoints = new KOPlayerCertificateTALTENEXBookingPoint[]
            {
                new KOPlayerCertificateTALTENEXBookingPoint(),
                new KOPlayerCertificateTALTENEXBookingPoint(),
                new KOPlayerCertificateTALTENEXBookingPoint()
            };

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }
        /// <summary>
        /// Builds the header items after the base start logic has run.
        /// </summary>
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            InitPageHeaderItems();
        }
        /// <summary>
        /// Builds a floating page header tile followed by a gray content-header tile, and also
        /// exposes the header config through PageHeaderConfiguration.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            // Returns early once the items exist, so restarting the view does not rebuild or
            // duplicate the header tiles.
            if (PageHeaderItems != null)
            {
                return;
            }

            var tileItems = new List<TileModel>();

            // Float page header
            var pageHeaderConfig = new PageHeaderConfiguration
            {
                Title = PageHeaderTitle,
                Summary = "Anmodning om spillercertifikat",
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };

            PageHeaderConfiguration = pageHeaderConfig;

            tileItems.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = pageHeaderConfig
                }
            );

            tileItems.Add(
                new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            );

            PageHeaderItems = tileItems;
        }
        /// <summary>
        /// num is 1-based and must be 1, 2 or 3 to match the three TALTENEXBookingPoints slots.
        /// </summary>
        void HandleTaltenexPointValueChanged(int num, string point)
        {
            // For example, num = 2 with point "15" stores 15 in TALTENEXBookingPoints[1].Point,
            // parsed with ToInt.
            _certificateRequest.TALTENEXBookingPoints[num - 1].Point = point.ToInt();
        }
        /// <summary>
        /// Same slot mapping as the point handler, but the row name is stored as the raw string
        /// without parsing.
        /// </summary>
        void HandleTaltenexPointRowChanged(int num, string row)
        {
            _certificateRequest.TALTENEXBookingPoints[num - 1].RowName = row;          
        }
        /// <summary>
        /// Column weights for the two inputs of a multi-column text input: 30 and 0 on non-Android
        /// platforms, and 30 and 70 on Android.
        /// </summary>
        float[] GetMultiColumnTextInputWeights()
        {
            if (!Global.AppPlatform.IsAndroid())
            {
                return [30f,0];
            }
            else
            {
                return [30f, 70];
            }
        }
        /// <summary>
        /// Entry point for loading and building the page. It is async void, so callers cannot await
        /// it, and exceptions from the service call are not returned to them.
        /// </summary>
        public async void InitForms()
        {
            // Waits 500 ms before showing the spinner and calling the service.
            await Task.Delay(500);
            ShowHudSpinner("Klargør anmodning...");

            // The payload reuses the source request's id, so the approval refers to the same
            // request that was opened.
            _certificateRequest.Id = _sourceRequest.Id;

            var playerCertificateRequestId = _sourceRequest.Id;
            var clubId = ClubAccess.ClubId;
            // The first fetch passes null for the member id. HandleMemberPicked later fetches
            // again with a real member id.
            var request = await ServiceAPI.KlubOffice.GetPlayerCertificateRequest(playerCertificateRequestId, clubId, null);
            _request = request;

            // Check if request was deleted or not parsed correctly

            if (_request is null)
            {
                await Task.Delay(500);
                DismissHud();

                // A null detail replaces the whole list with an error description. No forms are
                // built, so no later handler has tiles to work with.
                ScrollViewListItems = ListItemModelFactory.NoDataDescription.List(TXT.DefaultErrorMessage);
                return;
            }

            // Branch order decides where the member comes from. The fetched detail wins first,
            // then the preloaded member and detail from the page request, and otherwise the
            // request is treated as text-only.
            if(_request.MemberId.HasValue)
            {
                _member = new MemberModel() { MemberId = _request.MemberId.Value, Person = _request.Person};
                _certificateRequest.MemberId = _request.MemberId.Value;
                _certificateRequest.LastMatchDate = _request.LastPlayedMatch;
                
            }
            else if (_pageRequest.PreloadedMember is not null && _pageRequest.PreloadedRequestDetailModel is not null)
            {
                // The preloaded path also forwards questionnaire answers into the payload, which
                // the member-id path does not do.
                _member = _pageRequest.PreloadedMember;
                _certificateRequest.MemberId = _member.MemberId;
                _certificateRequest.LastMatchDate = _pageRequest.PreloadedRequestDetailModel.LastPlayedMatch;
                _certificateRequest.QuestionAnswerList = _pageRequest.QuestionnaireAnswers?.ToArray();


            }
            else
            {
                // Leaves _member null, so FillForms keeps the member-dependent tiles hidden until
                // a member is picked.
                _isTextRequest = true;

            }

            // All Init* calls come after the branch above, because each one copies _isTextRequest
            // into its tile's InitiallyHidden state.
            var contentItems = new List<ListItemModel>();

            // PLAYER FORMS
            if (_isTextRequest)
            {
                // Only text-only requests get the player form with the member picker, and it is
                // placed first.
                contentItems.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem, InitTextPlayerForm()));
            }

            contentItems.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem,InitDeregistrationForm()));
            contentItems.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem, InitPlayerInfoInputForm()));
            contentItems.Add(ListItemModelFactory.Create(TileIdentifier.FormListItem, InitTaltenexBookingPointsForm()));
            // Keeps the button tile model so the accept and reject handlers can drive its activity
            // indicators.
            contentItems.Add(_submitButtonsTileModel = ListItemModelFactory.DualButton(InitSubmitButtons(), true));



            // The club-player tile is inserted at index 1. For a text request the order becomes
            // text form, player info, deregistration, player input, points, buttons. Otherwise the
            // player info sits directly after deregistration.
            var info = InitClubPlayerInformationTile();
            if (info is not null)
            {
                contentItems.Insert(1, info);
            }



            // Binding the list lets views attach the SetTileVisible and UpdateText delegates.
            // Because FillForms invokes them with ?., any that are still unset are skipped.
            ScrollViewListItems = contentItems;
            await Task.Delay(200);
            // Fills the tiles after a further 200 ms delay, then removes the spinner.
            FillForms();
            DismissHud();
        }
        /// <summary>
        /// Builds the form for a request without a member. It holds a read-only two-column block
        /// "player_info", which FillForms fills, and a "member_list" dropdown.
        /// </summary>
        FormListItemTileConfiguration InitTextPlayerForm()
        {
            _textPlayerForm = CreateFormConfiguration("Anmodet spiller", false,
                  CreateFormSpacerConfiguration(10),
                  CreateTwoColumnTextConfiguration("player_info", "Venstre", "Højre"),
                  CreateFormSpacerConfiguration(10),
                  CreateDropdownButtonConfiguration("member_list", "Find medlem", "", () =>
                  {
                      // Opens the member picker with the current member, sport and birthdate.
                      // HandleMemberPicked updates this same button's label with the chosen
                      // member's name.
                      PickMember(this._member, _sourceRequest.SportId, _sourceRequest.PlayerBirthdate, false);
                  })
                  );

            // Both columns are made non-interactive, so the rows only display text.
            _textPlayerForm.GetControlConfiguration<TwoColumnTextConfiguration>("player_info").LeftTextRowsInteractive = false;
            _textPlayerForm.GetControlConfiguration<TwoColumnTextConfiguration>("player_info").RightTextRowsInteractive = false;
            return _textPlayerForm;
              
        }
        /// <summary>
        /// Builds the tile that shows the member's details, with email, SMS and phone buttons
        /// anchored below. The initial one-row content is replaced by FillForms through
        /// TextConfiguration.UpdateText.
        /// </summary>
        ListItemModel InitClubPlayerInformationTile()
        {
            var leftTextRowList = new List<TextRow>();
            var rightTextRowList = new List<TextRow>();

            // Splits the width 37% for labels and 63% for values.
            var columnWeights = (0.37f, 0.63f);
           

            leftTextRowList.Add(new TextRow("Lorem") { TextColor = StyleManager.AppColor.FootballBlack.ColorInfo });
            rightTextRowList.Add(new TextRow("Ipsum"));

            _clubPlayerInformationTileConfig = new TwoColumnTextListItemTileConfiguration
            {
                ShowVisualClickEffect = false,
                ColumnWeights = columnWeights,
                LeftTextRows = leftTextRowList.ToArray(),
                RightTextRows = rightTextRowList.ToArray(),
                AddExtraTopAndBottomPadding = true,
                LeftTextRowsInteractive = false,
                RightTextRowsInteractive = false,
                
            };

            _clubPlayerInformationTileConfig.TextConfiguration.RightTextAligment = HorizontalAlignment.Left;
            // Both flags are constant true, so the three buttons start enabled. Each handler
            // checks for a missing address or number itself and shows an alert instead.
            var hasEmail = true;
            var hasMobile = true;
            // Email uses the email handler, while SMS and Mobil both depend on the member's Mobile
            // number.
            _clubPlayerInformationTileConfig.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration
            (
                buttonType: ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                orientation: Orientation.Horizontal,
                separators: ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                buttonConfigurations: new ButtonConfiguration[]
                {
			        new ButtonConfiguration()
                        .SetIdentifier("email")
                        .SetText("Email")
                        .SetIconBundleResource("Email_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(hasEmail)
                        .SetButtonAction(new Action(HandleClubPlayerEmailButtonClicked)),
                    new ButtonConfiguration()
                        .SetIdentifier("sms")
                        .SetText("SMS")
                        .SetIconBundleResource("Feedback_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(hasMobile)
                        .SetButtonAction(new Action(HandleClubPlayerSMSButtonClicked)),
                    new ButtonConfiguration()
                        .SetIdentifier("mobile")
                        .SetText("Mobil")
                        .SetIconBundleResource("Phone_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetEnabled(hasMobile)
                        .SetButtonAction(new Action(HandleClubPlayerMobileButtonClicked))
                }.ToArray()
            );
            // Hidden for text-only requests. FillForms calls SetTileVisible(true) once a member
            // exists.
            _clubPlayerInformationTileConfig.InitiallyHidden = _isTextRequest;
            return new ListItemModel
            {
                Title = "Spiller (din klub)",
                CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
                TileConfiguration = _clubPlayerInformationTileConfig,
            };
            
        }
  

        /// <summary>
        /// Builds the deregistration section. The infobox text is replaced in FillForms with the
        /// member's balance, and checkbox1 is checked and locked there when the request is already
        /// resigned.
        /// </summary>
        FormListItemTileConfiguration InitDeregistrationForm()
        {
            _deregistrationForm = CreateFormConfiguration("Udmeldelse", false,
                  CreateFormSpacerConfiguration(10),
                  CreateInfoBoxTileConfiguration("infobox", TXT.LoremIpsumShort, false),
                  CreateCheckboxConfiguration("checkbox1", "Udmeld spiller", false, (x) =>
                  {
                      // Mirrors checkbox1 into ResignMember each time it is toggled.
                      _certificateRequest.ResignMember = x.isChecked;
                  }),
                  CreateCheckboxConfiguration("checkbox2", "Fjern medlemmet fra afdeling og stamhold", true, (x) =>
                  {
                      // The checkbox starts checked, and the payload field is written when the
                      // callback receives a change.
                      _certificateRequest.RemoveFromTeamAndDepartment = x.isChecked;
                  })

             );

            // without icon
            _deregistrationForm.GetControlConfiguration<InfoBoxTileConfiguration>("infobox")
           .With(x =>
           {
               // Clears the image so the infobox is shown without an icon.
               x.LeftSideImage = null;
           });



            // Spacing of 10 before and 5 after separates the first checkbox from the infobox; the
            // second checkbox uses 5 on both sides.
            _deregistrationForm.GetControlConfiguration<FormCheckboxConfiguration>("checkbox1")
         .With(x =>
         {
             x.StackSpacerBefore = 10;
             x.StackSpacerAfter = 5;
         });

            _deregistrationForm.GetControlConfiguration<FormCheckboxConfiguration>("checkbox2")
      .With(x =>
      {
          x.StackSpacerBefore = 5;
          x.StackSpacerAfter = 5;
      });
            // Hidden for text-only requests, like every member-dependent tile.
            _deregistrationForm.InitiallyHidden = _isTextRequest;
            return _deregistrationForm;
                
        }

        /// <summary>
        /// Builds the player details that are sent along with an approval: amateur or professional,
        /// quarantine days and row, last match date, and the no-matches flag.
        /// </summary>
        FormListItemTileConfiguration InitPlayerInfoInputForm()
        {

            _playerInfoInputForm = CreateFormConfiguration($"Udfyld nedenstående oplysninger om spilleren - som medsendes til klubben",false,
                  CreateFormDividerConfiguration(0, 0),
               CreateFormSpacerConfiguration(5),
               CreateTwoColumnTextConfiguration("header1", "Har spillet som:", ""),
               CreateRadioButtonConfiguration("radiobutton1", "Amatør",1, false, (x) =>
               {
                   // Selecting Amatør sets IsAmateur to the button state and clears the other
                   // radio, so the two behave as one group.
                   _certificateRequest.IsAmateur = x.state;
                   UncheckOtherRadioButtons("radiobutton1");
               }),
               CreateRadioButtonConfiguration("radiobutton2", "Professionel",1, false,(x) =>
               {
                   // Selecting Professionel stores the inverse of its state, so checking it gives
                   // IsAmateur = false.
                   _certificateRequest.IsAmateur = !x.state;
                   UncheckOtherRadioButtons("radiobutton2");
               }),
               CreateFormDividerConfiguration(),
               CreateTwoColumnTextConfiguration("header2", "Karantænedage:",null),
               CreateMultiColumnTextInputConfiguration("quarantine_days",
                   [
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Dage",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       (s) =>
                       {
                           // Days are parsed with ToInt into BookingDays; the row next to it is
                           // stored as raw text.
                           _certificateRequest.BookingDays = s.ToInt();
                       }
                   )
                   .SetNumeric(true),
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Række",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       s =>
                       {
                           _certificateRequest.BookingRow = s;
                       }
                   )
                   ],
                   weights: GetMultiColumnTextInputWeights(),
                   separators: ["/"]),

                CreateFormDividerConfiguration(20,30),
               CreateDropdownButtonConfiguration("lastplayed_dropdown", "Sidste spilledato","",() =>
               {
                   
                   // The date picker opens on the current LastMatchDate, or on today when none is
                   // set.
                   PickDate(AlreTor.BLL.DateTimeExtensions.ValueOrToday(_certificateRequest.LastMatchDate),(s) =>
                   {
                       _certificateRequest.LastMatchDate = s;
                       // After a pick the value is non-null, so .Value is set before the label is
                       // formatted.
                       UpdateFormDropdownButtonLabelText(_playerInfoInputForm,"lastplayed_dropdown",_certificateRequest.LastMatchDate.Value.FormatDayMonthYearVerbose(true));
                   });
               }
               ),
               CreateCheckboxConfiguration("checkbox", "Har ikke spillet kampe",false,(x) =>
               {
                   // Stores NoMatches independently; nothing here clears LastMatchDate when it is
                   // checked.
                   _certificateRequest.NoMatches = x.isChecked;
               })
               

             );
            // Replaces the plain header with a bold label and an empty right column. This is
            // invoked through ?., so nothing happens if UpdateText is not yet set.
            _playerInfoInputForm.GetControlConfiguration<TwoColumnTextConfiguration>("header1").UpdateText?.Invoke(
                (
                    [new AttributedTextItem() { Text = "Har spillet som:", FontWeight = SystemFontWeight.Bold }],
                    [new AttributedTextItem()]
                )
                );

            // The radio buttons are read as FormCheckboxConfiguration only to set their stack
            // spacing.
            _playerInfoInputForm.GetControlConfiguration<FormCheckboxConfiguration>("radiobutton1")
       .With(x =>
       {
           x.StackSpacerAfter = 5;
       });

            _playerInfoInputForm.GetControlConfiguration<FormCheckboxConfiguration>("radiobutton2")
     .With(x =>
     {
         x.StackSpacerBefore = 5;
         x.StackSpacerAfter = 5;
     });

            _playerInfoInputForm.GetControlConfiguration<FormCheckboxConfiguration>("checkbox")
     .With(x =>
     {
         x.StackSpacerBefore = 5;
         x.StackSpacerAfter = 5;
     });
            // Hidden for text-only requests until a member is picked.
            _playerInfoInputForm.InitiallyHidden = _isTextRequest;
            return _playerInfoInputForm;
        
        }

        /// <summary>
        /// Builds three point/row input pairs. Row n writes to TALTENEXBookingPoints[n - 1] through
        /// the two handlers above.
        /// </summary>
        FormListItemTileConfiguration InitTaltenexBookingPointsForm()
        {
            _taltenexBookingPointsForm = CreateFormConfiguration
                (
                   "Evt. point i TALTENEX-turneringer",
                   false,
                   CreateFormSpacerConfiguration(10),
                   CreateMultiColumnTextInputConfiguration("taltenex_booking_points_1",
                   [
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Point",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       (s) =>
                       {
                            // Each of the three rows writes to its own slot: row n fills
                            // TALTENEXBookingPoints[n - 1].
                            HandleTaltenexPointValueChanged(1, s);
                       }
                   )                   
                   .SetNumeric(true),
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Række",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       s =>
                       {
                            HandleTaltenexPointRowChanged(1,s);
                       }
                   )
                   ],
                   weights: GetMultiColumnTextInputWeights(),
                   separators: ["/"])
                   // taltenex_booking_points_2
                   ,
                   CreateMultiColumnTextInputConfiguration("taltenex_booking_points_2",
                   [
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Point",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       (s) =>
                       {
                            HandleTaltenexPointValueChanged(2, s);
                       }
                   )                   
                   .SetNumeric(true),
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Række",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       s =>
                       {
                            HandleTaltenexPointRowChanged(2, s);
                       }
                   )
                   ],
                   weights: GetMultiColumnTextInputWeights(),
                   separators: ["/"])
                   // taltenex_booking_points_3
                   ,
                   CreateMultiColumnTextInputConfiguration("taltenex_booking_points_3",
                   [
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Point",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       (s) =>
                       {
                            HandleTaltenexPointValueChanged(3, s);
                       }
                   )                   
                   .SetNumeric(true),
                   new TextInputConfiguration
                   (
                       identifier: null,
                       placeholder: "Række",
                       editMode: TextInputConfiguration.EditModes.Inline,
                       s =>
                       {
                            HandleTaltenexPointRowChanged(3, s);
                       }
                   )
                   ],
                   weights: GetMultiColumnTextInputWeights(),
                   separators: ["/"])
                );
            // Hidden for text-only requests, in the same way as the other member-dependent forms.
            _taltenexBookingPointsForm.InitiallyHidden = _isTextRequest;
            return _taltenexBookingPointsForm;
        }

        /// <summary>
        /// Builds the two submit buttons, reject and then accept. The handlers address their
        /// indicators as "left_button" and "right_button".
        /// </summary>
        DualButtonTileConfiguration InitSubmitButtons()
        {

            var buttonTileConfig = new DualButtonTileConfiguration
            {
                ButtonConfigurations =
                                   (
                                       new ButtonConfiguration()
                                       .SetText(TXT.Reject)
                                       .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                                       .SetSize(SizeCategory.Large)
                                       .SetAlignment(Alignment.Center)
                                       .SetAction(() => HandleRejectButtonClicked()),
                                       new ButtonConfiguration()
                                       .SetText(TXT.Accept)
                                       .SetStyle(ButtonConfiguration.ColorStyle.Success)
                                       .SetSize(SizeCategory.Large)
                                       .SetAlignment(Alignment.Center)
                                       .SetAction(() => HandleAcceptButtonClicked())
                                   )
            };
            return buttonTileConfig;
        }
        /// <summary>
        /// Shows or hides the member-dependent tiles and pushes the current data into them. It runs
        /// after the list is bound and again after a member is picked.
        /// </summary>
        void FillForms()
        {
            // Only the presence of _member counts. A text request whose detail loaded but has no
            // picked member still hides the member tiles.
            var dataLoaded = _member is not null;

            // Visibility controls
            _clubPlayerInformationTileConfig.SetTileVisible?.Invoke(dataLoaded);
            // The points tile uses the same condition as dataLoaded, written inline.
            _deregistrationForm.SetTileVisible?.Invoke(dataLoaded);
            _playerInfoInputForm.SetTileVisible?.Invoke(dataLoaded);
            _taltenexBookingPointsForm.SetTileVisible?.Invoke(_member is not null ? true : false);


            // With a member, rows are built from the person, the club and the request detail.
            // Without one, and only when the text form exists, rows come from the source request
            // summary.
            if (dataLoaded)
            {
                // Fill data fields
                if (_member.Person is not null)
                {
                    // Label and value lists are always added to in pairs, so index i on the left
                    // matches index i on the right.
                    var leftRowList = new List<AttributedTextItem>();
                    var rightRowList = new List<AttributedTextItem>();
                    // Each row is added only when its value has visible characters. A member with
                    // just a name and a club therefore shows two rows.
                    if (_member.Person.FirstName.HasVisibleCharacters())
                    {
                        var row = GetTwoColumnInformationRow("Spiller", _member.Person.FullName());
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                    // Ticks > 0 excludes a default DateTime, so an unset birthdate shows no row.
                    if (_member.Person.DOB is not null && _member.Person.DOB.Value.Ticks > 0)
                    {
                        var row = GetTwoColumnInformationRow("Fødselsdato", _member.Person.DOB?.FormatDateDDMMYYYY());
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                    if (_member.Person.Address.HasVisibleCharacters())
                    {
                        var row = GetTwoColumnInformationRow("Adresse", _member.Person.Address);
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                    if (_member.Person.ZipCity.HasVisibleCharacters())
                    {
                        var row = GetTwoColumnInformationRow("Postnr. By", _member.Person.ZipCity);
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                    // The club name comes from the current club access, not from the request.
                    if (ClubAccess.ClubName.HasVisibleCharacters())
                    {
                        var row = GetTwoColumnInformationRow("Klub", ClubAccess.ClubName);
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                    // Department, primary team and status come from the fetched detail, and are
                    // added only after the person rows.
                    if (_request is not null)
                    {
                        if (_request.DepartmentName.HasVisibleCharacters())
                        {
                            var row = GetTwoColumnInformationRow("Afdeling", _request.DepartmentName);
                            leftRowList.Add(row.atLabel);
                            rightRowList.Add(row.atValue);
                        }
                        if (_request.PrimaryTeamName.HasVisibleCharacters())
                        {
                            var row = GetTwoColumnInformationRow("Primær hold", _request.PrimaryTeamName);
                            leftRowList.Add(row.atLabel);
                            rightRowList.Add(row.atValue);
                        }
                        if (_request.StatusName.HasVisibleCharacters())
                        {
                            var row = GetTwoColumnInformationRow("Status", _request.StatusName);
                            leftRowList.Add(row.atLabel);
                            rightRowList.Add(row.atValue);
                        }

                    }
                    // The collected rows replace the initial content in a single UpdateText call.
                    _clubPlayerInformationTileConfig.TextConfiguration.UpdateText?.Invoke((leftRowList.ToArray(), rightRowList.ToArray()));


                }



            }
            else if (_textPlayerForm is not null)
            {
                // Handles text playerform
                var leftRowList = new List<AttributedTextItem>();
                // Builds the rows shown in the text player form from the summary data only.
                var rightRowList = new List<AttributedTextItem>();

                if (_sourceRequest is not null)
                {
                    if (_sourceRequest.StatusName.HasVisibleCharacters())
                    {
                        var row = GetTwoColumnInformationRow("Status", _sourceRequest.StatusName);
                        leftRowList.Add(row.atLabel);
                        rightRowList.Add(row.atValue);
                    }
                }

                if (_sourceRequest.PlayerName.HasVisibleCharacters())
                {
                    var row = GetTwoColumnInformationRow("Spiller", _sourceRequest.PlayerName);
                    leftRowList.Add(row.atLabel);
                    rightRowList.Add(row.atValue);
                }
                // Birthdate here is a non-nullable value, so only the Ticks > 0 check filters a
                // default date.
                if (_sourceRequest.PlayerBirthdate.Ticks > 0)
                {
                    var row = GetTwoColumnInformationRow("Fødselsdato", _sourceRequest.PlayerBirthdate.FormatDateDDMMYYYY());
                    leftRowList.Add(row.atLabel);
                    rightRowList.Add(row.atValue);
                }

                if (_sourceRequest.ClubName.HasVisibleCharacters())
                {
                    var row = GetTwoColumnInformationRow("Klub", _sourceRequest.ClubName);
                    leftRowList.Add(row.atLabel);
                    rightRowList.Add(row.atValue);
                }

                
                

                // Both the control lookup and its delegate are null-checked, so a missing binding
                // skips the update.
                _textPlayerForm.GetControlConfiguration<TwoColumnTextConfiguration>("player_info")?.UpdateText?.Invoke((leftRowList.ToArray(), rightRowList.ToArray()));
            }




            // Runs for both member and text requests whenever a detail is loaded.
            if (_request is not null)
            {
                // A missing balance shows as 0, and the "0.00" format gives two decimals, for
                // example 12.5 becomes "12.50".
                var balance = _request.DebtorBalance ?? 0;
                var message = $"Medlemmets saldo er: {balance.ToString("0.00")}{ControlChars.NewLines(2)}OBS, hvis spilleren ikke udmeldes vil han/hun fortsat kunne vælges på holdkort.";
                _deregistrationForm.GetControlConfiguration<InfoBoxTileConfiguration>("infobox")?.UpdateInfoText?.Invoke((message, false));

                // For an already resigned member, resignation is shown as checked and the checkbox
                // is disabled so it cannot be undone here.
                if (_request.IsResigned)
                {
                    _deregistrationForm.GetControlConfiguration<FormCheckboxConfiguration>("checkbox1")
                        ?.With(control =>
                        {
                            control.SetChecked?.Invoke(true);
                            control.SetEnabled?.Invoke(false);
                        }
                        );
                }

                // Pre-labels the last-match dropdown from the detail, matching the LastMatchDate
                // that InitForms copied into the payload.
                if (_request.LastPlayedMatch is not null)
                {
                    UpdateFormDropdownButtonLabelText(_playerInfoInputForm, "lastplayed_dropdown", _request.LastPlayedMatch.Value.FormatDayMonthYearVerbose(true));
                }

            }




        }

        #region BUTTON HANDLERS

        /// <summary>
        /// The contact handlers return silently when there is no member or person. They show an
        /// alert only when the specific contact field is empty.
        /// </summary>
        void HandleClubPlayerEmailButtonClicked()
        {
            if (_member is null)
            {
                return;
            }
            if (_member.Person is null)
            {
                return;
            }

            // The email field is checked with NullOrEmpty, so a non-empty address is passed on
            // without further checks.
            if (_member.Person.Email.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen e-meil adresse associeret med personen", TXT.Info, TXT.Ok);
                return;
            }
            else
            {
                RequestEmailSender(null, _member.Person.Email);
            }

            return;
        }
        /// <summary>
        /// SMS uses the member's Mobile field, the same one the phone button uses.
        /// </summary>
        void HandleClubPlayerSMSButtonClicked()
        {
            if (_member is null)
            {
                return;
            }
            if (_member.Person is null)
            {
                return;
            }

            if (_member.Person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
                return;
            }
            else
            {
                // The number is wrapped in a single-element array for the SMS composer.
                RequestSMSComposer(_member.Person.Mobile.ToNewArray());
            }

            return;
        }
        /// <summary>
        /// Opens the phone dialer with the member's mobile number, using the same guards as the SMS
        /// handler.
        /// </summary>
        void HandleClubPlayerMobileButtonClicked()
        {
            if (_member is null)
            {
                return;
            }
            if (_member.Person is null)
            {
                return;
            }

            if (_member.Person.Mobile.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
                return;
            }
            else
            { 
                RequestPhoneDialer(_member.Person.Mobile.ToNewArray());
            }

                return;
        }

        /// <summary>
        /// Sends the collected payload for approval.
        /// </summary>
        async void HandleAcceptButtonClicked()
        {

            // A text-only request cannot be approved until a member has been picked, because the
            // payload would have no member id.
            if (_isTextRequest && _member is null)
            {
                ShowAlertDialog("Vælg et medlem du vil godkende", TXT.Error, TXT.Ok);
                return;
            }
            // The indicator for the right-hand (accept) button stays on until the service call
            // returns.
            _submitButtonsTileModel.ActivityIndicator.On("right_button");

            // Throttle.Initialize and the awaited Finalize wrap the service call.
            var t = Throttle.Initialize();

            // Logs the payload as JSON before it is sent.
            SSLogger.Log(_certificateRequest.ToJson(true));

            var result = await ServiceAPI.KlubOffice.ApprovePlayerCertificateRequest(_certificateRequest);

            await t.Finalize();
            _submitButtonsTileModel.ActivityIndicator.Off("right_button");



            // A null result means the call failed, and a generic error is shown. A failed result
            // shows the service's message. A success waits for the user to dismiss the message,
            // then closes the view after 250 ms.
            if (result is not null)
            {
                if (result.IsSuccess)
                {
                    await AwaitAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    await Task.Delay(250);
                    RequestCloseView();
                }
                else
                {
                    this.ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                }
            }
            else
            {
                this.ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
            }
        }
        /// <summary>
        /// Rejection is a chain: confirm, then ask for a mandatory reason, then post the reason
        /// through PostRejection.
        /// </summary>
        async void HandleRejectButtonClicked()
        {

            // This guard passes as long as either the detail or the summary exists.
            if (_request is null && _sourceRequest is null)
            {
                ShowAlertDialog("Der mangler data for at udføre handlingen", TXT.Info, TXT.Ok);
                return;
            }

            var msg = "Er du sikker på at du vil afvise anmodningen?";
            // Any negative answer stops the flow before the reason prompt appears.
            var confirmation = await AwaitConfirmationDialog(
                message: msg,
                caption: "Afvis anmodningen",
                RxInteraction.Command.CancelOption(),
                RxInteraction.Command.ConfirmOption("Afvis")
            );

            // Don't reject if click was negative
            if (confirmation.IsNegative())
            {
                return;
            }

            // Cancelling the prompt shows a "not submitted" alert after 350 ms. Submitting
            // continues only when a reason was given.
            RequestTextPromptFootballDialog(
              title: "Afvis anmodningen",
              text: "Angiv en årsag",
              isMandatory: true,
              TextPromptOutputRequirements.SubmitButtonToggle(),
              SSAction.Cancel(async x =>
              {
                  await Task.Delay(350);
                  ShowAlertDialog("Afvisning blev ikke indsendt", TXT.Info, TXT.Ok);
              }),
              SSAction.Submit("Afvis", true, (x) =>
              {
                  // The payload must be a string with visible characters, otherwise nothing is
                  // posted and no message is shown.
                  if (x.Payload is string confirmText)
                  {
                      if (confirmText.HasVisibleCharacters())
                      {
                          PostRejection(confirmText);
                      }
                  }
              })
        );
        }
        /// <summary>
        /// Posts the rejection reason and shows its outcome, following the same null, failure and
        /// success handling as the accept handler.
        /// </summary>
        async void PostRejection(string rejectReason)
        {
            await Task.Delay(250);
            _submitButtonsTileModel.ActivityIndicator.On("left_button");

            var t = Throttle.Initialize();

            // Uses the detail's id, the local user id, and the questionnaire answers from the page
            // request.
            var result = await ServiceAPI.KlubOffice.RejectPlayerCertificateRequest(_request.Id, _userId, rejectReason, _pageRequest.QuestionnaireAnswers?.ToArray());
            await t.Finalize();
            _submitButtonsTileModel.ActivityIndicator.Off("left_button");

            if (result is not null)
            {
                if (result.IsSuccess)
                {
                    await AwaitAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                    await Task.Delay(250);
                    RequestCloseView();
                }
                else
                {
                    this.ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
                }
            }
            else
            {
                this.ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
            }
        }

        #endregion



        // Update the "find medlem" button label and load the request for the picked member
        protected override async void HandleMemberPicked(MemberModel member)
        {
            // A null pick is ignored, and the current member stays unchanged.
            if (member is null)
                return;

            // Confirmation for name equality
            var shouldProceed = await GetMemberConfirmationByFirstName(member, _sourceRequest.PlayerName);
            // Stops when GetMemberConfirmationByFirstName returns false, leaving _member and the
            // label untouched.
            if (!shouldProceed) return;

            // The member and its id are stored before any refetch, so the payload already refers
            // to the picked member.
            _member = member;
            UpdateFormDropdownButtonLabelText(_textPlayerForm, "member_list", member?.Person?.FullName() ?? TXT.NotChosen);
            _certificateRequest.MemberId = member.MemberId;

            // Only text-only requests refetch the detail for the picked member and refill the
            // forms.
            if (_isTextRequest)
            {
                // Guid.Empty is treated as no member, so the refetch is skipped.
                if (_member is not null && _member.MemberId != Guid.Empty)
                {
                    var request = await ServiceAPI.KlubOffice.GetPlayerCertificateRequest(_sourceRequest.Id, ClubAccess.ClubId, _member.MemberId);
                    _request = request;

                }
                // If the refetch returns null, _request stays null and FillForms is not called, so
                // the member tiles remain hidden.
                if (_request is not null)
                {
                    // The detail's member id wins when present; otherwise the picked member's id
                    // is kept.
                    _certificateRequest.MemberId = _request.MemberId ?? member.MemberId;
                    _certificateRequest.LastMatchDate = _request.LastPlayedMatch;
                    FillForms();
                }


            }


            
        }
        /// <summary>
        /// Radio buttons in the player input form act as a single group. Every radio other than the
        /// selected one is unchecked through its SetChecked delegate.
        /// </summary>
        void UncheckOtherRadioButtons(string selectedRadioButtonId)
        {
            this._playerInfoInputForm.GetControlConfigurations<FormRadioButtonConfiguration>()
                ?.ForEach(x =>
                    { 
                        // Controls are matched by identifier, so the selected radio keeps its
                        // state.
                        if (x.Identifier != selectedRadioButtonId)
                        {
                            (x as FormRadioButtonConfiguration).SetChecked?.Invoke(false);
                        }

                    });
        }
    }
}
