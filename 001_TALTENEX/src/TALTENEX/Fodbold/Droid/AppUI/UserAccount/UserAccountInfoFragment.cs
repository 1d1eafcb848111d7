/*
 * Shows and edits the signed-in user's account details, or collects them for a new account, on an
 * Android page backed by a UserAccountInfoViewModel. The constructor picks one of two layouts: a
 * pager child with a nested scroll view for an existing account, or a standalone flexible page
 * whose header and scroll view come from the nested FlexibleDataSource. Once a scroll view has
 * been assigned, OnScrollViewSet builds the form in FillView, which ends by binding the fields to
 * the view model. It then subscribes the observables that keep the drop-downs in sync and run
 * FillView again when the active user changes. The control fields always point at the most
 * recently built controls, and the bindings and subscriptions read them from there.
 */
using System;
using System.Linq;
using System.Threading;
using System.Reactive.Linq;

using ReactiveUI;

using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Passport;

using AlreTor.BLL.CurrentPlatform;
using static System.AppPageManager;
using AlreTor.BLL.UI;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using static AlreTor.BLL.CurrentPlatform.Utilities.KeyboardUtils;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.UserAccount
{
    [Page("UserAccountInfo")]
    public class UserAccountInfoFragment : FragmentBase, IViewFor<UserAccountInfoViewModel>
    {
        /// <summary>
        /// Assigned only in FlexibleDataSource.GetHeader, which stores whatever header it hands to
        /// the flexible controller.
        /// </summary>
        public FlexibleScrollHeaderFragment header;

        FDKButton _saveBtn;
        FDKButton _logOutBtn;
        FDKButton _updatePasswordBtn;
        FDKButton _deleteUsertBtn;

        /// <summary>
        /// Filled by FillView. _firstNameTextField and _passwordTextField are created only in
        /// new-account mode and otherwise stay null, which is why SetupRXBindings guards them.
        /// </summary>
        FDKTextField _firstNameTextField;
        FDKTextField _lastNameTextField;        
        FDKTextField _adresseTextField;
        FDKTextField _zipTextField;
        FDKTextField _cityTextField;
        FDKTextField _emailTextField;      
        FDKTextField _mobileTextField;
        FDKTextField _userNameTextField;
        FDKTextField _passwordTextField;
        
        /// <summary>
        /// Typed view over BaseViewModel. The explicit cast throws InvalidCastException if
        /// BaseViewModel holds a non-null object of another type.
        /// </summary>
        public UserAccountInfoViewModel ViewModel
        {
            get { return (UserAccountInfoViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        /// <summary>
        /// Non-generic IViewFor access used by ReactiveUI. It routes through the typed property, so
        /// both always refer to the same BaseViewModel.
        /// </summary>
        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (UserAccountInfoViewModel)value; }
        }

        DropdownButton _genderDropDown;
        DropdownButton _countryDropDown;
        /// <summary>
        /// Birthday drop-down. It is locked for existing accounts and opens the picker only for new
        /// ones.
        /// </summary>
        DropdownButton _bdayTextDropDown;
     
        /// <summary>
        /// Created only when a logged-in user views an existing account.
        /// </summary>
        PassportImagesProfileImageTileView _profileImageTile;      
        ListItemTileView _inputFieldsContainer;
        /// <summary>
        /// Its RuntimeID links the profile tile to this view model, and its Begin methods are the
        /// actions of the tile's two buttons.
        /// </summary>
        readonly PassportImagesViewModel _profileImageViewModel;

        /// <summary>
        /// Vertical gap, converted to pixels once, placed between the checkbox and the buttons at
        /// the end of the form.
        /// </summary>
        readonly int _buttonSpace = 20.Px();

        /// <summary>
        /// Running Tag value for text fields. It is never reset, so a second FillView continues the
        /// numbering instead of reusing tags.
        /// </summary>
        int _textFieldTag;
        /// <summary>
        /// Copied into the view model's EmailText by InitContentView, and only for new accounts.
        /// </summary>
        readonly string _preFilledEmailInput;

             
        public UserAccountInfoFragment(string preFilledEmailInput = "", bool isNewAccount = false) : base()
        {
            // The view model must exist before the mode switch, because IsNewAccount is stored on
            // it and later read by the setup methods.
            ViewModel = new UserAccountInfoViewModel();
            ViewModel.IsNewAccount = isNewAccount;

            _preFilledEmailInput = preFilledEmailInput;

            // New accounts get a standalone red flexible page with a header image and a floating
            // menu. Existing accounts get a gray pager-child page with a plain scroll view.
            if (isNewAccount)
            {
                Mode = PageMode.FlexibleController;
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("UserAccountInfoPage");
                ReceiveGlobalScrollUpdates = true;
                UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.MediaPicker };
            }
            else
            {
                Mode = PageMode.PagerChild;
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                AutoRevealPageTopBackgroundImage = true;
                UIFeatures = new UIFeature[] { UIFeature.ScrollView };
            }

            _profileImageViewModel = new PassportImagesViewModel();

            // Set after the mode branch so the view model sees the final Mode and UIFeatures.
            ViewModel.PageMode = Mode;
            ViewModel.AssociatedUIFeatures = UIFeatures;


            // Enables the keyboard callbacks, such as KeyboardDidHide below.
            ObserveKeyboardVisibility = true;
        }

        /// <summary>
        /// Page-request entry point. It unpacks the tuple payload into the main constructor.
        /// </summary>
        public UserAccountInfoFragment(PageRequest<(string preFilledEmailInput, bool isNewAccount)> pageRequest) : this(pageRequest.Payload.preFilledEmailInput, pageRequest.Payload.isNewAccount)
        {
        }

        /// <summary>
        /// Two-way bindings between view-model properties and the controls FillView just created.
        /// It must run after those controls exist, so FillView calls it last.
        /// </summary>
        protected override void SetupRXBindings()
        {
            // The first name is an editable text field only for new accounts, and the birthday is
            // editable only there. For existing accounts these controls are a locked drop-down or
            // stay null.
            if (ViewModel.IsNewAccount)
            {
                this.Bind(ViewModel, vm => vm.FirstName, v => v._firstNameTextField.TextField.Text);
                this.Bind(ViewModel, vm => vm.Birthday, v => v._bdayTextDropDown.Name);
            }

            this.Bind(ViewModel, vm => vm.LastName, v => v._lastNameTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.AdresseText, v => v._adresseTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.ZipText, v => v._zipTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.CityText, v => v._cityTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.EmailText, v => v._emailTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.MobileText, v => v._mobileTextField.TextField.Text);
            this.Bind(ViewModel, vm => vm.UserNameText, v => v._userNameTextField.TextField.Text);
            
            if (_passwordTextField != null)
            {
                this.Bind(ViewModel, vm => vm.PasswordText, v => v._passwordTextField.TextField.Text);
            }

            // Gender and country bind through nested properties with null-forgiving operators,
            // linking the selected item's text to the drop-down's Name.
            this.Bind(ViewModel, vm => vm.SelectedGender!.Description, v => v._genderDropDown!.Name);
            this.Bind(ViewModel, vm => vm.SelectedCountry!.Name, v => v._countryDropDown!.Name);
    }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // SynchronizationContext.Current is read when this method runs, so each update is
            // posted back to the thread that called OnScrollViewSet. WhereNotNull ignores the
            // initial null selection.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedCountry)
            .WhereNotNull()
                                 .ObserveOn(SynchronizationContext.Current)
                                 .Subscribe(x =>
                                 {
                                     // Exceptions from Update are swallowed. A failed update
                                     // leaves the old text, and the subscription stays alive.
                                     try {
                                         _countryDropDown.Update(x.Name.ToString());
                                     }
                                     catch (Exception) {
                                     }
                                 }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedGender)
                .WhereNotNull()
                                 .ObserveOn(SynchronizationContext.Current)
                                 .Subscribe(x =>
                                 {
                                     try
                                     {
                                         _genderDropDown.Update(x.Name);
                                     }
                                     catch (Exception)
                                     {
                                     }
                                 }));

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Birthday)
                                     .ObserveOn(SynchronizationContext.Current)
                                     .Subscribe(x =>
                                     {
                                         try {
                                             // A default DateTime has Ticks == 0 and shows the
                                             // not-chosen text. Any real date, for example 5 March
                                             // 1990, shows as "05.03.1990".
                                             _bdayTextDropDown.Update(x.Ticks > 0 ? x.ToString("dd.MM.yyyy") : TXT.Get("not_chosen"));
                                         }
                                         catch (Exception) {
                                         }
                                     }));

            // Any "ShouldLogOutUser" message on the shared MessageBus logs the user out through
            // the view model's error path, on the captured context.
            valueObservables.Add(MessageBus.Current.Listen<object>("ShouldLogOutUser").ObserveOn(SynchronizationContext.Current).Subscribe(x =>
            {
                ViewModel.LogOutUserWithError();
            }));

            // The value current at subscription is skipped: InitContentView has just run FillView,
            // which adds the tiles and fields to the scroll view and calls SetupRXBindings.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ActiveTALTENEXUser)
                                 .Skip(1)
                                 .ObserveOn(SynchronizationContext.Current)
            .WhereNotNull()
                                 .Subscribe(x =>
                                 {
                                   FillView();
                                 }));
        }

        /// <summary>
        /// The layout is built only on the first resume, when resumeCount is 1, so later resumes
        /// keep the existing views and subscriptions.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (resumeCount == 1)
            {
                if (!ViewModel.IsNewAccount)
                {
                    // Pager child: a scroll view is created right away, with no header to wait
                    // for.
                    InitPagerChildView();
                }
                else
                {
                    // The subscription is made before InitPageHeadersIfNeeded, so the header items
                    // it produces are seen. WhenAnyValue also delivers a value that is already
                    // non-null at subscription.
                    valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                   .WhereNotNull()
                                        .ObserveOn(SynchronizationContext.Current)
                                        .Subscribe(x =>
                                        {
                                            InitStandaloneFlexibleView();
                                        }));

                    ViewModel.InitPageHeadersIfNeeded();
                    SetDefaultNavigationBarButtons();
                }
            }
        }

        
        /// <summary>
        /// Builds the content and then subscribes the observables. The Skip(1) on
        /// ActiveTALTENEXUser relies on FillView having already run here.
        /// </summary>
        protected override void OnScrollViewSet()
        {
            base.OnScrollViewSet();
            InitContentView();
            
            SetupRXValueObservables();
        }

        protected override void KeyboardDidHide()
        {
            // Clears focus from whichever view holds it once the keyboard is gone, so no field is
            // left with an active cursor.
            SafeView.FindFocus()?.ClearFocus();
            base.KeyboardDidHide();
        }

        public override void OnGlobalScrollStarted(AlreTor.BLL.Direction direction)
        {
            base.OnGlobalScrollStarted(direction);
            // Any scroll started on the page dismisses the on-screen keyboard.
            DismissKeyboard();
        }

        #region UI Layout

        void InitPagerChildView()
        {
            // Assigns ScrollView directly in pager-child mode. In flexible mode
            // FlexibleDataSource.GetBottom does this instead.
            ScrollView = ScrollViewFactory.AddNested(SafeView, UIFeatures);
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;
            ScrollView.Alpha = 1;
        }

        void InitStandaloneFlexibleView()
        {
            // The data source supplies the header, the content header and the bottom scroll view
            // to the flexible controller.
            InitFlexibleController(new FlexibleDataSource(this));
        }
        
        void InitContentView()
        {
            if (ViewModel.IsNewAccount)
            {
                // Only a new account starts with the e-mail passed to the constructor. FillView
                // then shows it when there is no stored user.
                ViewModel.EmailText = _preFilledEmailInput;
            }

            FillView();
        }

        /// <summary>
        /// Appends the profile tile, when shown, then the form card and the action buttons to
        /// ScrollView, and binds the fields last. It reads the locally stored user and treats it as
        /// absent when that user is not logged in.
        /// </summary>
        void FillView()
        {
            TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount? user = AuthorizationUtils.LocalUser;
            var isUserLoggedIn = AuthorizationUtils.IsUserLoggedIn(user);

            if (!isUserLoggedIn)
            {
                user = null;
            }
            
            // True when no logged-in user is available or its UserID is 0. In that case every
            // field starts empty, except e-mail and country.
            bool doesUserExist = user == null || user.UserID == 0;

            // The profile image tile appears only for a logged-in user editing an existing
            // account, never during account creation.
            if (isUserLoggedIn && !ViewModel.IsNewAccount)
            {
                PassportImagesProfileTileConfiguration profileTileConfiguration = new(TileIdentifier.PassportImagesProfileImage)
                {
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = _profileImageViewModel.RuntimeID,
                    BottomAnchoredButtonGroupWithNoAdditionalContent = false
                };

                profileTileConfiguration.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, new ButtonConfiguration[]
                {
                    new ButtonConfiguration().SetText("Redigér")
                        .SetIconBundleResource("Pencil_80")
                        .SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeLarge)
                        .SetSize(SizeCategory.Normal)
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetAction(_profileImageViewModel.BeginUpdateProfileImage),

                    new ButtonConfiguration().SetText("Fjern")
                        .SetIconBundleResource("RecycleBin_80")
                        .SetIconSize(StyleManager.Dimension.Images.ButtonIconSizeNormal)
                        .SetSize(SizeCategory.Normal)
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetAction(_profileImageViewModel.BeginDeleteProfileImage)
                });

                _profileImageTile = new PassportImagesProfileImageTileView(Context, profileTileConfiguration);
                _profileImageTile.SetBackgroundColor(StyleManager.AppColor.White.Color);
                _profileImageTile.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
                _profileImageTile.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));
                _profileImageTile.Clickable = true;
                // Passes an empty string when the stored profile image has no characters.
                _profileImageTile.UpdateTile(TXT.Get("profile_image"), AlreTor.BLL.StringExtensions.HasCharacters(AuthorizationUtils.LocalUser!.ProfileImage) ? AuthorizationUtils.LocalUser.ProfileImage : "");

                ScrollView.AddStackedSubview(_profileImageTile);
                ScrollView.StackView.AddSpacerView(StyleManager.Dimension.FormControlStackViewSpacing);
            }

            _inputFieldsContainer = new ListItemTileView(Context, new ListItemTileConfiguration(TileIdentifier.ListItem) { ShowVisualClickEffect = false });
            _inputFieldsContainer.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.CornerRadius.CardView);
            ScrollView.AddStackedSubview(_inputFieldsContainer);

            // Brings the card's inner stack view in front of the card's own background.
            _inputFieldsContainer.StackView.BringToFront();
            _inputFieldsContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0));;
           
            _inputFieldsContainer.StackView.AddSpacerView(5.Px());
            
            FDKLabel personalInfoLabel = new(Context, MontserratFontWeight.Bold, StyleManager.AppFont.ListItemTitle.Size)
            {
                Text = TXT.Get("personal_info")
            };
            _inputFieldsContainer.StackView.Add(personalInfoLabel);
            personalInfoLabel.SetLinearLayoutParameters(LP.MatchParent, 30.Px(), new Margins(15.Px(), 15.Px(), 0, 0));

            _inputFieldsContainer.StackView.AddSpacerView(5.Px());

            if (ViewModel.IsNewAccount)
            {
                _firstNameTextField = AddTextField("Fornavn", doesUserExist ? "" : user.FirstName);
            }
            else
            {
                // For existing accounts the first name is shown read-only: a locked drop-down
                // whose action does nothing, and no field reference is kept.
                AddDropDown("Fornavn", doesUserExist ? "" : user.FirstName, !ViewModel.IsNewAccount, () => {});
            }
            
            _lastNameTextField = AddTextField("Efternavn", doesUserExist ? "" : user.LastName);
            // Gender stays editable in both modes, and its drop-down opens the view model's gender
            // picker.
            _genderDropDown = AddDropDown("Køn", doesUserExist ? "" : user.GenderDescription, false, ViewModel.PickGender);
            // user.Birthday holds ticks. new DateTime(ticks) is formatted as day.month.year, and
            // the field is locked with a no-op action unless this is a new account.
            _bdayTextDropDown = AddDropDown(TXT.Get("birthdate"), doesUserExist ? "" : new DateTime(user.Birthday).ToString("dd.MM.yyyy"), !ViewModel.IsNewAccount, ViewModel.IsNewAccount ? ViewModel.PickBirthDay : () => {});
            _adresseTextField = AddTextField("Adresse", doesUserExist ? "" : user.Address);
            _zipTextField = AddTextField("Postnr", doesUserExist ? "" : user.Zip);           
            // Forces numeric input for the postal code. E-mail and mobile below get e-mail and
            // phone input types the same way.
            _zipTextField.ForcedInputType = Android.Text.InputTypes.ClassNumber;
            _cityTextField = AddTextField("By", doesUserExist ? "" : user.City);           
            // Country is seeded from the view model's current selection, not from the stored user,
            // and the value may be null.
            _countryDropDown = AddDropDown("Land", ViewModel.SelectedCountry?.Name, false, ViewModel.PickCountry);
            // With no stored user, the e-mail comes from EmailText, which holds the prefilled
            // e-mail for a new account.
            _emailTextField = AddTextField("E-mail", doesUserExist ? ViewModel.EmailText : user.Email);
            _emailTextField.ForcedInputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationEmailAddress;       
            _mobileTextField = AddTextField("Mobil", doesUserExist ? "" : user.Mobile);
            _mobileTextField.ForcedInputType = Android.Text.InputTypes.ClassPhone;
            _userNameTextField = AddTextField("Brugernavn", doesUserExist ? "" : user.Username);    
            if (ViewModel.IsNewAccount)
            {
                // A password field is only part of account creation. Existing users change their
                // password through ChangePasswordFragment instead.
                _passwordTextField = AddTextField("Password", doesUserExist ? "" : user.PasswordRW, true);
            }
            _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

            if (ViewModel.IsNewAccount)
            {
                // Privacy-policy toggle. Its CheckedChanged sets DidAcceptPrivacyPolicy on each
                // change, and the toggle starts unchecked.
                FormCheckboxView privacyPolicyButton = new FormCheckboxView(Context)
                {
                    Description = "Jeg har læst og accepteret Privatlivspolitik",
                    InitiallyChecked = false,
                    Margin = 5,
                    BoxedLayout = false,
                    ToggleSwitch = true,
                    CheckedChanged = (value, obj) => {
                        ViewModel.DidAcceptPrivacyPolicy = value;
                    }
                };

                _inputFieldsContainer.StackView.Add(privacyPolicyButton);
                privacyPolicyButton.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(15.Px(), 0, 15.Px(), 0));
                privacyPolicyButton.Build();

                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

                var btnPrivacy = FDKButton.CreateColored(
                Context, FDKButton.FDKButtonHeight.Large, "Læs Privatlivspolitik",
                StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);

                _inputFieldsContainer.StackView.Add(btnPrivacy);
                btnPrivacy.SetLinearLayoutParameters(LP.MatchParent, btnPrivacy.ActualHeight, new Margins(15.Px(), 0, 15.Px(), 0));

                // Pushes the privacy-policy page as a flexible page with its accept button
                // visible.
                btnPrivacy.Click += (s, e) => {
                    new PassportConditionFragment( 
                        PageMode.FlexibleController, 
                        acceptButtonIsHidden: false
                    ).Push();
                };

                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);
                
                // In this branch IsNewAccount is true, so the label is always the create-user
                // text. The button takes its height from btnPrivacy.
                _saveBtn = FDKButton.Create(Context, FDKButton.FDKButtonHeight.Large, doesUserExist || ViewModel.IsNewAccount ? TXT.Get("create_user") : TXT.Get("save"), StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
                _inputFieldsContainer.StackView.Add(_saveBtn);
                _saveBtn.SetLinearLayoutParameters(LP.MatchParent, btnPrivacy.ActualHeight, new Margins(15.Px(), 0, 15.Px(), 0));

                _saveBtn.Click += (s, e) => {
                    UpdateUser();
                };

                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

                // Adds bottom space the height of the floating-menu inset; the floating menu is
                // enabled only in new-account mode.
                ScrollView.AddStackedSpacer(AppGlobal.FloatingMenuBottomInset, StyleManager.AppColor.BackgroundGray.Color);
            }
            else
            {
                // Existing-account mode. The label says create user only when no stored user is
                // available, and save otherwise.
                _saveBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, doesUserExist ? TXT.Get("create_user") : TXT.Get("save"), StyleManager.AppColor.CtaRed.Color, StyleManager.AppColor.White.Color);
                _inputFieldsContainer.StackView.Add(_saveBtn);
                _saveBtn.SetLinearLayoutParameters(LP.MatchParent, 35.Px(), new Margins(15.Px(), 0, 15.Px(), 0));
                _saveBtn.Click += (s, e) => { UpdateUser(); };
                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

                // Logout, update-password and delete buttons share one outlined style: white fill,
                // black text and a 1px black border.
                _logOutBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("logout"), StyleManager.AppColor.White.Color, StyleManager.AppColor.FootballBlack.Color, StyleManager.AppColor.FootballBlack.Color, 1.Px());
                _inputFieldsContainer.StackView.Add(_logOutBtn);
                _logOutBtn.SetLinearLayoutParameters(LP.MatchParent, 35.Px(), new Margins(15.Px(), 0, 15.Px(), 0));
                _logOutBtn.Click += (sender, e) => {
                    ViewModel.RequestLogOut();
                };
                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

                _updatePasswordBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("update_password"), StyleManager.AppColor.White.Color, StyleManager.AppColor.FootballBlack.Color, StyleManager.AppColor.FootballBlack.Color, 1.Px());
                _inputFieldsContainer.StackView.Add(_updatePasswordBtn);
                _updatePasswordBtn.SetLinearLayoutParameters(LP.MatchParent, 35.Px(), new Margins(15.Px(), 0, 15.Px(), 0));
                _updatePasswordBtn.Click += (sender, e) => {
                    new ChangePasswordFragment().Present();
                };
                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);

                _deleteUsertBtn = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("delete", "profile"), StyleManager.AppColor.White.Color, StyleManager.AppColor.FootballBlack.Color, StyleManager.AppColor.FootballBlack.Color, 1.Px());
                _inputFieldsContainer.StackView.Add(_deleteUsertBtn);
                _deleteUsertBtn.SetLinearLayoutParameters(LP.MatchParent, 35.Px(), new Margins(15.Px(), 0, 15.Px(), 0));
                // The async lambda awaits the delete flow on the UI context, and the click handler
                // returns at the first await.
                _deleteUsertBtn.Click += async (sender, e) => {
                    await AuthorizationUtils.BeginDeleteUser();
                };
                _inputFieldsContainer.StackView.AddSpacerView(_buttonSpace);
            }

            // Makes the visible area below the content gray and fades the scroll view and any
            // content header to fully opaque.
            ScrollView.UpdateBottomFill(StyleManager.AppColor.BackgroundGray.Color);
            ScrollView.FadeAlphaTo(1.0f);
            ContentHeaderView?.FadeAlphaTo(1.0f);

            // Run last because the bindings dereference the control fields assigned above.
            SetupRXBindings();
        }



        /// <summary>
        /// Builds a labelled drop-down in the form card. When locked, it adds a lock icon, a gray
        /// background and a visible hint below the name. The hint label is always created and stays
        /// hidden when the drop-down is unlocked.
        /// </summary>
        DropdownButton? AddDropDown(string name, string? startValue, bool locked, Action action)
        {
            // The action is wrapped in a delegate that calls Invoke, so a null action fails on the
            // first tap rather than here.
            var dropDown = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetText(startValue).SetName(name).SetRightMargin(15.Px()).SetAction(action.Invoke));

            FDKLabel label = new(Context, MontserratFontWeight.Regular, StyleManager.AppFont.BodySmall.Size) { Text = TXT.Get("edit_user_locked_fields") };
            label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            label.Hide();
            dropDown.AddSubview(label);

            if (locked)
            {
                dropDown.IconImg = "Lock_80";
                dropDown.ImgSize = 18.Px();
                dropDown.ImgRightSideMargin = 18.Px();
                dropDown.IconTintColor = StyleManager.AppColor.Gray.ColorInfo;
                label.Show();
            }

            _inputFieldsContainer.StackView.Add(dropDown);
            // Locked drop-downs are taller to make room for the hint. For example, 55px becomes
            // 55px plus FormControlInnerPadding.
            dropDown.SetLinearLayoutParameters(LP.MatchParent, 55.Px() + (locked ? StyleManager.Dimension.FormControlInnerPadding : 0), new Margins(15.Px(), 0, 15.Px(), 0));
            _inputFieldsContainer.StackView.AddSpacerView(10.Px());

            // Build runs before the locked-only constraints that position dropDown.Label and the
            // hint relative to each other.
            dropDown.Build();

            if (locked)
            {
                dropDown.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, StyleManager.CornerRadius.ListCell);
                ANLayoutConstraints.Activate(
                    dropDown.Label.ConstrainLeft(StyleManager.Dimension.TileOuterPadding),
                    dropDown.Label.ConstrainTop(-StyleManager.Dimension.TileTitleTopMargin),
                    dropDown.Label.ConstrainWrapHeight(),
                    label.ConstrainLeft(StyleManager.Dimension.TileOuterPadding),
                    label.ConstrainTopToBottom(dropDown.Label, StyleManager.Dimension.TileFeedMargin),
                    label.ConstrainBottom(StyleManager.Dimension.FormControlInnerPadding),
                    label.ConstrainFillWidth(),
                    label.ConstrainWrapHeight()
                );
            }

            return dropDown;
        }


        /// <summary>
        /// Adds a text field with a 55px row and a 10px gap to the card and tags it with the
        /// running counter. For an existing account, the last name gets tag 0, address 1 and so on
        /// up to username 6. For a new account, the first name takes 0.
        /// </summary>
        FDKTextField AddTextField(string identifyer, string? value, bool secure = false)
        {
            var tf = FDKTextField.CreateMOTextField(Context, secure, identifyer);
            tf.Text = value;
            _inputFieldsContainer.StackView.Add(tf);
            tf.Tag = _textFieldTag;
            tf.SetLinearLayoutParameters(LP.MatchParent, 55.Px(), new Margins(15.Px(), 0, 15.Px(), 0));
            _inputFieldsContainer.StackView.AddSpacerView(10.Px());
            _textFieldTag++;


            return tf;
        }

        /// <summary>
        /// Hides the keyboard for whichever view has focus, then awaits SaveUserAsync, which works
        /// from the view-model properties the fields are bound to.
        /// </summary>
        async void UpdateUser() {
            
            OnScreenKeyboard.FindFocusAndHide(SafeView);

            await ViewModel.SaveUserAsync();
        }
        #endregion


        #region FlexibleDataSource

        /// <summary>
        /// Supplies the flexible controller with its header, content header and bottom scroll-view
        /// fragment, each read from or written back to the owning fragment.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            readonly UserAccountInfoFragment _fragment;

            public FlexibleDataSource(UserAccountInfoFragment fragment) : base(true)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Uses the first header item whose Extras is a PageHeaderConfiguration. Without
                // one, the base header is used and the other header items are not handled.
                var pageHeaderItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if (pageHeaderItem != null)
                {
                    // Falls back to the base header when the factory returns null. The remaining
                    // header items are then handed to the fragment.
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                _fragment.header = Header;

                return Header;
            }

            /// <summary>
            /// Uses the given color when one is provided, and otherwise the fragment's bottom
            /// content background color.
            /// </summary>
            public override Android.Views.ViewGroup GetContentHeader(ColorInfo? color) => new ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                var scrollViewFragment = FootballFlexibleContentFragment.CreateScrollViewFragment(_fragment.Context, _fragment.UIFeatures, out var scrollView);
                // Assigning ScrollView here is how flexible mode gives FillView its container.
                _fragment.ScrollView = scrollView;

                return scrollViewFragment;
            }
        }

        #endregion
    }
}
