/*
 * Builds the list of tiles shown on a team member's info page, after loading the data some of
 * those tiles need. GetData is the entry point: it runs the load commands one after another, then
 * InitTiles reads the ContactPersons, NotificationSettings and CompletedCourses properties that
 * those loads fill in, so tiles must be built only after loading finishes. The viewer's team role
 * and whether the member is the logged-in user decide which loads run and which tiles appear. The
 * passport reminder goes from a tile button to a confirmation dialog, then to the
 * SendPassportReminder command, which calls the service and shows the result in an alert.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Media;
using AlreTor.BLL.Maps;
using Orientation = AlreTor.BLL.Orientation;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    public class HOPlayerInfoViewModel : ViewModelBase
    {
        /// <summary>
        /// True when the member being shown is the logged-in user. Together with the coach role,
        /// this gates the warning tile, the notification settings load and the contact-person
        /// e-mail button.
        /// </summary>
        protected bool PersonIsLocalUser => HOTeamMember.Person.ID == AuthorizationUtils.LocalPerson.ID;

        protected HOTeamDTO.TeamRole TeamRole { get; private set; }

        protected int ClubId { get; private set; }

        protected Guid ClubGuid { get; private set; }

        protected HOTeamMemberDTO HOTeamMember { get; private set; }

        public Action<PersonDTO> OpenSendContactPersonEmail { get; set; }

        public List<UnifiedPerson> ContactPersons { get; private set; }

        public List<CourseDTO> CompletedCourses { get; private set; }

        public List<NotificationSettingDTO> NotificationSettings { get; private set; }

        /// <summary>
        /// Because this is an expression-bodied property, every read builds a new ReactiveCommand.
        /// Calls share no execution state, and the result of one Execute cannot be observed through
        /// a later read of the property.
        /// </summary>
        public ReactiveCommand<Unit, List<PersonDTO>> GetContactPersons =>
            ReactiveCommand.CreateFromTask(token => GetContactPersonsImpl());

        public ReactiveCommand<Unit, List<NotificationSettingDTO>> GetNotificationSettings =>
            ReactiveCommand.CreateFromTask(token => GetNotificationSettingsImpl());

        /// <summary>
        /// Like the other command properties, this creates a new command each time it is read.
        /// </summary>
        public ReactiveCommand<Unit, List<CourseDTO>> GetCompletedCourseList =>
            ReactiveCommand.CreateFromTask(token => GetCompletedCourseListImpl());

        /// <summary>
        /// The bool parameter chooses the channel: true sends the reminder by SMS and false by
        /// e-mail, matching the two reminder buttons.
        /// </summary>
        public ReactiveCommand<bool, DBReturnDTO> SendPassportReminder =>
            ReactiveCommand.CreateFromTask<bool, DBReturnDTO>(x => SendPassportReminderImpl(x));

        /// <summary>
        /// Only stores the member, the club and the viewer's role; nothing is loaded until GetData
        /// is called.
        /// </summary>
        public HOPlayerInfoViewModel(HOTeamMemberDTO hoTeamMember, int clubId, Guid clubGuid, HOTeamDTO.TeamRole teamRole)
        {
            TeamRole = teamRole;
            ClubId = clubId;
            ClubGuid = clubGuid;
            HOTeamMember = hoTeamMember;

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it or see when loading ends. The awaits run
        /// in sequence, so each load finishes before the next one starts and before InitTiles runs.
        /// </summary>
        public async void GetData()
        {
            IsBusy = true;

            await GetContactPersons.Execute();

            // Notification settings are loaded only when a coach is viewing or the member is the
            // local user. When they are not loaded, NotificationSettings stays unset and InitTiles
            // leaves out that tile.
            if (TeamRole == HOTeamDTO.TeamRole.Coach || PersonIsLocalUser)
            {
                await GetNotificationSettings.Execute();
            }

            // Courses are loaded when the member is flagged as having courses, or whenever a coach
            // is viewing.
            if (HOTeamMember.HasCourses || TeamRole == HOTeamDTO.TeamRole.Coach)
            {
                await GetCompletedCourseList.Execute();
            }

            IsBusy = false;
            // Must come after the loads because the tile builders read the properties those loads
            // set.
            InitTiles();
        }

        /// <summary>
        /// The command's result is always null; the loaded people are reached only through
        /// ContactPersons.
        /// </summary>
        public async Task<List<PersonDTO>> GetContactPersonsImpl()
        {
            List<PersonModel> modelPersons = await ServiceAPI.Person.GetListPersonPlayerContact(HOTeamMember.Person.ID);
            // A null or empty service result becomes an empty list. After this method
            // ContactPersons is therefore never null, even when the member has no contacts.
            var personList = modelPersons.NotNullAndAny() ? modelPersons : new List<PersonModel>();

            ContactPersons = new List<UnifiedPerson>();
            // Each PersonModel is converted with UnifiedPerson.FromPersonModel.
            // GetContactPersonsTile later casts selected items back to UnifiedPerson, which relies
            // on this conversion.
            personList.ForEach(x => ContactPersons.Add(UnifiedPerson.FromPersonModel(x)));

            return null;
        }

        private async Task<List<NotificationSettingDTO>> GetNotificationSettingsImpl()
        {
            var settings = new List<NotificationSettingDTO>();
            try
            {
                var payload = new PostPayload();
                // Posts the member's person ID and a category of 1 to the
                // "GetNotificationSettingTypeList" service, then parses the string reply as XML.
                payload.AddItem("Person", HOTeamMember.Person.ID);
                payload.AddItem("Category", 1);

                string response =
                    await new ServiceProxy<string>("GetNotificationSettingTypeList").Post(payload);
                // A null reply leaves settings as the empty list, which is then stored and
                // returned.
                if (response != null)
                {
                    XDocument document = XDocument.Parse(response);

                    if (document != null)
                        settings = NotificationSettingDTO.GetList(document.Root.StripNameSpaces());
                }
            }
            catch
            {
                // Any exception while posting or parsing returns the empty list and skips the
                // assignment below. NotificationSettings then keeps its earlier value, so the tile
                // stays hidden if it was never set.
                return settings;
            }

            // Reached only without an exception. An empty list is stored too, and InitTiles hides
            // the tile for it through NullOrEmpty.
            NotificationSettings = settings;
            return settings;
        }

        /// <summary>
        /// Requests the member's completed courses with a second argument of 1.
        /// </summary>
        private async Task<List<CourseDTO>> GetCompletedCourseListImpl()
        {
            var response =
                await ServiceAPI.Course.GetCompletedCourseList(HOTeamMember.Person.ID, 1);

            // A null response leaves CompletedCourses as it was and returns a new empty list, so
            // the courses tile depends only on earlier successful loads.
            if (response != null)
            {
                CompletedCourses = response;
                return CompletedCourses;
            }

            return new List<CourseDTO>();
        }

        /// <summary>
        /// IsBusy is set here for the length of the call, separately from the flag GetData manages.
        /// </summary>
        private async Task<DBReturnDTO> SendPassportReminderImpl(bool isSms)
        {
            IsBusy = true;

            var response = await ServiceAPI.Person.SendPassportReminder(ClubId, AuthorizationUtils.LocalPerson.ID,
                HOTeamMember.Person.ID, isSms);
            // A successful response shows the server's own message, and an unsuccessful one shows
            // a fixed Danish error text. A null response shows nothing.
            if (response != null)
            {
                if (response.IsSuccess)
                {
                    ShowAlertDialog(response.Message);
                }
                else
                {
                    ShowAlertDialog("Der opstod desværre en fejl under udsendelse af FodboldPas aktiveringspåmindelse.");
                }
            }

            IsBusy = false;
            // Always returns a new DBReturnDTO, so the command's result carries none of the
            // server's response.
            return new DBReturnDTO();
        }

        /// <summary>
        /// The order of the Add calls is the display order: warning, contact, location, contact
        /// persons, courses, notification settings and then the reminder. FlatListItems is replaced
        /// with a whole new list on each call.
        /// </summary>
        public void InitTiles()
        {
            List<ListItemModel> items = new List<ListItemModel>();

            // The warning needs three things: the flag set, text with visible characters, and a
            // viewer who is a coach or the member themselves.
            if (HOTeamMember.ShowWarning && HOTeamMember.ShowWarningText.HasVisibleCharacters())
            {
                if (TeamRole == HOTeamDTO.TeamRole.Coach || PersonIsLocalUser)
                {
                    items.Add(GetWarningTile());
                }
            }

            items.Add(GetContactTile());

            // This check uses HasCharacters, while the address row in GetLocationTile uses
            // HasVisibleCharacters. An address of only spaces therefore shows the tile but no
            // address row.
            if (HOTeamMember.Person.Address.HasCharacters())
            {
                items.Add(GetLocationTile());
            }

            // Passes when the member has no TeamPerson, when its Id is 0, or when the member is
            // the local user. A TeamPerson with Id 5 seen by someone else hides the tile.
            if ((HOTeamMember.TeamPerson != null && HOTeamMember.TeamPerson.Id == 0) || HOTeamMember.TeamPerson == null ||
                PersonIsLocalUser)
            {
                items.Add(GetContactPersonsTile());
            }

            // CompletedCourses is null when the courses were not loaded, and NullOrEmpty covers
            // that as well as an empty result.
            if (!CompletedCourses.NullOrEmpty())
            {
                items.Add(GetCoachLicensesTile());
            }

            if (!NotificationSettings.NullOrEmpty())
            {
                items.Add(GetNotificationSettingsTile());
            }

            // The reminder appears only to coaches, and only for members who have not accepted the
            // conditions.
            if (TeamRole == HOTeamDTO.TeamRole.Coach && !HOTeamMember.Person.HasAcceptedCondititions)
            {
                items.Add(GetFodboldPasReminderTile());
            }

            FlatListItems = items;
        }

        private ListItemModel GetContactTile()
        {
            // The button actions below capture this object, so taps use the phone numbers and
            // e-mail it held when the tile was built.
            var contactInfo = new ContactDTO
            {
                PersonTelephone1 = HOTeamMember.Person.Phone,
                PersonEmail = HOTeamMember.Person.Email,
                PersonMobile = HOTeamMember.Person.Mobile
            };

            ListItemModel tile = new ListItemModel
            {
                CellIdentifier = TileIdentifier.ContactPersonListItem.ToString()
            };
            tile.TileConfiguration = new ContactPersonListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
            {
                ShowVisualClickEffect = false,
                LeftSideImageInspectionTitle = HOTeamMember.Person.FullName,
                LeftSideImageInspectionEnabled = true,
                AddExtraTopAndBottomPadding = true
            };

            tile.Payload = contactInfo;
            tile.Index = 1;

            List<ButtonConfiguration> buttons = new List<ButtonConfiguration>();
            // The SMS and call buttons are both gated on DialablePhoneNumbers, but the number they
            // use comes from contactInfo.PreferredPhoneNumber().
            if (!HOTeamMember.Person.DialablePhoneNumbers.NullOrEmpty())
            {
                buttons.Add(new ButtonConfiguration()
                    .SetText("SMS")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction((ip) => RequestSMSComposer(contactInfo.PreferredPhoneNumber().ToNewArray())));
            }

            if (!HOTeamMember.Person.DialablePhoneNumbers.NullOrEmpty())
            {
                buttons.Add(new ButtonConfiguration()
                    .SetText("Mobil")
                    .SetIconBundleResource("Phone_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction((ip) => RequestPhoneDialer(contactInfo.PreferredPhoneNumber().ToNewArray())));
            }

            // The e-mail button is added only when the e-mail address has visible characters. It
            // passes null as the first argument to RequestEmailSender.
            if (HOTeamMember.Person.Email.HasVisibleCharacters())
            {
                buttons.Add(new ButtonConfiguration()
                    .SetText("Email")
                    .SetIconBundleResource("Email_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetButtonAction((ip) => RequestEmailSender(null, contactInfo.PersonEmail)));
            }

            // Create receives the tile, the provider ID, the buttons and 3, and its result
            // replaces the configuration assigned earlier in this method.
            tile.TileConfiguration = ContactPersonListItemTileConfiguration.Create(tile, RuntimeID, buttons, 3);
            tile.Title = TXT.Get("contact");

            // Only the mobile number and the e-mail get text rows; PersonTelephone1 is used by the
            // buttons but is not shown.
            List<TextRow> textDetails = new List<TextRow>();
            if (HOTeamMember.Person.Mobile.HasVisibleCharacters())
            {
                textDetails.Add(new TextRow("Mobil: " + HOTeamMember.Person.Mobile));
            }

            if (HOTeamMember.Person.Email.HasVisibleCharacters())
            {
                textDetails.Add(new TextRow("Email: " + HOTeamMember.Person.Email));
            }

            tile.TextDetails = textDetails.ToArray();

            return tile;
        }

        private ListItemModel GetLocationTile()
        {
            // The two parts of ZipCitySplit are passed to Create in the positions that follow the
            // address, with Item1 before Item2.
            var zipAndCitySplit = HOTeamMember.ZipCitySplit;
            // Opening the map from the tile goes through RequestMap.
            Action<MapModel> mapOpenDelegate = (x) => RequestMap(x);

            var config = LocationListItemTileConfiguration.Create(HOTeamMember.Person.Address, zipAndCitySplit.Item1,
                zipAndCitySplit.Item2, mapOpenDelegate);
            config.CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
            config.AddExtraTopAndBottomPadding = true;

            var locationTile = new ListItemModel
            {
                CellIdentifier = TileIdentifier.LocationListItem.ToString(),
                TileConfiguration = config,
                Title = "Bopæl"
            };

            List<TextRow> textDetails = new List<TextRow>();

            // Each row is added only when its text has visible characters, so the tile can have
            // zero, one or two rows.
            if (HOTeamMember.Person.Address.HasVisibleCharacters())
                textDetails.Add(new TextRow(HOTeamMember.Person.Address ?? ""));

            if (HOTeamMember.Person.ZipCity.HasVisibleCharacters())
                textDetails.Add(new TextRow(HOTeamMember.Person.ZipCity ?? ""));

            locationTile.TextDetails = textDetails.ToArray();
            return locationTile;
        }

        private ListItemModel GetContactPersonsTile()
        {
            var listItemTileConfig = new ListItemTileConfiguration(TileIdentifier.DetailsListItem)
            {
                AlignBaseStackViewUnderLabel = true,
                ShowVisualClickEffect = false,
                UnderlyingViewModelProviderId = RuntimeID,
                AddExtraTitleTopMargin = true
            };

            // The e-mail button appears only for coaches or the member themselves.
            // OpenSendContactPersonEmail must be assigned before it is tapped, because it is
            // invoked directly with the member's person.
            if (TeamRole == HOTeamDTO.TeamRole.Coach || PersonIsLocalUser)
            {
                listItemTileConfig.BottomAnchoredButtonGroupConfiguration =
                    new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal,
                        ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                        new ButtonConfiguration()
                            .SetText("Send 'opret som kontaktperson' - e-mail")
                            .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                            .SetIconBundleResource("MessageSettings_80")
                            .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                            .SetUnderlyingViewModelProviderId(RuntimeID)
                            .SetButtonAction(
                                (ip) => OpenSendContactPersonEmail.Invoke(HOTeamMember.Person)));
            }

            return new ListItemModel
            {
                Title = "Kontaktpersoner",
                CellIdentifier = TileIdentifier.DetailsListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = ContactPersons,
                TileConfiguration = listItemTileConfig,
                ItemSelected = x => RequestPage(new PersonInfoPageRequest((UnifiedPerson) x,
                    ContactRelationType.None))
            };
        }

        /// <summary>
        /// Shows CompletedCourses as the payload. InitTiles calls this only when that list has
        /// entries.
        /// </summary>
        private ListItemModel GetCoachLicensesTile()
        {
            return new ListItemModel
            {
                Title = "Gennemførte trænerkurser",
                CellIdentifier = TileIdentifier.DetailsListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = CompletedCourses,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.DetailsListItem)
                {
                    AlignBaseStackViewUnderLabel = true,
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID
                }
            };
        }

        /// <summary>
        /// Shows NotificationSettings as the payload. InitTiles adds this tile only when the list
        /// is non-empty.
        /// </summary>
        private ListItemModel GetNotificationSettingsTile()
        {
            return new ListItemModel
            {
                Title = "KampKlar beskedinstillinger",
                CellIdentifier = TileIdentifier.DetailsListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = NotificationSettings,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.DetailsListItem)
                {
                    AlignBaseStackViewUnderLabel = true,
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID,
                    AddExtraTitleTopMargin = true
                }
            };
        }

        private ListItemModel GetFodboldPasReminderTile()
        {
            // The button group is attached to this configuration object after the tile is created,
            // further below.
            ListItemTileConfiguration config = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                ShowVisualClickEffect = false,
                AddExtraTopAndBottomPadding = true
            };

            var buttons = new List<ButtonConfiguration>
            {
                new ButtonConfiguration()
                    .SetText("Send påmindelse om Fodboldpas på sms")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(HOTeamMember.Person.Mobile.HasVisibleCharacters())
                    .SetButtonAction((ip) => ConfirmSendPassportReminder(true)),

                new ButtonConfiguration()
                    .SetText("Send påmindelse om Fodboldpas på e-mail")
                    .SetIconBundleResource("MessageSettings_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(HOTeamMember.Person.Email.HasVisibleCharacters())
                    .SetButtonAction((ip) => ConfirmSendPassportReminder(false))
            };

            var tile = new ListItemModel
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = config,
                Title = TXT.PassportTitle,
                Subtitle = "Spilleren har ikke et aktivt fodboldpas"
            };

            config.BottomAnchoredButtonGroupConfiguration =
                new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge |
                                            ButtonGroupConfiguration.Separator.Middle, buttons.ToArray())
                {
                    MaxColumns = 1
                };

            return tile;
        }

        private ListItemModel GetWarningTile()
        {
            return new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = HOTeamMember.ShowWarningText.ParseHtmlBreakTags(),
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    LeftSideImage = new ImageReference("ic_warning_white_48pt",
                        ImageReference.ReferenceType.EmbeddedResource,
                        StyleManager.AppColor.DangerYellow.ColorInfo)
                }
            };
        }

        /// <summary>
        /// Declared async void so it can run straight from a button action. It formats the
        /// confirmation message with the member's full name.
        /// </summary>
        private async void ConfirmSendPassportReminder(bool isSms)
        {
            string title = TXT.Confirm;
            string message = string.Format(TXT.Get("passport_reminder_confirm_send"), HOTeamMember.Person.FullName);
            var buttonResult = await AwaitConfirmationDialog(message, title, RxInteraction.Command.CancelOption(),
                RxInteraction.Command.Custom1Option(TXT.Send));
            // Only the custom "send" option sends the reminder; cancelling or any other result
            // does nothing.
            if (buttonResult == RxInteraction.Command.RecoveryOption.Custom1)
            {
                // Subscribe is what starts the command here, since a ReactiveCommand's Execute
                // observable does nothing until it is subscribed to. Its result is discarded.
                SendPassportReminder.Execute(isSms).Subscribe();
            }
        }
    }
}
