/*
 * Shows the local person's two kinds of contact relation, player contacts and responsibilities, as
 * two list tiles with buttons to add a relation or send an invite. GetData runs the two load
 * commands one after the other and then builds the tiles from both lists. It runs on every resume
 * except the first. Each add button opens a form that stores a typed username and password in
 * fields. The form's main button calls AddContactRelation, which inserts the relation with those
 * credentials, broadcasts on "UserContactsListIsDirty" when it succeeds, and closes the form. The
 * constructor registers the instance with ViewModelProvider under RuntimeID, the same id each tile
 * carries as UnderlyingViewModelProviderId.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Orientation = AlreTor.BLL.Orientation;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UserAccountContactsViewModel : UserAccountViewModel
    {
        #region Properties


        private bool _addingContactProgressing = false;
        public bool AddingContactProgressing
        {
            get => _addingContactProgressing;
            set => this.RaiseAndSetIfChanged(ref _addingContactProgressing, value);
        }

        private List<PersonModel> _contacts;
        public List<PersonModel> Contacts
        {
            get => _contacts;
            set => this.RaiseAndSetIfChanged(ref _contacts, value);
        }

        private List<PersonModel> _contact_responsibilities;
        public List<PersonModel> ContactResponsibilities
        {
            get => _contact_responsibilities;
            set => this.RaiseAndSetIfChanged(ref _contact_responsibilities, value);
        }

        public Action<UnifiedPerson> OpenSendContactPersonEmail { get; set; }

        #endregion

        #region I18N


        /// <summary>
        /// Each of these four helpers picks the responsibility text key when responsible is true
        /// and the contact person key otherwise.
        /// </summary>
        public static string InfoText(bool responsible = false) => TXT.Get(responsible ? "contact_responsibility_info_text" : "contact_person_info_text");
        public static string AddContactRelationTitleText(bool responsible = false) => TXT.Get(responsible ? "contact_responsibility_creation_title" : "contact_person_creation_title");
        public static string AddContactRelationSummaryText(bool responsible = false) => TXT.Get(responsible ? "contact_responsibility_creation_summary" : "contact_person_creation_summary");
        public static string AddContactRelationButtonText(bool responsible = false) => TXT.Get(responsible ? "contact_responsibility_creation_button_text" : "contact_person_creation_button_text");

        #endregion

        #region Reactive commands

        // Event handling
        public ReactiveUI.ReactiveCommand<Unit, bool> GetContacts => ReactiveUI.ReactiveCommand.CreateFromTask((CancellationToken _) => { return GetContactsImpl(); });
        /// <summary>
        /// Like GetContacts, this builds a new command on every read and ignores its cancellation
        /// token.
        /// </summary>
        public ReactiveUI.ReactiveCommand<Unit, bool> GetContactResponsibilities => ReactiveUI.ReactiveCommand.CreateFromTask((CancellationToken _) => { return GetContactResponsibilitiesImpl(); });

        #endregion

        #region Constructor

        public UserAccountContactsViewModel()
        {
            // Set this view model instance to be the preserved by the provider
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        #endregion

        #region Data Objects

        #endregion

        #region Implementation


        public async Task<bool> GetContactsImpl()
        {
            List<PersonModel> result = await ServiceAPI.Person.GetListPersonPlayerContact(AuthorizationUtils.LocalPerson.ID);
            // A null or empty service result becomes an empty list, so Contacts is never null
            // after this. The method returns true only when at least one contact came back.
            Contacts = result.NotNullAndAny() ? result : new();
            return Contacts.NotNullAndAny();
        }

        public async Task<bool> GetContactResponsibilitiesImpl()
        {
            List<PersonModel> result = await ServiceAPI.Person.GetListPersonContact(AuthorizationUtils.LocalPerson.ID);
            // Uses the same rule as GetContactsImpl: a null or empty result becomes an empty list,
            // and the method returns true only when the list has entries.
            ContactResponsibilities = result.NotNullAndAny() ? result : new();
            return ContactResponsibilities.NotNullAndAny();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // This method loads no data on the first resume and reloads only on later ones.
            if (!firstResume)
                GetData();
        }

        /// <summary>
        /// Contacts load before responsibilities, and IsBusy covers both awaits.
        /// </summary>
        public async void GetData()
        {
            IsBusy = true;
            await GetContacts.Execute();
            await GetContactResponsibilities.Execute();
            IsBusy = false;

            // Tiles are built only after both loads finish, because ContactsListItem reads both
            // lists.
            InitTiles();
        }

        private void InitTiles()
        {
            // The order fixes the page layout: the contact persons tile comes first and the
            // responsibilities tile second.
            FlatListItems =
            [
                ContactsListItem(false),
                ContactsListItem(true)
            ];
        }
        /// <summary>
        /// responsible chooses the list, title, buttons, empty-list text and the relation type
        /// passed on when a person is tapped.
        /// </summary>
        private ListItemModel ContactsListItem(bool responsible = false)
        {
            List<PersonModel> persons = responsible ? ContactResponsibilities : Contacts;

            // The responsibility tile gets a single Add button. The contact tile gets Invite and
            // Add, so its separator flags add Middle between the two buttons.
            ButtonGroupConfiguration action =
                responsible
                ? new(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.TopEdge,
                    new ButtonConfiguration()
                        .SetText(TXT.Get("add"))
                        .SetIconBundleResource("AddPerson_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                        .SetAction(() => AddContactRelationViewInteraction(responsible)))
                : new(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                    new ButtonConfiguration()
                        .SetText(TXT.Get("invite"))
                        .SetIconBundleResource("Send_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                        .SetButtonAction(() => OpenSendContactPersonEmail(AuthorizationUtils.LocalPerson)),
                    new ButtonConfiguration()
                        .SetText(TXT.Get("add"))
                        .SetIconBundleResource("AddPerson_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetStyle(ButtonConfiguration.ColorStyle.DarkGray)
                        .SetAction(() => AddContactRelationViewInteraction(responsible)));

            // Payload is the person list itself. When the list is empty the tile shows InfoText
            // for the same kind of relation.
            return new()
            {
                Title = responsible ? TXT.Get("contact_responsibilities") : TXT.Get("contact_persons"),
                CellIdentifier = TileIdentifier.DetailsListItem.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = persons,
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.DetailsListItem)
                {
                    AlignBaseStackViewUnderLabel = true,
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID,
                    EmptyListInfoText = InfoText(responsible),
                    BottomAnchoredButtonGroupConfiguration = action,
                    BottomAnchoredButtonGroupWithNoAdditionalContent = false
                },
                ItemSelected = (object contact) => RequestPage(new PersonInfoPageRequest((UnifiedPerson)contact, responsible ? ContactRelationType.Responsibility : ContactRelationType.Contact)),
            };
        }

        /// <summary>
        /// Holds the form that is currently open, so its links and buttons and AddContactRelation
        /// can close it. It is replaced each time the form is opened.
        /// </summary>
        private GenericFormControlStackEditPageViewInteraction _addContactRelationViewInteraction;
        /// <summary>
        /// Builds the add-relation form as an ordered list of control configurations and presents
        /// it. The same form serves both relation kinds, differing in texts and the extra
        /// account-creation link.
        /// </summary>
        private void AddContactRelationViewInteraction(bool responsible)
        {
            // INFO FORM CONTROL CONFIGURATION


            // The config
            TwoColumnTextConfiguration infoTextConfig = responsible ? null : CreateTwoColumnTextConfiguration(null);

            // Fill config
            if (!responsible)
            {
                // Only the contact person form gets this info row. For responsibilities
                // infoTextConfig stays null and is left out of the form later.
                infoTextConfig.RightTextAligment = HorizontalAlignment.Right;
                // The link closes the form first and opens the account creation page in the exit
                // callback. If ExitWithCallback is null, the click does nothing.
                infoTextConfig.RightText = new AttributedTextItemExtended
                {
                    FontWeight = SystemFontWeight.Regular,
                    TextSize = 13,
                    TextColor = StyleManager.AppColor.White.ColorInfo,
                    Text = "Opret TALTENEX-login >",
                    Alignment = TextAlignment.Right,
                    ClickAction = () => { _addContactRelationViewInteraction.ExitWithCallback?.Invoke(() => RequestPage("CreateTALTENEXAccountMenuPage")); },
                };
                infoTextConfig.MinRowHeight = 25.UIDimension();
            }

            // TITLE FORM CONTROL CONFIGURATION


            // The config
            TwoColumnTextConfiguration addContactTitleConfig = CreateTwoColumnTextConfiguration(null);

            // Fill config
            addContactTitleConfig.LeftWeight = 1;
            // A right weight of 0 gives the whole row to the left text; the paragraph row below
            // does the same.
            addContactTitleConfig.RightWeight = 0;
            addContactTitleConfig.LeftText = new AttributedTextItem
            {
                FontWeight = SystemFontWeight.Bold,
                TextSize = StyleManager.AppFont.PageHeaderTitle.Size,
                TextColor = StyleManager.AppColor.White.ColorInfo,
                Text = AddContactRelationTitleText(responsible),
            };


            // PARAGRAPH FORM CONTROL CONFIGURATION


            // The config
            TwoColumnTextConfiguration addContactParagraphConfig = CreateTwoColumnTextConfiguration(null);

            // Fill config
            addContactParagraphConfig.LeftWeight = 1;
            addContactParagraphConfig.RightWeight = 0;
            addContactParagraphConfig.LeftText = new AttributedTextItem
            {
                FontWeight = SystemFontWeight.Regular,
                TextSize = StyleManager.AppFont.Body.Size,
                TextColor = StyleManager.AppColor.White.ColorInfo,
                Text = AddContactRelationSummaryText(responsible),
            };


            // USERNAME FORM CONTROL CONFIGURATION


            // The config
            TextInputConfiguration addContactUsernameInput = CreateTextInputConfiguration("username", "", "Brugernavn", true, false, (string input) => _usernameInput = input);


            // PASSWORD FORM CONTROL CONFIGURATION


            // The config
            TextInputConfiguration addContactPasswordInput = CreateTextInputConfiguration("password", "", "Adgangskode", true, false, (string input) => _passwordInput = input);
            // The two input callbacks store each change in _usernameInput and _passwordInput,
            // which AddContactRelation reads when the button is pressed.
            addContactPasswordInput.IsSecure = true;


            // TOGGLE SHOW PASSWORD FORM CONTROL CONFIGURATION


            // The config
            // Show password hack needed for iOS
            FormCheckboxConfiguration addContactTogglePasswordVisibilityConfig = !Global.AppPlatform.IsIOS() ? null : CreateCheckboxConfiguration("checkbox", TXT.Get("show", "password"), false, ((bool showPassword, string propertyString) showPassword) =>
            {
                // The checkbox value is inverted: checked means show, so IsSecure is set to false.
                // On other platforms the config is null and no checkbox is shown.
                addContactPasswordInput.UpdateIsSecure(!showPassword.showPassword);
            });

            // Fill config
            if (addContactTogglePasswordVisibilityConfig != null)
            {
                // A pair of image resources for the checkbox's two states.
                addContactTogglePasswordVisibilityConfig.CustomImageResources = ("ic_blocked_eye_mof_36pt", "ic_eye_white_24pt");
                addContactTogglePasswordVisibilityConfig.TintColor = StyleManager.AppColor.White.ColorInfo;
                addContactTogglePasswordVisibilityConfig.DescriptionTextSize = StyleManager.AppFont.Body.Size;
                addContactTogglePasswordVisibilityConfig.BackgroundColor = StyleManager.AppColor.Transparent.ColorInfo;
                addContactTogglePasswordVisibilityConfig.LeftAlignedCheckbox = true;
            }


            // LOGIN BUTTON FORM CONTROL CONFIGURATION


            // The config
            ButtonConfiguration loginButtonConfig = CreateButton(AddContactRelationButtonText(responsible), ButtonConfiguration.ColorStyle.White, SizeCategory.Large, (SizeMeasuring.Percent, 100), null, (IndexPath indexPath) => AddContactRelation(responsible));


            // HAS ACCOUNT REDIRECT BUTTON


            // The config
            ButtonConfiguration forgotPasswordButtonConfig = CreateButton(TXT.Get("forgot_password_question"), ButtonConfiguration.ColorStyle.Transparent, SizeCategory.Large, (SizeMeasuring.Percent, 100), null, (IndexPath indexPath) => { _addContactRelationViewInteraction.ExitWithCallback?.Invoke(() => RequestPage("ForgotPasswordPage", presentationMode: AlreTor.BLL.PagePresentationMode.Present)); });

            // Fill config
            forgotPasswordButtonConfig.SetTintColor(StyleManager.AppColor.White.ColorInfo);


            // CREATE THE VIEW


            // The view interaction
            List<IControlConfiguration> formControlConfigList = new();
            // Resulting order: optional info link, title, spacer, summary, spacer, username,
            // password. Then comes the checkbox or a spacer, and finally spacer, login button,
            // spacer and forgot-password button.
            if (infoTextConfig != null)
                formControlConfigList.Add(infoTextConfig);
            // The login button calls AddContactRelation for the same relation kind. The
            // forgot-password button closes the form before presenting ForgotPasswordPage.
            formControlConfigList.AddMany(
                    addContactTitleConfig,
                    CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerSpacing),
                    addContactParagraphConfig,
                    CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerPadding),
                    addContactUsernameInput,
                    addContactPasswordInput);

            // On platforms without the checkbox a spacer takes its place.
            if (addContactTogglePasswordVisibilityConfig != null)
                formControlConfigList.Add(addContactTogglePasswordVisibilityConfig);
            else
                formControlConfigList.Add(CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerPadding));

            // Add the rest
            formControlConfigList.AddMany(
                    CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerPadding),
                    loginButtonConfig,
                    CreateFormSpacerConfiguration(StyleManager.Dimension.FormControlInnerPadding),
                    forgotPasswordButtonConfig);

            // Create the interaction
            _addContactRelationViewInteraction = new(formControlConfigList);

            // Fill additional details
            _addContactRelationViewInteraction.PageBackgroundColorInfo = StyleManager.AppColor.BackgroundRed.ColorInfo;
            // Width and height are both 150% of screen width, giving a square image centred at the
            // bottom and moved down by 150 units.
            _addContactRelationViewInteraction.PageBackgroundImage = new BackgroundImageInfo
            {
                Image = ImageReference.ResourceImage("NTeamFemaleCheer_700"),
                Width = CurrentPlatform.Screen.Width.Percent(150),
                Height = CurrentPlatform.Screen.Width.Percent(150),
                AlignmentX = HorizontalAlignment.Center,
                AlignmentY = VerticalAlignment.Bottom,
                OffsetY = 150.UIDimension(),
            };
            // The form draws no page header, so the title row above acts as its heading.
            _addContactRelationViewInteraction.RenderPageHeader = false;

            // Present the view interaction
            StartViewInteraction(_addContactRelationViewInteraction);
        }

        // Variables related to 'add contact relation' process
        private string _usernameInput;
        /// <summary>
        /// Both inputs keep their values after a failed attempt and are reset to default only in
        /// the exit callback after a successful insert.
        /// </summary>
        private string _passwordInput;

        /// <summary>
        /// Inserts the relation with the typed credentials and reports the outcome in a dialog. As
        /// an async void handler it returns nothing to the button.
        /// </summary>
        private async void AddContactRelation(bool responsible)
        {
            try
            {
                // If either input is empty, an alert is shown and no service call is made. IsBusy
                // and AddingContactProgressing are not touched in that case.
                if (_usernameInput.HasCharacters() && _passwordInput.HasCharacters())
                {
                    IsBusy = true;
                    AddingContactProgressing = true;

                    // Responsibilities go to InsertPersonContact and contact persons go to
                    // InsertPlayerContact, matching the two lists loaded above.
                    DAL.AppService.DTO.FDK.DBReturnStatus result =
                        responsible ? await ServiceAPI.Person.InsertPersonContact(AuthorizationUtils.LocalPerson.ID, _usernameInput, _passwordInput)
                                    : await ServiceAPI.Person.InsertPlayerContact(AuthorizationUtils.LocalPerson.ID, _usernameInput, _passwordInput);

                    // The progress flag is cleared as soon as the call returns, while IsBusy stays
                    // set until the result has been handled.
                    AddingContactProgressing = false;

                    if (result.IsSuccess)
                    {
                        // Sends true on the "UserContactsListIsDirty" channel before the form
                        // closes.
                        RxMessageBus.SendMessage(true, "UserContactsListIsDirty");

                        // Exit
                        _addContactRelationViewInteraction.ExitWithCallback?.Invoke(() =>
                        {
                            // Cleanup
                            _usernameInput = default;
                            _passwordInput = default;
                        });
                    }
                    else
                        ShowAlertDialog(result.MessageText);

                    // This line is reached after both a success and a failure result, so IsBusy is
                    // cleared in either case.
                    IsBusy = false;
                }
                else
                    ShowAlertDialog(TXT.Get("contact_inputs_empty"));
            }
            catch (Exception ___)
            {
                // Any exception clears both flags. The error text depends on responsible, but the
                // inputs are kept.
                IsBusy = false;
                AddingContactProgressing = false;

                ShowAlertDialog(responsible ? TXT.Get("contact_relation_insertion_error") : TXT.Get("contact_person_insertion_error"));
            }
        }

        #endregion
    }
}
