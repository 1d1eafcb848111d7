/*
 * Backs a form that either edits the logged-in user's profile or creates a new account, depending
 * on IsNewAccount. On the first resume it loads the cached genders and countries, then fills the
 * reactive properties from the local user or sets create-mode defaults. SaveUserAsync first runs
 * ValidateInputData, which stops at the first failing field with an alert and may ask the server
 * to confirm an address change. It then builds a UserAccount from the old local user overlaid with
 * the form values, and updates or inserts it through the service API. The picker methods open
 * sheets whose callbacks write the choice back into the selected properties.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.ViewModels.SearchBarViewModel;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Each instance registers itself with ViewModelProvider under its RuntimeID when constructed,
    /// and IsNewAccount selects between the edit and create behaviour throughout.
    /// </summary>
    public class UserAccountInfoViewModel : UserAccountViewModel
    {
        #region Instance variables
        /// <summary>
        /// Validation and saving read these backing fields directly rather than the properties, so
        /// both see exactly what the bound setters last stored.
        /// </summary>
        private string _firstName;
        private string _lastName;
        private string _userNameText;

        private string _adresseText;
        private string _zipText;
        private string _cityText;
        private string _emailText;
        private string _mobileText;
        
        /// <summary>
        /// In edit mode this is pre-filled from the stored PasswordRW, so an untouched form sends
        /// the stored value back on save.
        /// </summary>
        private string _passwordText;
        /// <summary>
        /// Defaults to DateTime.MinValue, whose Ticks is 0. ValidateInputData treats 0 ticks as no
        /// birthday chosen, and ShowCalendar falls back to the current time for it.
        /// </summary>
        private DateTime _birthDay;

        #endregion

        #region Public properties
        /// <summary>
        /// Countries and AvailableGenders are filled on the first view resume, and the picker
        /// methods read them directly.
        /// </summary>
        public Country[] Countries { get; set; }
        public PersonGender[] AvailableGenders { get; set; }
        /// <summary>
        /// Checked only when no user is logged in; see ValidateInputData.
        /// </summary>
        public bool DidAcceptPrivacyPolicy { get; set; }
        /// <summary>
        /// Defaults to false, meaning edit mode. It switches the header, view start, field prefill,
        /// the address confirmation and the save path.
        /// </summary>
        public bool IsNewAccount { get; set; } = false;

        /// <summary>
        /// Fody's [Reactive] weaves change notification into these auto-properties, giving the same
        /// effect as the explicit RaiseAndSetIfChanged setters below.
        /// </summary>
        [Reactive]
        public Country SelectedCountry { get; set; }
        [Reactive]
        public PersonGender SelectedGender { get; set; }
        /// <summary>
        /// RaiseAndSetIfChanged raises a change notification only when the new value differs from
        /// the current one.
        /// </summary>
        public string PasswordText
        {
            get { return _passwordText; }
            set { this.RaiseAndSetIfChanged(ref _passwordText, value); }
        }
        public string FirstName
        {
            get { return _firstName; }
            set { this.RaiseAndSetIfChanged(ref _firstName, value); }
        }
        public string LastName
        {
            get { return _lastName; }
            set { this.RaiseAndSetIfChanged(ref _lastName, value); }
        }
        public string UserNameText
        {
            get { return _userNameText; }
            set { this.RaiseAndSetIfChanged(ref _userNameText, value); }
        }

        public string MobileText
        {
            get { return _mobileText; }
            set { this.RaiseAndSetIfChanged(ref _mobileText, value); }
        }

        public string EmailText
        {
            get { return _emailText; }
            set { this.RaiseAndSetIfChanged(ref _emailText, value); }
        }

        public string CityText
        {
            get { return _cityText; }
            set { this.RaiseAndSetIfChanged(ref _cityText, value); }
        }

        public DateTime Birthday
        {
            get { return _birthDay; }
            set { this.RaiseAndSetIfChanged(ref _birthDay, value); }
        }
        
        public string ZipText
        {
            get { return _zipText; }
            set { this.RaiseAndSetIfChanged(ref _zipText, value); }
        }

        public string AdresseText
        {
            get { return _adresseText; }
            set { this.RaiseAndSetIfChanged(ref _adresseText, value); }
        }

        #endregion




        #region Constructors
        public UserAccountInfoViewModel()
        {
            //setup the singleton
            ViewModelProvider.Instance.Set(RuntimeID, this);

        }
        #endregion



        #region Events and EventHandlers
        /// <summary>
        /// In edit mode the base header is used unchanged. In create mode the two header tiles are
        /// built only while PageHeaderItems is null, so repeated calls keep the first list.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (!IsNewAccount)
            {
                base.InitPageHeaderItems();
                return;
            }

            if (PageHeaderItems == null)
            {
                PersonPageHeaderConfiguration configuration = new PersonPageHeaderConfiguration()
                {
                    Person = AuthorizationUtils.LocalPerson,
                    Title = IsNewAccount || AuthorizationUtils.LocalUser.UserID == 0 ? TXT.Get("create", "user") : AuthorizationUtils.LocalPerson.FullName,
                    Summary = IsNewAccount ? TXT.Get("useraccount_create_summary") : HeaderSummary,
                    ImageUrl = IsNewAccount ? Lib.AppResources.GetProfileDummyImageResName() : AuthorizationUtils.LocalUser.ProfileImage,
                };

                // The first tile carries the person header configuration in Extras; the second is
                // a plain content header on the gray background colour.
                PageHeaderItems = new List<TileModel>(2)
                {
                    new TileModel
                    {
                        CellIdentifier = TileIdentifier.PersonPageHeader.ToString(),
                        Extras = configuration
                    },
                    new TileModel
                    {
                        CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    }
                };
            }
        }


        /// <summary>
        /// For a new account the base start logic is skipped entirely.
        /// </summary>
        public override void OnAssociatedViewStart()
        {
            if(!IsNewAccount)
                base.OnAssociatedViewStart();
        }
        /// <summary>
        /// The lists are loaded before SetInputFieldValues so that the gender and country lookups
        /// there have items to match against. Later resumes skip straight to the base handler.
        /// </summary>
        public override async void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                AvailableGenders = await GetCachedPersonGenders();
                Countries = await GetCachedCountries();
                SetInputFieldValues();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// The local user is refreshed from the server first. A failed refresh is only logged, and
        /// the cached LocalUser is used as it stands.
        /// </summary>
        private async Task SetInputFieldValues()
        {
            if (!await AuthorizationUtils.UpdateLocalUser())
                SSLogger.Log("Failed to update local user");

            UserAccount usrAccount = AuthorizationUtils.LocalUser;
            if (usrAccount != null && !IsNewAccount)
            {
                FirstName = usrAccount.FirstName;
                LastName = usrAccount.LastName;
                // The birthday is stored as a tick count, which SaveUserAsync writes back from
                // _birthDay.Ticks.
                Birthday = new DateTime(usrAccount.Birthday);
                EmailText = usrAccount.Email;
                MobileText = usrAccount.Mobile;
                AdresseText = usrAccount.Address;
                ZipText = usrAccount.Zip;
                CityText = usrAccount.City;
                UserNameText = usrAccount.Username;
                PasswordText = usrAccount.PasswordRW;

                // The stored gender is a string converted with ToInt to match PersonGender.Id.
                // FirstOrDefault yields null when the list is null or has no match.
                SelectedGender = AvailableGenders?.ToList().FirstOrDefault(gender => gender.Id == usrAccount.Gender.ToInt());
                SelectedCountry = Countries?.ToList().FirstOrDefault(country => country.ID == usrAccount.CountryId);
            }
            else //create new account page
            {
                // The Id -1 placeholder is rejected by ValidateInputData, forcing the user to pick
                // a gender. PickGender finds no match for it and preselects the first entry.
                SelectedGender = new PersonGender() { Id = -1 };
                // The country with ID 1 is the create-mode default; this is null if Countries
                // lacks it.
                SelectedCountry = Countries?.ToList().FirstOrDefault(country => country.ID == 1);
            }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Each path returns a newly constructed DBReturnStatus rather than the server's. The
        /// actual outcome reaches the user through alerts, the message bus and navigation. A
        /// validation failure returns before IsBusy is set.
        /// </summary>
        public async Task<DBReturnStatus> SaveUserAsync()
        {
            if (!await ValidateInputData())
                return new DBReturnStatus();

            IsBusy = true;
            UserAccount uaDB = new UserAccount();

            // Copying the local user first carries over the fields the form does not edit, such as
            // CentralDbPersonId, FacebookId and AppleId. The block below then replaces every
            // form-backed field.
            if (!IsNewAccount)
            {
                UserAccount localUser = AuthorizationUtils.LocalUser;
                // CentralDbPersonId later decides whether the local user is marked logged in after
                // an update.
                uaDB.CentralDbPersonId = localUser.UserID;
                uaDB.FirstName = localUser.FirstName;
                uaDB.LastName = localUser.LastName;
                uaDB.Gender = localUser.Gender;
                uaDB.Birthday = localUser.Birthday;
                uaDB.Address = localUser.Address;
                uaDB.Zip = localUser.Zip;
                uaDB.City = localUser.City;
                uaDB.CountryId = localUser.CountryId;
                uaDB.CountryName = localUser.CountryName;
                uaDB.Email = localUser.Email;
                uaDB.Mobile = localUser.Mobile;
                uaDB.Username = localUser.Username;
                uaDB.PasswordRW = localUser.PasswordRW;
                uaDB.FacebookId = localUser.FacebookId;
                uaDB.AppleId = localUser.AppleId;
            }

            //Overriding user model with new user information
            {
                uaDB.FirstName = _firstName;
                uaDB.LastName = _lastName;
                // SelectedGender is dereferenced without a null check; validation has already
                // rejected a missing gender.
                uaDB.Gender = SelectedGender.Id.ToString();
                // The value is saved as ticks to mirror new DateTime(ticks) on load.
                uaDB.Birthday = _birthDay.Ticks;
                uaDB.Address = _adresseText;
                uaDB.Zip = _zipText;
                uaDB.City = _cityText;
                // With no country selected, an ID of 0 and an empty name are sent.
                uaDB.CountryId = SelectedCountry == null ? 0 : SelectedCountry.ID;
                uaDB.CountryName = SelectedCountry == null ? "" : SelectedCountry.Name;
                uaDB.Email = _emailText;
                uaDB.Mobile = _mobileText;
                uaDB.Username = _userNameText;
                uaDB.PasswordRW = _passwordText;
                // Existing SSO ids are kept; only a null or empty id is filled from CoreSettings.
                // In create mode both always come from CoreSettings, because nothing was copied.
                uaDB.FacebookId = uaDB.FacebookId.NullOrEmpty() ? CoreSettings.GetSSOFacebookId() : uaDB.FacebookId;
                uaDB.AppleId = uaDB.AppleId.NullOrEmpty() ? CoreSettings.GetSSOAppleId() : uaDB.AppleId;
            }

            try
            {
                DBReturnStatus dbReturn = null;

                // Only an edit with a positive UserID is sent as an update; every other case is
                // inserted as a new user.
                if (uaDB.UserID > 0 && !IsNewAccount)
                {
                    dbReturn = await ServiceAPI.User.UpdateUser(uaDB, false);
                    // IsBusy is cleared as soon as the server answers, before the result is
                    // handled or any alert is shown.
                    IsBusy = false;

                    if (dbReturn.IsSuccess)
                    {
                        //Update local user
                        {
                            // On success the cached local user is mirrored from the sent model.
                            // Fields the form never set, such as ProfileName, ProfileImage,
                            // CommentAcknowledge and SecondaryEmail, are copied from uaDB as it
                            // was built above.
                            UserAccount localUser = AuthorizationUtils.LocalUser;
                            localUser.Address = uaDB.Address;
                            localUser.City = uaDB.City;
                            localUser.CountryId = uaDB.CountryId;
                            localUser.CountryName = uaDB.CountryName;
                            localUser.Email = uaDB.Email;
                            localUser.FirstName = uaDB.FirstName;
                            localUser.Gender = uaDB.Gender;
                            localUser.LastName = uaDB.LastName;
                            // For example, ReturnValue 1 with CentralDbPersonId 42 gives 1.
                            // ReturnValue 0, or a central id of 0, gives 0.
                            localUser.LoggedIn = dbReturn.ReturnValue == 1 && uaDB.CentralDbPersonId > 0 ? 1 : 0;
                            localUser.Name = string.Format("{0} {1}", uaDB.FirstName, uaDB.LastName);
                            localUser.Username = uaDB.Username;
                            localUser.PasswordRW = _passwordText;
                            localUser.ProfileName = uaDB.ProfileName;
                            localUser.Username = uaDB.Username;
                            localUser.FacebookId = uaDB.FacebookId;
                            localUser.AppleId = uaDB.AppleId;
                            localUser.SetProfileImageColumn(uaDB.ProfileImage);
                            localUser.Zip = uaDB.Zip;
                            localUser.CommentAcknowledge = uaDB.CommentAcknowledge;
                            localUser.SecondaryEmail = uaDB.SecondaryEmail;
                            localUser.Mobile = uaDB.Mobile;

                            // The local record is persisted before the success message is
                            // broadcast, so listeners reading the local user see the saved data.
                            await localUser.Save();
                        }

                        RxMessageBus.SendMessage(true, "DidFinishUpdatingUserSuccessfully");
                    }

                    // The server's message is shown whether or not the update succeeded.
                    RxInteraction.Command.ShowAlertDialog(dbReturn.MessageText);
                }
                else
                {
                    dbReturn = await ServiceAPI.User.InsertUser(uaDB, false);
                    IsBusy = false;

                    if (dbReturn.IsSuccess)
                    {
                        // Navigation waits until the user dismisses the confirmation alert.
                        await AwaitAlertDialog(dbReturn.MessageText, TXT.Submitted, TXT.Ok);

                        // A logged-in user is popped back three levels; anyone else is sent to the
                        // root page.
                        if (AuthorizationUtils.IsUserLoggedIn(AuthorizationUtils.LocalUser))
                            RequestPopLevels(3, true);
                        else
                            RequestNavigateToRoot();
                    }
                    else
                        ShowAlertDialog(dbReturn.MessageText, TXT.Info);
                }

                return new DBReturnStatus();
            }
            catch
            {
                IsBusy = false;
                RxInteraction.Command.ShowAlertDialog("Noget gik galt. Serveren kunne ikke processere dataen.");
                return new DBReturnStatus();
            }
        }

        /// <summary>
        /// The checks run in a fixed order, and the first failure shows its own alert and returns
        /// false, so the user sees one problem at a time. Only the address check can contact the
        /// server.
        /// </summary>
        private async Task<bool> ValidateInputData()
        {
            UserAccount localUser = AuthorizationUtils.LocalUser;

            if (!_firstName.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et fornavn");
                return false;
            }

            if (!_lastName.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et efternavn");
                return false;
            }

            // A null gender or the -1 placeholder set in create mode both count as missing.
            if (SelectedGender == null || SelectedGender.Id == -1)
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et køn");
                return false;
            }

            // Zero ticks is DateTime.MinValue, the default for an untouched birthday.
            if (_birthDay.Ticks == 0)
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive en gyldig fødselsdag");
                return false;
            }

            if (!_adresseText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive en adresse");
                return false;
            }
            
            // Only in edit mode, and only when the address text differs from the stored one under
            // ordinal comparison, so a change in whitespace or letter case also triggers the
            // server check.
            if (localUser.Address != _adresseText && !IsNewAccount)
            {
                if (!await AddressChangeConfirmation(localUser))
                    return false;   
            }



            if (!_zipText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et postnummer");
                return false;
            }

            if (!_cityText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive en by");
                return false;
            }

            if (!_emailText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive en emailadresse");
                return false;
            }

            // The format check runs only after the presence check, so an empty field gets the
            // "missing" message rather than the "invalid" one.
            if (!_emailText.IsEmail())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive en gyldig emailadresse");
                return false;
            }

            if (!_mobileText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et mobilnummer");
                return false;
            }

            // Acceptance of the privacy policy is demanded only when there is no logged-in local
            // user.
            if (!DidAcceptPrivacyPolicy && !AuthorizationUtils.IsUserLoggedIn(localUser))
            {
                RxInteraction.Command.ShowAlertDialog("Der er ikke registreret en accept af Privatlivspolitikken");
                return false;
            }
            
            
            // Length counts every character, including spaces. "abc" fails, while "a   " passes,
            // because it is four characters long and not entirely whitespace.
            const int USR_PW_LENGTH_LIMIT = 4;
            if (_userNameText.IsNullEmptyOrWhiteSpace() || _userNameText.Length < USR_PW_LENGTH_LIMIT)
            {
                RxInteraction.Command.ShowAlertDialog("Brugernavnet kræver en længde på mindst " + USR_PW_LENGTH_LIMIT + " karakterer");
                return false;
            }

            if (!_passwordText.HasVisibleCharacters())
            {
                RxInteraction.Command.ShowAlertDialog("Du mangler at angive et password");
                return false;
            }

            return true;
        }

        /// <summary>
        /// The server is asked, using the person's id and the new address and zip, whether the
        /// change needs a warning. A ReturnValue of 1 shows its message with the HTML break tags
        /// parsed, and the user's answer decides. Any other value allows the save. An exception is
        /// stored in UserContentError and blocks the save. IsBusy is cleared on every path.
        /// </summary>
        private async Task<bool> AddressChangeConfirmation(UserAccount localUser)
        {
            try
            {
                IsBusy = true;
                DBReturnStatus response = await ServiceAPI.User.ShowPersonAddressChangeWarning(localUser.PersonId,_adresseText,_zipText);
                if (response.ReturnValue == 1)
                {
                    RxInteraction.Command.RecoveryOption confirmation = await RxInteraction.Command.AwaitConfirmationDialog(response.MessageText.ParseHtmlBreakTags(), TXT.Get("address_change_warning_title"),
                        RxInteraction.Command.ConfirmOption(TXT.Confirm),
                        RxInteraction.Command.CancelOption());
                    IsBusy = false;
                    return confirmation.IsPositive();
                }

                IsBusy = false;
                return true;
            }
            catch (Exception ex)
            {
                UserContentError = new ErrorInfo(ex);
                IsBusy = false;
                return false;
            }
        }

        /// <summary>
        /// Each picker item carries its PersonGender as Payload, and its ItemSelected callback
        /// casts that payload back to set SelectedGender.
        /// </summary>
        public void PickGender()
        {
            List<PickerSheetListItemModel> genderList = new List<PickerSheetListItemModel>();

            // Genders are matched by Id. With no selection, or the -1 placeholder, the result is
            // -1, and the request below falls back to index 0.
            int preSelectIndex = Array.FindIndex(AvailableGenders, x => x.Id == SelectedGender?.Id);
            AvailableGenders.ForEach(gender =>
            {
                genderList.Add(new PickerSheetListItemModel()
                {
                    Title = gender.Description,
                    Payload = gender,
                    ItemSelected = (x) =>
                    {
                        var pickerSheetItemModel = (PickerSheetListItemModel)x;
                        SelectedGender = (PersonGender)pickerSheetItemModel.Payload;
                    },
                });
            });

            RequestPickerSheet(TXT.PickGender, genderList.ToArray(), preSelectIndex == -1 ? 0 : preSelectIndex);
        }

        /// <summary>
        /// Items are built as in PickGender. The preselect index compares with == against
        /// SelectedCountry, and a result of -1 is passed on unchanged.
        /// </summary>
        public void PickCountry()
        {
            List<PickerSheetListItemModel> countryList = new List<PickerSheetListItemModel>();

            Countries.ForEach(country =>
            {
                countryList.Add(new PickerSheetListItemModel()
                {
                    Title = country.Name,
                    Payload = country,
                    ItemSelected = (x) =>
                    {
                        var pickerSheetItemModel = (PickerSheetListItemModel)x;
                        SelectedCountry = (Country)pickerSheetItemModel.Payload;
                    },
                });
            });

            // Development builds call the base overload with an additional null string argument;
            // other builds use the plain overload.
            if (AlreTor.BLL.Global.IsDev)
                base.RequestPickerSheet(TXT.Get("country"), countryList.ToArray(), (string)null, Array.FindIndex(Countries, x => x == SelectedCountry));
            else
                RequestPickerSheet(TXT.Get("country"), countryList.ToArray(), Array.FindIndex(Countries, x => x == SelectedCountry));
        }

        /// <summary>
        /// A new account, or a user who is not logged in, opens the calendar directly. A logged-in
        /// user editing the profile must first choose Continue on a warning; Cancel leaves the
        /// birthday untouched.
        /// </summary>
        public async void PickBirthDay()
        {
            if (!AuthorizationUtils.IsUserLoggedIn() || IsNewAccount)
                ShowCalendar();
            else if (await AwaitConfirmationDialog(TXT.Get("edit_user_birthday_warning"), "", RxInteraction.Command.CancelOption(), RxInteraction.Command.ContinueOption()) == RxInteraction.Command.RecoveryOption.Continue)
                ShowCalendar();

            void ShowCalendar()
            {
                DateTime preSelectedDT;
                // Without a stored or logged-in user, the form's birthday is preselected if set,
                // otherwise today. Otherwise the first stored user's saved birthday is used, not
                // any value already edited in the form.
                if (UserAccount.GetFirst() == null || !AuthorizationUtils.IsUserLoggedIn())
                    preSelectedDT = Birthday > DateTime.MinValue ? Birthday : DateTime.Now;
                else
                    preSelectedDT = new DateTime(UserAccount.GetFirst().Birthday);

                RequestDatePickerSheet(preSelectedDT);
                // The handler is assigned after the sheet is requested and replaces any earlier
                // handler. The selection is written through the Birthday property so that the
                // change notification fires.
                OnDateTimePickerSheetValueChanged = delegate (DateTime selectedDateTime)
                {
                    Birthday = selectedDateTime;
                };
            }
        }
        #endregion

        /// <summary>
        /// The user's account could not be read from the server: the user is told so and logged
        /// out.
        /// </summary>
        public void LogOutUserWithError()
        {
            // The alert is requested before the logout, using the default error text.
            RxInteraction.Command.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Info);
            RequestLogOut();
        }
    }
}
