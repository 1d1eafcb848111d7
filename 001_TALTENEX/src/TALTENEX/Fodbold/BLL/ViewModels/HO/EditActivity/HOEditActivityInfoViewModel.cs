/*
 * Edits an existing team activity, using a form made of list tiles whose controls write straight
 * into the Activity held by the shared HOEditActivityViewModel. InitForm first loads, in order,
 * the activity types, the sign-up types and the KO team, and only then builds the tiles, because
 * the tile builders read SelectedType, SelectedSignupType and KOTeam. Each tile builder stores its
 * form configuration in a field, and the control callbacks, UpdateControls and the Update*Time
 * helpers later reach the controls through those fields by string id. UpdateControls re-applies
 * the cross-field rules after a change, resetting dependent values on the activity and refreshing
 * the matching controls. Saving validates, sends the whole activity to the service and broadcasts
 * dirty messages on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using AlreTor;
using AlreTor.BLL;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Timing;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity
{
    /// <summary>
    /// Holds no copy of the activity; every edit is written to ActivityVM.Activity, which is the
    /// object sent to the service on save.
    /// </summary>
    public class HOEditActivityInfoViewModel : HOViewModelBase
    {
        #region members

        /// <summary>
        /// Set by GetActivityFormTile and read by its own control callbacks and by UpdateControls;
        /// the callbacks only run after the tile is built, so the field is set by then.
        /// </summary>
        private FormListItemTileConfiguration _activityFormConfig;
        /// <summary>
        /// Set only when KOTeam is non-null, because the payment tile is built only then;
        /// UpdateControls touches it under the same KOTeam check.
        /// </summary>
        private FormListItemTileConfiguration _paymentFormConfig;
        /// <summary>
        /// Target of the start, end and meeting time label updates and of the stadium text
        /// visibility toggle.
        /// </summary>
        private FormListItemTileConfiguration _timeAndPlaceFormConfig;
        /// <summary>
        /// Target of the sign-up, hide-selection and subscription deadline updates made by
        /// UpdateControls and UpdateSubscriptionDeadline.
        /// </summary>
        private FormListItemTileConfiguration _visibilityFormConfig;

        /// <summary>
        /// Kept so the save and delete handlers can switch the activity indicators of its left and
        /// right buttons.
        /// </summary>
        private ListItemModel _buttonsTileModel;

        /// <summary>
        /// Filled by GetTypeListImpl and also read by TypePickerItems and CanChangeActivityType,
        /// which both expect it to be loaded first.
        /// </summary>
        private List<TypeModel> _typeList;
        private List<SignUpTypeModel> _signupTypeList;

        /// <summary>
        /// Set from the loaded list to the entry matching the activity's TypeId, then by the type
        /// picker; most visibility rules in the form key off its Id.
        /// </summary>
        private TypeModel _selectedType;
        /// <summary>
        /// Set from the loaded list to the entry matching the activity's SignUpTypeId, then by
        /// either picker; a null value leaves the confirm-selection rules in UpdateControls
        /// untouched.
        /// </summary>
        private SignUpTypeModel _selectedSignupType;

        /// <summary>
        /// Three-valued so DeleteButtonClick can pulse it from true back to null; see
        /// DeleteButtonClick.
        /// </summary>
        private bool? _openDelete = null;

        #endregion

        #region properties

        /// <summary>
        /// Resolved once in the constructor from the view model provider; its Activity and HOTeam
        /// supply all data this form reads and writes.
        /// </summary>
        public HOEditActivityViewModel ActivityVM { get; private set; }

        /// <summary>
        /// Stays null when the service returns no team, and that null is what removes the payment
        /// tile and skips the payment rules.
        /// </summary>
        public KOTeam KOTeam { get; private set; }

        public List<TypeModel> TypeList
        {
            get { return _typeList; }
            set { this.RaiseAndSetIfChanged(ref _typeList, value); }
        }

        public List<SignUpTypeModel> SignupTypeList
        {
            get { return _signupTypeList; }
            set { this.RaiseAndSetIfChanged(ref _signupTypeList, value); }
        }

        public TypeModel SelectedType
        {
            get { return _selectedType; }
            set { this.RaiseAndSetIfChanged(ref _selectedType, value); }
        }

        public SignUpTypeModel SelectedSignupType
        {
            get { return _selectedSignupType; }
            set { this.RaiseAndSetIfChanged(ref _selectedSignupType, value); }
        }

        /// <summary>
        /// Built anew on each read, so the picker and its selection callback each get a fresh list
        /// holding the same TypeModel instances from TypeList.
        /// </summary>
        public List<TypeModel> TypePickerItems
        {
            get
            {
                var items = new List<TypeModel>();

                // Only active types are offered; BirthdayTreat is filtered out even when active.
                TypeList.Where(x => x.IsActive)?.ForEach(x =>
                {
                    if (x.Id != (int)TeamActivityTypeEnum.BirthdayTreat)
                    {
                        items.Add(x);
                    }
                });

                return items;
            }
        }

        /// <summary>
        /// Observers see true on each delete click and null right after; see DeleteButtonClick.
        /// </summary>
        public bool? OpenDelete
        {
            get { return _openDelete; }
            set { this.RaiseAndSetIfChanged(ref _openDelete, value); }
        }

        /// <summary>
        /// An activity counts as recurrent when it has a recurrence parent; this blocks type
        /// changes and adds the recurrence info box.
        /// </summary>
        public bool IsRecurrent
        {
            get { return ActivityVM.Activity.RecurrenceParentId != null; }
        }

        #endregion

        #region commands

        /// <summary>
        /// Each read of these command properties builds a new ReactiveCommand, so InitForm and
        /// SaveButtonClick each run a fresh instance.
        /// </summary>
        public ReactiveCommand<Unit, List<TypeModel>> GetTypeList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(GetTypeListImpl);
            }
        }

        public ReactiveCommand<Unit, List<SignUpTypeModel>> GetSignupTypeList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(GetSignupTypeListImpl);
            }
        }

        public ReactiveCommand<Unit, KOTeam> GetKOTeam
        {
            get
            {
                return ReactiveCommand.CreateFromTask(GetKOTeamImpl);
            }
        }

        public ReactiveCommand<Unit, DBReturnStatus> UpdateTeamActivity
        {
            get
            {
                return ReactiveCommand.CreateFromTask(UpdateTeamActivityImpl);
            }
        }

        #endregion

        /// <summary>
        /// The id must name an HOEditActivityViewModel registered with ViewModelProvider; any other
        /// type makes the cast throw.
        /// </summary>
        public HOEditActivityInfoViewModel(string underlyingViewModelProviderId)
        {
            ActivityVM = (HOEditActivityViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        /// <summary>
        /// Loads the club's activity types for the team and preselects the one whose Id equals the
        /// activity's TypeId. SingleOrDefault throws if two entries share that Id and yields null
        /// when none matches, in which case SelectedType keeps its old value.
        /// </summary>
        private async Task<List<TypeModel>> GetTypeListImpl()
        {
            var typeList = await ServiceAPI.HOTeamActivity.GetTeamActivityTypeList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID);

            if (typeList != null)
            {
                var currentType = typeList.SingleOrDefault(y => y.Id == ActivityVM.Activity.TypeId);
                if (currentType != null)
                {
                    SelectedType = currentType;
                }
            }

            // Assigned even when null, so TypeList reflects the last response.
            TypeList = typeList;

            return typeList;
        }

        /// <summary>
        /// Same pattern as GetTypeListImpl, but the sign-up type list is not scoped to a team, and
        /// the match is made on the activity's SignUpTypeId.
        /// </summary>
        private async Task<List<SignUpTypeModel>> GetSignupTypeListImpl()
        {
            var signupTypeList = await ServiceAPI.HOTeamActivity.GetTeamActivitySignUpTypeList();

            if (signupTypeList != null)
            {
                var currentType = signupTypeList.SingleOrDefault(y => y.Id == ActivityVM.Activity.SignUpTypeId);
                if (currentType != null)
                {
                    SelectedSignupType = currentType;
                }
            }

            SignupTypeList = signupTypeList;

            return signupTypeList;
        }

        /// <summary>
        /// KOTeam is assigned only on a non-null response, so a failed load leaves any earlier
        /// value in place.
        /// </summary>
        private async Task<KOTeam> GetKOTeamImpl()
        {
            var team = await ServiceAPI.Team.GetKOTeam(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID);
            if (team != null)
            {
                KOTeam = team;
            }
            return team;
        }

        /// <summary>
        /// Returns null without calling the service when validation fails, after ValidateForm has
        /// already shown its alert.
        /// </summary>
        private async Task<DBReturnStatus> UpdateTeamActivityImpl()
        {
            if (ValidateForm() == false)
            {
                return null;
            }

            // Copies every editable field from the activity plus the team and club ids into the
            // request model; IsOpenForSignoff is mapped to the request property IsOpenForSignOff.
            var dbReturn = await ServiceAPI.HOTeamActivity.UpdateTeamActivity(new KOTeamActivityModel
            {
                Id = ActivityVM.Activity.Id,
                TeamId = ActivityVM.HOTeam.Id,
                ClubId = ActivityVM.HOTeam.ClubGUID,

                TypeId = ActivityVM.Activity.TypeId,
                Name = ActivityVM.Activity.Name,
                SignUpTypeId = ActivityVM.Activity.SignUpTypeId,
                ConfirmSelection = ActivityVM.Activity.ConfirmSelection,
                MaxParticipantsConfirmed = ActivityVM.Activity.MaxParticipantsConfirmed,
                Description = ActivityVM.Activity.Description,

                PaymentActivated = ActivityVM.Activity.PaymentActivated,
                Price = ActivityVM.Activity.Price,

                StartTime = ActivityVM.Activity.StartTime,
                EndTime = ActivityVM.Activity.EndTime,
                MeetingTime = ActivityVM.Activity.MeetingTime,
                MeetingPlace = ActivityVM.Activity.MeetingPlace,
                StadiumText = ActivityVM.Activity.StadiumText,

                IsPublic = ActivityVM.Activity.IsPublic,
                IsOpenForSignup = ActivityVM.Activity.IsOpenForSignup,
                IsOpenForSignOff = ActivityVM.Activity.IsOpenForSignoff,
                IsReasonForSignOffRequired = ActivityVM.Activity.IsReasonForSignOffRequired,
                IsOpenForTaskSignup = ActivityVM.Activity.IsOpenForTaskSignup,
                HideSelection = ActivityVM.Activity.HideSelection,
                MaxParticipants = ActivityVM.Activity.MaxParticipants,
                SubscriptionDeadline = ActivityVM.Activity.SubscriptionDeadline,
                UseReminderSettingsFromActivityType = ActivityVM.Activity.UseReminderSettingsFromActivityType
            });

            // On success the two bus messages tell other screens to refresh, one carrying the
            // activity's Id, and SavedActivity is rebuilt from a JSON round trip of the activity
            // as just saved.
            if (dbReturn.IsSuccess)
            {
                ShowToast("Aktiviteten blev gemt");
                RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
                RxMessageBus.SendMessage(ActivityVM.Activity.Id, "HOTeamActivitiesListIsDirty");
                ActivityVM.SavedActivity = ActivityVM.Activity.FromJson(ActivityVM.Activity.ToJson());
            }
            else
            {
                // Failure shows the service's own message text in an error dialog and leaves
                // SavedActivity unchanged.
                ShowAlertDialog(dbReturn.MessageText, TXT.Error, TXT.Ok);
            }

            return dbReturn;
        }

        /// <summary>
        /// The three loads run one after another with IsBusy set for their span, and the tiles are
        /// built only after all three finish.
        /// </summary>
        public async void InitForm()
        {
            IsBusy = true;

            await this.GetTypeList.Execute();

            await this.GetSignupTypeList.Execute();

            await this.GetKOTeam.Execute();

            IsBusy = false;

            // Tile order on screen: optional recurrence info, activity data, payment if KOTeam
            // loaded, time and place, visibility, then the buttons.
            var l = new List<ListItemModel>();

            // The info box appears only when the activity is recurrent and its recurrence text has
            // a visible character.
            if (IsRecurrent && ActivityVM.Activity.RecurrenceText.HasVisibleCharacters())
            {
                l.Add(new ListItemModel

                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = ActivityVM.Activity.RecurrenceText,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }

            l.Add(GetActivityFormTile());

            // No payment tile when KOTeam is null, which also keeps _paymentFormConfig unset.
            if (KOTeam != null)
            {
                l.Add(GetPaymentFormTile());
            }

            l.Add(GetTimeAndPlaceFormTile());

            l.Add(GetVisibilityFormTile());

            l.Add(GetButtons());

            // Assigning the whole list at once replaces whatever tiles were shown before.
            ScrollViewListItems = l;

        }

        /// <summary>
        /// Builds the type picker, headline, sign-up type picker, confirm-selection checkbox,
        /// max-confirmed input and description, then sets their starting visibility from the
        /// current selections.
        /// </summary>
        private ListItemModel GetActivityFormTile()
        {
            var items = new List<IControlConfiguration>
            {
                CreateDropdownButtonConfiguration("typePicker", TXT.Get("type"), SelectedType?.Name ?? TXT.NotChosen,
                    PickActivityType, CanChangeActivityType()),
                CreateTextInputConfiguration("nameInput", TXT.Get("specify", "headline"),
                    ActivityVM.Activity.Name, TXT.Get("headline"), ActivityVM.Activity.Name.HasVisibleCharacters(), false, inputText =>
                    {
                        // Blank or whitespace input is stored as null, so an empty headline fails
                        // ValidateForm rather than saving spaces.
                        if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                        ActivityVM.Activity.Name = inputText;
                        UpdateFormTextInputValue(_activityFormConfig, "nameInput", inputText);
                    }),
                CreateInfoBoxTileConfiguration("signuptypeInfobox", TXT.Get("ho_edit_activity_signuptype_locked"),
                    contentContainsHtml: false, initiallyHidden: !ActivityVM.Activity.HasSignUpPerson),
                CreateDropdownButtonConfiguration("signupTypePicker", TXT.Get("signuptype"),
                    SelectedSignupType?.Name ?? TXT.NotChosen, PickActivitySignupType,
                    !ActivityVM.Activity.HasSignUpPerson),
                CreateCheckboxConfiguration("confirmSelectionCheckbox", "Bekræft udtagelse", ActivityVM.Activity.ConfirmSelection, x =>
                {
                    ActivityVM.Activity.ConfirmSelection = x.isChecked;
                    UpdateFormCheckboxChecked(_activityFormConfig, "confirmSelectionCheckbox", x.isChecked);
                    UpdateControls();
                }),
                CreateTextInputConfiguration("maxParticipantsConfirmedInput", "Angiv max antal bekræftede",
                    ActivityVM.Activity.MaxParticipantsConfirmed.ToString(), "Max antal bekræftede",
                    ActivityVM.Activity.MaxParticipantsConfirmed.HasValue, true, inputText =>
                    {
                        if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                        // Empty input becomes null before ToInt, so clearing the field clears
                        // MaxParticipantsConfirmed.
                        ActivityVM.Activity.MaxParticipantsConfirmed = inputText.ToInt();
                        UpdateFormTextInputValue(_activityFormConfig, "maxParticipantsConfirmedInput", inputText);
                    }),
                CreateMultilineTextInputConfiguration("descriptionInput", TXT.Get("specify", "description"),
                    ActivityVM.Activity.Description, TXT.Get("description"), ActivityVM.Activity.Description.HasVisibleCharacters(), false, inputText =>
                    {
                        if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                        ActivityVM.Activity.Description = inputText;
                        UpdateFormTextInputValue(_activityFormConfig, "descriptionInput", inputText);
                    }, 126)
            };

            // Stored in the field the callbacks above capture; they read it only when the user
            // edits, after this assignment.
            _activityFormConfig = CreateFormConfiguration("Aktivitetsstamdata", false, items.ToArray());

            _activityFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;
            
            var confirmSelectionCheckboxConfig = _activityFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("confirmSelectionCheckbox");
            if (confirmSelectionCheckboxConfig != null)
            {
                // Hidden unless the sign-up type is OnInfo, including when no sign-up type is
                // selected.
                confirmSelectionCheckboxConfig.InitiallyHidden = SelectedSignupType?.Id != (int)SignUpType.OnInfo;
            }
            
            var maxParticipantsConfirmedTextInputConfig = _activityFormConfig.GetControlConfiguration<TextInputConfiguration>("maxParticipantsConfirmedInput");
            if (maxParticipantsConfirmedTextInputConfig != null)
            {
                // Example: OnInfo with ConfirmSelection false hides the input; OnInfo with
                // ConfirmSelection true shows it; any other type hides it.
                maxParticipantsConfirmedTextInputConfig.InitiallyHidden = SelectedSignupType?.Id != (int)SignUpType.OnInfo || ActivityVM.Activity.ConfirmSelection == false;
            }

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _activityFormConfig);
        }

        /// <summary>
        /// Built only when KOTeam is non-null; shows the team's payment text, the activation
        /// checkbox, the price and the fee and total rows.
        /// </summary>
        private ListItemModel GetPaymentFormTile()
        {
            var items = new List<IControlConfiguration>
            {
                CreateInfoBoxTileConfiguration("infobox", KOTeam?.PaymentText.Trim(), false),
                CreateCheckboxConfiguration("paymentActivatedCheckbox", TXT.Get("activate", "payment"), ActivityVM.Activity.PaymentActivated, x =>
                {
                    ActivityVM.Activity.PaymentActivated = x.isChecked;
                    UpdateFormCheckboxChecked(_paymentFormConfig, "paymentActivatedCheckbox", x.isChecked);
                    
                    UpdateControls();
                }),
                CreateTextInputConfiguration("priceInput", TXT.Get("specify", "price"),
                    ActivityVM.Activity.Price.HasValue ? $"{(long)ActivityVM.Activity.Price.Value}" : null, TXT.Get("price"),
                    ActivityVM.Activity.Price.HasValue, true, inputText =>
                    {
                        // The price is parsed from the text, and the field is rewritten with the
                        // parsed number's text rather than the raw input.
                        ActivityVM.Activity.Price = inputText.IsNullEmptyOrWhiteSpace() ? null : inputText.ToInt();
                        UpdateFormTextInputValue(_paymentFormConfig, "priceInput", inputText.IsNullEmptyOrWhiteSpace() ? null : inputText.ToInt().ToString());
                        
                        UpdateControls();
                    }),
                CreateFormTextTileConfiguration("administrationFeeText", GetAdministrationFeeTextRows(), 10, 0, initiallyHidden: true),
                CreateFormTextTileConfiguration("totalPriceText", GetTotalPriceTextRows(), 10, 0, initiallyHidden: true)
            };

            _paymentFormConfig = CreateFormConfiguration("Betaling", false, items.ToArray());

            _paymentFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            var paymentActivatedCheckboxConfig = _paymentFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("paymentActivatedCheckbox");
            if (paymentActivatedCheckboxConfig != null)
            {
                // Must match editableConditions in UpdateControls: payment is possible only when
                // the team allows it and the sign-up type is OnList, or OnInfo with
                // ConfirmSelection set.
                paymentActivatedCheckboxConfig.InitiallyEnabled = KOTeam.AllowPayment && SelectedSignupType != null && (SelectedSignupType.Id == (int)SignUpType.OnList || (SelectedSignupType.Id == (int)SignUpType.OnInfo && ActivityVM.Activity.ConfirmSelection));
            }

            var priceTextInputConfig = _paymentFormConfig.GetControlConfiguration<TextInputConfiguration>("priceInput");
            if (priceTextInputConfig != null)
            {
                // Price, fee and total rows are visible only while payment is activated.
                priceTextInputConfig.InitiallyHidden = !ActivityVM.Activity.PaymentActivated;
            }

            var administrationFeeTextConfig = _paymentFormConfig.GetControlConfiguration<FormTextConfiguration>("administrationFeeText");
            if (administrationFeeTextConfig != null)
            {
                administrationFeeTextConfig.InitiallyHidden = !ActivityVM.Activity.PaymentActivated;
            }
            
            var totalPriceTextConfig = _paymentFormConfig.GetControlConfiguration<FormTextConfiguration>("totalPriceText");
            if (totalPriceTextConfig != null)
            {
                totalPriceTextConfig.InitiallyHidden = !ActivityVM.Activity.PaymentActivated;
            }

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _paymentFormConfig);
        }

        /// <summary>
        /// Builds start and end date and time pickers, the meeting time picker, the meeting place
        /// and the stadium text inputs.
        /// </summary>
        private ListItemModel GetTimeAndPlaceFormTile()
        {
            var items = new List<IControlConfiguration>
            {
                CreateFormGroupHeaderConfiguration("startHeader", "Starttidspunkt"),
                CreateDoubleDropdownButtonConfiguration("startInput",
                    CreateDropdownButtonConfiguration("startDatePicker", TXT.Get("date"),
                        FormatDateDisplay(ActivityVM.Activity.StartTime), PickStartDate),
                    CreateDropdownButtonConfiguration("startTimePicker", TXT.Get("time"),
                        FormatTimeDisplay(ActivityVM.Activity.StartTime), PickStartTime)),
                CreateFormGroupHeaderConfiguration("endHeader", "Sluttidspunkt"),
                CreateDoubleDropdownButtonConfiguration("endInput",
                    CreateDropdownButtonConfiguration("endDatePicker", TXT.Get("date"),
                        FormatDateDisplay(ActivityVM.Activity.EndTime), PickEndDate),
                    CreateDropdownButtonConfiguration("endTimePicker", TXT.Get("time"),
                        FormatTimeDisplay(ActivityVM.Activity.EndTime), PickEndTime)),
                CreateFormGroupHeaderConfiguration("meetingHeader", "Mødetidspunkt"),
                CreateDropdownButtonConfiguration("meetingTimePicker", TXT.Get("time"),
                    FormatTimeDisplay(ActivityVM.Activity.MeetingTime), PickMeetingTime),
                CreateTextInputConfiguration("meetingPlaceInput", TXT.Get("specify", "meeting_place"),
                    ActivityVM.Activity.MeetingPlace, TXT.Get("meeting_place"), ActivityVM.Activity.MeetingPlace.HasVisibleCharacters(), false, inputText =>
                {
                    if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                    ActivityVM.Activity.MeetingPlace = inputText;
                    UpdateFormTextInputValue(_timeAndPlaceFormConfig, "meetingPlaceInput", inputText);
                }),
                CreateTextInputConfiguration("stadiumTextInput", TXT.Get("specify", "venue"), ActivityVM.Activity.StadiumText,
                    TXT.Get("venue"), ActivityVM.Activity.StadiumText.HasVisibleCharacters(), false, inputText =>
                    {
                        if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                        ActivityVM.Activity.StadiumText = inputText;
                        UpdateFormTextInputValue(_timeAndPlaceFormConfig, "stadiumTextInput", inputText);
                    })
            };

            _timeAndPlaceFormConfig = CreateFormConfiguration("Tidspunkt og sted", false, items.ToArray());
            
            _timeAndPlaceFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            var stadiumTextInputConfig = _timeAndPlaceFormConfig.GetControlConfiguration<TextInputConfiguration>("stadiumTextInput");
            if (stadiumTextInputConfig != null)
            {
                // Shown only for the six listed types; with no selected type every comparison is
                // true, so the input starts hidden.
                stadiumTextInputConfig.InitiallyHidden =
                    SelectedType?.Id != (int)TeamActivityTypeEnum.Training &&
                    SelectedType?.Id != (int)TeamActivityTypeEnum.Match &&
                    SelectedType?.Id != (int)TeamActivityTypeEnum.SeasonEvent &&
                    SelectedType?.Id != (int)TeamActivityTypeEnum.TrainingMeeting &&
                    SelectedType?.Id != (int)TeamActivityTypeEnum.BirthdayTreat &&
                    SelectedType?.Id != (int)TeamActivityTypeEnum.SeasonTrainingCampDuringEffort;
            }

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _timeAndPlaceFormConfig);
        }

        /// <summary>
        /// Builds the public, sign-up, sign-off, reason, task sign-up and hide-selection
        /// checkboxes, max participants, the subscription deadline pickers and the reminder
        /// settings checkbox.
        /// </summary>
        private ListItemModel GetVisibilityFormTile()
        {
            var items = new List<IControlConfiguration>
            {
                CreateCheckboxConfiguration("isPublicCheckbox", "Vis på aktivitetsliste", ActivityVM.Activity.IsPublic, x =>
                {
                    ActivityVM.Activity.IsPublic = x.isChecked;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "isPublicCheckbox", x.isChecked);
                    
                    UpdateControls();
                }),
                CreateCheckboxConfiguration("openForSignUpCheckbox", "Åben for tilmelding",
                    ActivityVM.Activity.IsOpenForSignup, x =>
                    {
                        ActivityVM.Activity.IsOpenForSignup = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpCheckbox", x.isChecked);
                        
                        // Ticking or clearing sign-up sets sign-off to the same value, while
                        // sign-off can still be changed on its own afterwards.
                        ActivityVM.Activity.IsOpenForSignoff = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignOffCheckbox", x.isChecked);

                        UpdateControls();
                    }),
                CreateCheckboxConfiguration("openForSignOffCheckbox", "Åben for framelding",
                    ActivityVM.Activity.IsOpenForSignoff, x =>
                    {
                        ActivityVM.Activity.IsOpenForSignoff = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignOffCheckbox", x.isChecked);
                    }),
                CreateCheckboxConfiguration("reasonForSignOffRequiredCheckbox", "Årsag til framelding påkrævet",
                    ActivityVM.Activity.IsReasonForSignOffRequired, x =>
                    {
                        ActivityVM.Activity.IsReasonForSignOffRequired = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "reasonForSignOffRequiredCheckbox", x.isChecked);
                    }),
                CreateCheckboxConfiguration("openForSignUpTaskCheckbox", "Åben for opgavetilmelding",
                    ActivityVM.Activity.IsOpenForTaskSignup, x =>
                    {
                        ActivityVM.Activity.IsOpenForTaskSignup = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpTaskCheckbox", x.isChecked);
                    }),
                CreateCheckboxConfiguration("hideSelectionCheckbox", "Skjul tilmelding/opgavefordeling",
                    ActivityVM.Activity.HideSelection, x =>
                    {
                        ActivityVM.Activity.HideSelection = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "hideSelectionCheckbox", x.isChecked);
                        
                        UpdateControls();
                    }),
                CreateTextInputConfiguration("maxParticipantsInput", "Angiv max antal deltagere",
                    ActivityVM.Activity.MaxParticipants.ToString(), "Max antal deltagere",
                    ActivityVM.Activity.MaxParticipants.HasValue, true, inputText =>
                    {
                        if (inputText.IsNullEmptyOrWhiteSpace()) inputText = null;
                        ActivityVM.Activity.MaxParticipants = inputText.ToInt();
                        UpdateFormTextInputValue(_visibilityFormConfig, "maxParticipantsInput", inputText);
                    }),
                CreateFormGroupHeaderConfiguration("subscriptionDeadlineHeader", "Frist for til- og afmelding"),
                CreateDoubleDropdownButtonConfiguration("subscriptionDeadlineDate",
                    CreateDropdownButtonConfiguration("subscriptionDeadlineDatePicker", TXT.Get("date"),
                        FormatDateDisplay(ActivityVM.Activity.SubscriptionDeadline), () =>
                        {
                            PickSubscriptionDeadlineDate();
                        }),
                    CreateDropdownButtonConfiguration("subscriptionDeadlineTimePicker", TXT.Get("time"),
                        FormatTimeDisplay(ActivityVM.Activity.SubscriptionDeadline), PickSubscriptionDeadlineTime)),
                CreateCheckboxConfiguration("useReminderSettingsFromActivityTypeCheckbox",
                    "Anvend påmindelsesindstillinger fra aktivitetstypen", ActivityVM.Activity.UseReminderSettingsFromActivityType == true, x =>
                    {
                        ActivityVM.Activity.UseReminderSettingsFromActivityType = x.isChecked;
                        UpdateFormCheckboxChecked(_visibilityFormConfig, "useReminderSettingsFromActivityTypeCheckbox", x.isChecked);
                    })
            };

            _visibilityFormConfig = CreateFormConfiguration("Synlighed", false, items.ToArray());

            _visibilityFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            var openForSignUpCheckboxConfig = _visibilityFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("openForSignUpCheckbox");
            if (openForSignUpCheckboxConfig != null)
            {
                // Starting enabled states follow the same rules UpdateControls applies at its end,
                // so both places must change together.
                openForSignUpCheckboxConfig.InitiallyEnabled = ActivityVM.Activity.IsPublic && ActivityVM.Activity.HideSelection == false;
            }
            
            var openForSignUpTaskCheckboxConfig = _visibilityFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("openForSignUpTaskCheckbox");
            if (openForSignUpTaskCheckboxConfig != null)
            {
                openForSignUpTaskCheckboxConfig.InitiallyEnabled = ActivityVM.Activity.HideSelection == false;
            }

            var hideSelectionCheckboxConfig = _visibilityFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("hideSelectionCheckbox");
            if (hideSelectionCheckboxConfig != null)
            {
                hideSelectionCheckboxConfig.InitiallyEnabled =
                    ActivityVM.Activity.IsPublic && ActivityVM.Activity.IsOpenForSignup == false;
            }
            
            var useReminderSettingsFromActivityTypeCheckboxConfig = _visibilityFormConfig.GetControlConfiguration<FormCheckboxConfiguration>("useReminderSettingsFromActivityTypeCheckbox");
            if (useReminderSettingsFromActivityTypeCheckboxConfig != null)
            {
                // Always starts hidden; it is shown only when UpdateControls runs and the selected
                // type has ShowReminderSetting set.
                useReminderSettingsFromActivityTypeCheckboxConfig.InitiallyHidden = true;
            }

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _visibilityFormConfig);
        }

        /// <summary>
        /// The left button deletes and the right button saves; the indicator ids used in the click
        /// handlers refer to this order.
        /// </summary>
        private ListItemModel GetButtons()
        {
            _buttonsTileModel =
                ListItemModelFactory.DualButton(new DualButtonTileConfiguration
                {
                    ButtonConfigurations =
                        (
                        new ButtonConfiguration()
                            .SetText(TXT.Get("delete","activity"))
                            .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                            .SetSize(SizeCategory.Large)
                            .SetAlignment(Alignment.Center)
                            .SetAction(DeleteButtonClick),
                        new ButtonConfiguration()
                            .SetText(TXT.Get("save","activity"))
                            .SetStyle(ButtonConfiguration.ColorStyle.Success)
                            .SetSize(SizeCategory.Large)
                            .SetAlignment(Alignment.Center)
                            .SetAction(SaveButtonClick)
                        )
                }, true);

            return _buttonsTileModel;
        }

        /// <summary>
        /// Called after each change that affects other controls; it enforces the cross-field rules
        /// on the activity and pushes labels, visibility, checked and enabled states to the form
        /// controls.
        /// </summary>
        public void UpdateControls()
        {
            UpdateFormDropdownButtonLabelText(_activityFormConfig, "typePicker",
                SelectedType?.Name ?? TXT.NotChosen);

            UpdateFormDropdownButtonLabelText(_activityFormConfig, "signupTypePicker",
                SelectedSignupType?.Name ?? TXT.NotChosen);

            // The confirm-selection rules run only with a sign-up type selected; with none, both
            // controls keep their current state.
            if (SelectedSignupType != null)
            {
                var showConfirmSelection =
                    SelectedSignupType.Id == (int)SignUpType.OnInfo;
                
                UpdateFormControlVisibility(_activityFormConfig, "confirmSelectionCheckbox", showConfirmSelection);
                
                // Leaving OnInfo clears ConfirmSelection before showMaxParticipantsConfirmedInput
                // is computed, so the max-confirmed value is cleared in the same pass.
                if(showConfirmSelection == false)
                {
                    ActivityVM.Activity.ConfirmSelection = false;
                    UpdateFormCheckboxChecked(_activityFormConfig, "confirmSelectionCheckbox", false);
                }
                
                var showMaxParticipantsConfirmedInput =
                    SelectedSignupType.Id == (int)SignUpType.OnInfo && ActivityVM.Activity.ConfirmSelection;
                
                UpdateFormControlVisibility(_activityFormConfig, "maxParticipantsConfirmedInput", showMaxParticipantsConfirmedInput);
                
                if (showMaxParticipantsConfirmedInput == false)
                {
                    ActivityVM.Activity.MaxParticipantsConfirmed = null;
                    UpdateFormTextInputValue(_activityFormConfig, "maxParticipantsConfirmedInput", null);
                }
            }

            // The payment rules need KOTeam, and _paymentFormConfig only exists when KOTeam does.
            if (KOTeam != null)
            {
                // Example: AllowPayment true with OnInfo and ConfirmSelection false gives false,
                // so payment is switched off and the price is cleared.
                var editableConditions = KOTeam.AllowPayment && SelectedSignupType != null &&
                                         (SelectedSignupType.Id == (int)SignUpType.OnList ||
                                          (SelectedSignupType.Id == (int)SignUpType.OnInfo &&
                                           ActivityVM.Activity.ConfirmSelection));

                UpdateFormCheckboxEnabled(_paymentFormConfig, "paymentActivatedCheckbox", editableConditions);
                if (editableConditions == false)
                {
                    UpdateFormCheckboxChecked(_paymentFormConfig, "paymentActivatedCheckbox", false);
                    ActivityVM.Activity.PaymentActivated = false;
                    UpdateFormTextInputValue(_paymentFormConfig, "priceInput", null);
                    ActivityVM.Activity.Price = null;
                }

                UpdateFormControlVisibility(_paymentFormConfig, "priceInput", ActivityVM.Activity.PaymentActivated);
                UpdateFormControlVisibility(_paymentFormConfig, "administrationFeeText", ActivityVM.Activity.PaymentActivated);
                UpdateFormControlVisibility(_paymentFormConfig, "totalPriceText", ActivityVM.Activity.PaymentActivated);
                // Only the total row is rebuilt here; the fee row was filled when the tile was
                // built.
                if (ActivityVM.Activity.PaymentActivated)
                {
                    UpdateFormText(_paymentFormConfig, "totalPriceText", GetTotalPriceTextRows());
                }
                else
                {
                    // With payment off, any entered price is dropped from both the field and the
                    // activity.
                    UpdateFormTextInputValue(_paymentFormConfig, "priceInput", null);
                    ActivityVM.Activity.Price = null;
                }
            }
            
            // With no selected type the stadium input keeps its current visibility.
            if (SelectedType != null)
            {
                var showStadiumVenueTextInput =
                    SelectedType.Id == (int)TeamActivityTypeEnum.Training ||
                    SelectedType.Id == (int)TeamActivityTypeEnum.Match ||
                    SelectedType.Id == (int)TeamActivityTypeEnum.SeasonEvent ||
                    SelectedType.Id == (int)TeamActivityTypeEnum.TrainingMeeting ||
                    SelectedType.Id == (int)TeamActivityTypeEnum.BirthdayTreat ||
                    SelectedType.Id == (int)TeamActivityTypeEnum.SeasonTrainingCampDuringEffort;

                UpdateFormControlVisibility(_timeAndPlaceFormConfig, "stadiumTextInput", showStadiumVenueTextInput);
            }

            // These three blocks run in order, so when HideSelection and IsOpenForSignup are both
            // set on a public activity, sign-up is cleared first and HideSelection stays set.
            if (ActivityVM.Activity.IsPublic == false || ActivityVM.Activity.HideSelection)
            {
                ActivityVM.Activity.IsOpenForSignup = false;
                UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpCheckbox", false);
            }
            
            if (ActivityVM.Activity.HideSelection)
            {
                ActivityVM.Activity.IsOpenForTaskSignup = false;
                UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpTaskCheckbox", false);
            }

            // A private activity or one open for sign-up cannot keep selection hidden.
            if (ActivityVM.Activity.IsPublic == false || ActivityVM.Activity.IsOpenForSignup)
            {
                ActivityVM.Activity.HideSelection = false;
                UpdateFormCheckboxChecked(_visibilityFormConfig, "hideSelectionCheckbox", false);
            }

            // Enabled states are computed after the resets above so they reflect the corrected
            // values.
            UpdateFormCheckboxEnabled(_visibilityFormConfig, "openForSignUpCheckbox", ActivityVM.Activity.IsPublic && ActivityVM.Activity.HideSelection == false);
            UpdateFormCheckboxEnabled(_visibilityFormConfig, "openForSignUpTaskCheckbox", ActivityVM.Activity.HideSelection == false);
            UpdateFormCheckboxEnabled(_visibilityFormConfig, "hideSelectionCheckbox", ActivityVM.Activity.IsPublic && ActivityVM.Activity.IsOpenForSignup == false);
            // This is the only place that can show the reminder settings checkbox.
            UpdateFormControlVisibility(_visibilityFormConfig, "useReminderSettingsFromActivityTypeCheckbox", SelectedType?.ShowReminderSetting ?? false);
        }

        /// <summary>
        /// Moves the end and meeting times with the start, keeping their distances. Example: start
        /// 10:00, end 11:30 and meeting 09:30; a new start of 12:00 gives end 13:30 and meeting
        /// 11:30.
        /// </summary>
        private void UpdateStartTime(DateTime dt)
        {
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "startInput", "startDatePicker", FormatDateDisplay(dt));
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "startInput", "startTimePicker", FormatTimeDisplay(dt));
            
            // Both offsets are taken from the old StartTime, which is why StartTime is assigned
            // only at the end.
            var eventPeriod = ActivityVM.Activity.EndTime - ActivityVM.Activity.StartTime;

            UpdateEndTime(dt.AddTicks(eventPeriod.Ticks));
            
            if (ActivityVM.Activity.MeetingTime != null)
            {
                // A meeting time later than the start gives a negative period, which keeps the
                // meeting the same distance after the new start.
                var meetingPeriod = ActivityVM.Activity.StartTime - ActivityVM.Activity.MeetingTime.Value;
                
                UpdateMeetingTime(dt.AddTicks(-meetingPeriod.Ticks));
            }

            ActivityVM.Activity.StartTime = dt;
        }

        /// <summary>
        /// Updates both halves of the end label and the activity; no check against the start is
        /// made here, that is left to ValidateForm.
        /// </summary>
        private void UpdateEndTime(DateTime dt)
        {
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "endInput", "endDatePicker", FormatDateDisplay(dt));
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "endInput", "endTimePicker", FormatTimeDisplay(dt));

            ActivityVM.Activity.EndTime = dt;
        }

        /// <summary>
        /// Only the time half is shown for the meeting, but the full DateTime chosen in the picker
        /// is stored.
        /// </summary>
        private void UpdateMeetingTime(DateTime dt)
        {
            UpdateFormDropdownButtonLabelText(_timeAndPlaceFormConfig, "meetingTimePicker", FormatTimeDisplay(dt));

            ActivityVM.Activity.MeetingTime = dt;
        }

        /// <summary>
        /// Shared by the deadline date and time pickers, so either one replaces the whole deadline
        /// DateTime.
        /// </summary>
        private void UpdateSubscriptionDeadline(DateTime dt)
        {
            UpdateFormDoubleDropdownButtonLabelText(_visibilityFormConfig, "subscriptionDeadlineDate", "subscriptionDeadlineDatePicker", FormatDateDisplay(dt));
            UpdateFormDoubleDropdownButtonLabelText(_visibilityFormConfig, "subscriptionDeadlineDate", "subscriptionDeadlineTimePicker", FormatTimeDisplay(dt));

            ActivityVM.Activity.SubscriptionDeadline = dt;
        }
        
        /// <summary>
        /// Reads KOTeam directly, so this is only called while building the payment tile, where
        /// KOTeam is non-null.
        /// </summary>
        private List<TextRow> GetAdministrationFeeTextRows()
        {
            return new List<TextRow>
            {
                new TextRow(TXT.AdministrationFee, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Light, StyleManager.AppColor.FootballBlack.ColorInfo),
                new TextRow(KOTeam.AdministrationFee.ToDanishCurrency(), (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo)
            };
        }

        /// <summary>
        /// Example: fee 25 and price 150 gives 175 as the total; with no price the total is the fee
        /// alone, and with a price but no fee the fee counts as 0.
        /// </summary>
        private List<TextRow> GetTotalPriceTextRows()
        {
            var totalPrice = ActivityVM.Activity.Price == null
                ? KOTeam.AdministrationFee.ToDanishCurrency()
                : (KOTeam.AdministrationFee.GetValueOrDefault() + ActivityVM.Activity.Price.Value).ToDanishCurrency();
            
            return new List<TextRow>
            {
                new TextRow(TXT.TotalPrice, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Light, StyleManager.AppColor.FootballBlack.ColorInfo),
                new TextRow(totalPrice, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.SemiBold, StyleManager.AppColor.FootballBlack.ColorInfo),

            };
        }

        /// <summary>
        /// A null or default DateTime (0 ticks) is shown as the not-specified text; otherwise the
        /// day-month-year form is used.
        /// </summary>
        private string FormatDateDisplay(DateTime? dt)
        {
            var d = default(DateTime);
            if (dt.HasValue)
            {
                d = dt.Value;
            }
            
            // Ticks are never negative, so this test only catches the default value.
            if (d.Ticks <= 0)
            {
                return TXT.Get("not_specified");
            }

            return d.ToString("dd-MM-yyyy");
        }

        private string FormatTimeDisplay(DateTime? dt)
        {
            var d = default(DateTime);
            if (dt.HasValue)
            {
                d = dt.Value;
            }
            
            if (d.Ticks <= 0)
            {
                return TXT.Get("not_specified");
            }

            return d.ToString("HH:mm");
        }

        private double GetAutoEventTimeLength()
        {
            return 1.5;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, showing one alert each time. Example:
        /// start 12:00 with end 12:00 passes the earlier checks but fails the last because the end
        /// must be strictly later.
        /// </summary>
        private bool ValidateForm()
        {
            if (SelectedType == null)
            {
                ShowAlertDialog("Du mangler at vælge en type", "Fejl", "Ok");
                return false;
            }

            if (SelectedSignupType == null)
            {
                ShowAlertDialog("Du mangler at vælge en tilmeldingstype", "Fejl", "Ok");
                return false;
            }

            if (ActivityVM.Activity.Name.IsNullEmptyOrWhiteSpace())
            {
                ShowAlertDialog("Du mangler at angive en overskrift", "Fejl", "Ok");
                return false;
            }

            if (ActivityVM.Activity.StartTime.Ticks == 0)
            {
                ShowAlertDialog("Du mangler at angive et starttidspunkt", "Fejl", "Ok");
                return false;
            }

            if (ActivityVM.Activity.EndTime.Ticks == 0)
            {
                ShowAlertDialog("Du mangler at angive en sluttidspunkt", "Fejl", "Ok");
                return false;
            }

            // Ticks are compared directly, so the Kind of either DateTime is not considered.
            if (ActivityVM.Activity.StartTime.Ticks >= ActivityVM.Activity.EndTime.Ticks)
            {
                ShowAlertDialog("Sluttidspunktet skal være senere end starttidspunktet", "Fejl", "Ok");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false for recurrent activities, an empty or null type list, no selected type, or
        /// a selected type whose Id is not in the list; otherwise the matching type's IsActive
        /// decides.
        /// </summary>
        public bool CanChangeActivityType()
        {
            if (IsRecurrent == false && TypeList.NotNullAndAny() && SelectedType != null)
            {
                foreach (TypeModel activityType in TypeList)
                {
                    if (activityType.Id == SelectedType.Id)
                    {
                        return activityType.IsActive;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Shows the blocked message as a side effect, so call it only when the user is actually
        /// trying to edit. Unsaved activities (Id 0 or less) are never blocked. Match and
        /// TALTENEXCompetition are always locked. TrainingMatch is locked only when it is linked to
        /// a MatchId.
        /// </summary>
        private bool CanEditDateTime(string blockedMessage)
        {
            var canEdit = true;

            if (ActivityVM.Activity.Id > 0)
            {
                switch (ActivityVM.Activity.Type)
                {
                    case TeamActivityType.Match:
                    case TeamActivityType.TALTENEXCompetition:
                        {
                            canEdit = false;
                        }
                        break;
                    case TeamActivityType.TrainingMatch:
                        {
                            canEdit = ActivityVM.Activity.MatchId.IsNullOrDefault();
                        }
                        break;
                }
            }

            if (canEdit == false)
            {
                ShowAlertDialog(blockedMessage, TXT.Info, TXT.Ok);
            }

            return canEdit;
        }

        /// <summary>
        /// Offers TypePickerItems and marks the current type; FindIndex yields -1 when the current
        /// type is not among the offered items.
        /// </summary>
        public void PickActivityType()
        {
            var items = new List<PickerSheetListItemModel>();

            var typePickerItems = TypePickerItems;
            typePickerItems.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = c =>
                    {
                        var itemModel = (PickerSheetListItemModel)c;

                        // Matching is by reference, which works because the fresh list holds the
                        // same TypeModel objects that were put into the payloads.
                        SelectedType = TypePickerItems.FirstOrDefault(a => a == itemModel.Payload);

                        ActivityVM.Activity.TypeId = SelectedType.Id;

                        // Once the activity has a sign-up person the sign-up type is kept;
                        // otherwise picking a type also applies that type's default sign-up type.
                        if (ActivityVM.Activity.HasSignUpPerson == false)
                        {
                            SelectedSignupType = SignupTypeList.FirstOrDefault(b => b.Id == SelectedType.DefaultSignupTypeId);
                            ActivityVM.Activity.SignUpTypeId = SelectedSignupType.Id;
                        }
                        
                        UpdateControls();
                    }
                });
            });

            // The handler list is built before the sheet is requested, and each item's callback
            // runs later when the user picks it.
            RequestPickerSheet(TXT.Get("pick_type"), items.ToArray(),
                Array.FindIndex(typePickerItems.ToArray(), x => x.Id == SelectedType?.Id));
        }

        /// <summary>
        /// Same structure as PickActivityType, but it lists every sign-up type with no active
        /// filter.
        /// </summary>
        public void PickActivitySignupType()
        {
            var items = new List<PickerSheetListItemModel>();

            var signupTypeList = SignupTypeList;
            signupTypeList.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = c =>
                    {
                        var itemModel = (PickerSheetListItemModel)c;

                        // Reference match against the current SignupTypeList, whose items are the
                        // ones put into the payloads.
                        SelectedSignupType = SignupTypeList.FirstOrDefault(a => a == itemModel.Payload);
                        ActivityVM.Activity.SignUpTypeId = SelectedSignupType.Id;
                        
                        UpdateControls();
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "signuptype"), items.ToArray(),
                Array.FindIndex(signupTypeList.ToArray(), x => x.Id == SelectedSignupType?.Id));
        }

        /// <summary>
        /// Start and end pickers first ask CanEditDateTime, which shows its own message when
        /// editing is blocked.
        /// </summary>
        public void PickStartDate()
        {
            if (CanEditDateTime("Dette kan ikke redigeres") == false)
            {
                return;
            }

            // An unset time (0 ticks) opens the picker at the current time instead.
            var dt = ActivityVM.Activity.StartTime;
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestDatePickerSheet(dt);
            // The handler is set right after the sheet is requested, and each later picker request
            // replaces it.
            OnDateTimePickerSheetValueChanged = UpdateStartTime;
        }

        public void PickStartTime()
        {
            if (CanEditDateTime("Dette kan ikke redigeres") == false)
            {
                return;
            }

            var dt = ActivityVM.Activity.StartTime;
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestTimePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateStartTime;
        }

        public void PickEndDate()
        {
            if (CanEditDateTime("Dette kan ikke redigeres") == false)
            {
                return;
            }

            var dt = ActivityVM.Activity.EndTime;
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestDatePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateEndTime;
        }

        public void PickEndTime()
        {
            if (CanEditDateTime("Dette kan ikke redigeres") == false)
            {
                return;
            }

            var dt = ActivityVM.Activity.EndTime;
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestTimePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateEndTime;
        }

        /// <summary>
        /// Meeting time and subscription deadline are not guarded by CanEditDateTime, and an unset
        /// value falls back to now.
        /// </summary>
        public void PickMeetingTime()
        {
            var dt = ActivityVM.Activity.MeetingTime.GetValueOrDefault();

            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestTimePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateMeetingTime;
        }

        /// <summary>
        /// Date and time share UpdateSubscriptionDeadline, so picking a date replaces the stored
        /// time with whatever time the picker returns.
        /// </summary>
        public void PickSubscriptionDeadlineDate()
        {
            var dt = ActivityVM.Activity.SubscriptionDeadline.GetValueOrDefault();
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestDatePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateSubscriptionDeadline;
        }

        public void PickSubscriptionDeadlineTime()
        {
            var dt = ActivityVM.Activity.SubscriptionDeadline.GetValueOrDefault();
            if (dt.Ticks == 0)
            {
                dt = DateTime.Now;
            }

            RequestTimePickerSheet(dt);
            OnDateTimePickerSheetValueChanged = UpdateSubscriptionDeadline;
        }

        /// <summary>
        /// The right button shows a busy indicator while the save command is started through its
        /// subscription; the indicator is switched off once the throttle's Finalize completes.
        /// </summary>
        public async void SaveButtonClick()
        {
            _buttonsTileModel.ActivityIndicator.On("right_button");

            var throttle = Throttle.Initialize(500);

            // Subscribing is what runs the command; its DBReturnStatus result is not read here,
            // since UpdateTeamActivityImpl shows its own toast or alert.
            UpdateTeamActivity.Execute().Subscribe();

            await throttle.Finalize();

            _buttonsTileModel.ActivityIndicator.Off("right_button");
        }

        /// <summary>
        /// Delete is delegated to whatever observes OpenDelete; this handler only signals it and
        /// drives the left button's indicator.
        /// </summary>
        public async void DeleteButtonClick()
        {
            _buttonsTileModel.ActivityIndicator.On("left_button");

            var throttle = Throttle.Initialize(500);

            // RaiseAndSetIfChanged only notifies on change, so resetting to null right away lets
            // the next click raise true again.
            OpenDelete = true;

            OpenDelete = null;

            await throttle.Finalize();

            _buttonsTileModel.ActivityIndicator.Off("left_button");
        }
    }
}
