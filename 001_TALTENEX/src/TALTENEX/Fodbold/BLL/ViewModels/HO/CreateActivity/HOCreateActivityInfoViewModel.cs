/*
 * Fills in the details of an activity being created, which is kept in the host view model's
 * Activity, through three form tiles: activity data, time and place, and visibility with sign-up
 * options. InitForm first loads the activity-type and sign-up-type lists, because the form's
 * dropdown labels read the selected entries found there. Every text box, checkbox and picker
 * writes its value straight into Activity, then pushes the stored value back into its form
 * configuration so the shown field matches it. Date and time pickers share one result callback,
 * and a new start moves the end and meeting times with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity
{
    /// <summary>
    /// First step of the create flow: the details form (type, headline, sign-up type,
    /// description), time and place, and who may sign up. Every entry is written straight into the
    /// new activity held by the host view model; the host validates it before moving on.
    /// </summary>
    public class HOCreateActivityInfoViewModel : HOViewModelBase
    {
        /// <summary>
        /// These are set when the tiles are built and kept so that input callbacks can later update
        /// labels and values inside the tile they belong to.
        /// </summary>
        FormListItemTileConfiguration _activityFormConfig;
        FormListItemTileConfiguration _timeAndPlaceFormConfig;
        FormListItemTileConfiguration _visibilityFormConfig;

        public HOCreateActivityViewModel ActivityVM { get; private set; }

        /// <summary>
        /// Null until the lists load, or when the service returns none; the pickers below treat
        /// null as an empty list.
        /// </summary>
        public List<TypeModel> TypeList { get; private set; }

        public List<SignUpTypeModel> SignupTypeList { get; private set; }

        /// <summary>
        /// Found by id from the activity's stored type. It is null when that id is not in the list
        /// or the list is missing, and the form then shows the not-chosen text.
        /// </summary>
        public TypeModel SelectedType { get; private set; }

        public SignUpTypeModel SelectedSignupType { get; private set; }

        public HOCreateActivityInfoViewModel(string underlyingViewModelProviderId)
        {
            // The host is looked up by the provider id the caller passes in; the cast throws when
            // that id holds a different view model type.
            ActivityVM = (HOCreateActivityViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        /// <summary>
        /// Loads the type lists, then builds the form; the form reads the selected types.
        /// </summary>
        public async void InitForm()
        {
            // Because this method is async void, callers cannot await it; the tiles appear only
            // after both lists have loaded, and IsBusy covers the loading.
            IsBusy = true;
            await LoadTypeLists();
            IsBusy = false;

            ScrollViewListItems = new List<ListItemModel>
            {
                GetActivityFormTile(),
                GetTimeAndPlaceFormTile(),
                GetVisibilityFormTile()
            };
        }

        async Task LoadTypeLists()
        {
            // The two lists load one after the other; the type list is requested for the host's
            // team id and club.
            TypeList = await ServiceAPI.HOTeamActivity.GetTeamActivityTypeList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID);
            SignupTypeList = await ServiceAPI.HOTeamActivity.GetTeamActivitySignUpTypeList();

            SelectedType = TypeList?.FirstOrDefault(x => x.Id == ActivityVM.Activity.TypeId);
            SelectedSignupType = SignupTypeList?.FirstOrDefault(x => x.Id == ActivityVM.Activity.SignUpTypeId);
        }

        /// <summary>
        /// Inactive types and the birthday-treat type are never offered in the picker, though
        /// LoadTypeLists still shows a stored type of either kind as selected.
        /// </summary>
        List<TypeModel> TypePickerItems
            => TypeList?.Where(x => x.IsActive && x.Id != (int)TeamActivityTypeEnum.BirthdayTreat).ToList() ?? new List<TypeModel>();

        ListItemModel GetActivityFormTile()
        {
            // Whitespace-only text is stored as null and the field is then set to the stored
            // value, so "   " clears both the activity's name and the input. Non-blank text is
            // stored unchanged, spaces included.
            _activityFormConfig = CreateFormConfiguration("Aktivitetsstamdata", false,
                CreateDropdownButtonConfiguration("typePicker", TXT.Get("type"), SelectedType?.Name ?? TXT.NotChosen, PickActivityType),
                CreateTextInputConfiguration("nameInput", TXT.Get("specify", "headline"), ActivityVM.Activity.Name, TXT.Get("headline"),
                    ActivityVM.Activity.Name.HasVisibleCharacters(), false, text =>
                    {
                        ActivityVM.Activity.Name = text.IsNullEmptyOrWhiteSpace() ? null : text;
                        UpdateFormTextInputValue(_activityFormConfig, "nameInput", ActivityVM.Activity.Name);
                    }),
                CreateDropdownButtonConfiguration("signupTypePicker", TXT.Get("signuptype"), SelectedSignupType?.Name ?? TXT.NotChosen, PickActivitySignupType),
                CreateMultilineTextInputConfiguration("descriptionInput", TXT.Get("specify", "description"), ActivityVM.Activity.Description,
                    TXT.Get("description"), ActivityVM.Activity.Description.HasVisibleCharacters(), false, text =>
                    {
                        ActivityVM.Activity.Description = text.IsNullEmptyOrWhiteSpace() ? null : text;
                        UpdateFormTextInputValue(_activityFormConfig, "descriptionInput", ActivityVM.Activity.Description);
                    }, 126));
            _activityFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _activityFormConfig);
        }

        ListItemModel GetTimeAndPlaceFormTile()
        {
            // Start and end each pair a date picker with a time picker inside one double dropdown,
            // and both pickers of a pair hand the full date and time to the same update method.
            _timeAndPlaceFormConfig = CreateFormConfiguration("Tid og sted", false,
                CreateFormGroupHeaderConfiguration("startHeader", "Starttidspunkt"),
                CreateDoubleDropdownButtonConfiguration("startInput",
                    CreateDropdownButtonConfiguration("startDatePicker", TXT.Get("date"), FormatDateDisplay(ActivityVM.Activity.StartTime), PickStartDate),
                    CreateDropdownButtonConfiguration("startTimePicker", TXT.Get("time"), FormatTimeDisplay(ActivityVM.Activity.StartTime), PickStartTime)),
                CreateFormGroupHeaderConfiguration("endHeader", "Sluttidspunkt"),
                CreateDoubleDropdownButtonConfiguration("endInput",
                    CreateDropdownButtonConfiguration("endDatePicker", TXT.Get("date"), FormatDateDisplay(ActivityVM.Activity.EndTime), PickEndDate),
                    CreateDropdownButtonConfiguration("endTimePicker", TXT.Get("time"), FormatTimeDisplay(ActivityVM.Activity.EndTime), PickEndTime)),
                CreateFormGroupHeaderConfiguration("meetingHeader", "Mødetidspunkt"),
                CreateDropdownButtonConfiguration("meetingTimePicker", TXT.Get("time"), FormatTimeDisplay(ActivityVM.Activity.MeetingTime), PickMeetingTime),
                CreateTextInputConfiguration("meetingPlaceInput", TXT.Get("specify", "meeting_place"), ActivityVM.Activity.MeetingPlace,
                    TXT.Get("meeting_place"), ActivityVM.Activity.MeetingPlace.HasVisibleCharacters(), false, text =>
                    {
                        ActivityVM.Activity.MeetingPlace = text.IsNullEmptyOrWhiteSpace() ? null : text;
                        UpdateFormTextInputValue(_timeAndPlaceFormConfig, "meetingPlaceInput", ActivityVM.Activity.MeetingPlace);
                    }),
                CreateTextInputConfiguration("stadiumTextInput", TXT.Get("specify", "venue"), ActivityVM.Activity.StadiumText,
                    TXT.Get("venue"), ActivityVM.Activity.StadiumText.HasVisibleCharacters(), false, text =>
                    {
                        ActivityVM.Activity.StadiumText = text.IsNullEmptyOrWhiteSpace() ? null : text;
                        UpdateFormTextInputValue(_timeAndPlaceFormConfig, "stadiumTextInput", ActivityVM.Activity.StadiumText);
                    }));
            _timeAndPlaceFormConfig.BottomMargin = StyleManager.Dimension.TileInnerSpacing;

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _timeAndPlaceFormConfig);
        }

        ListItemModel GetVisibilityFormTile()
        {
            _visibilityFormConfig = CreateFormConfiguration("Synlighed og tilmelding", false,
                CreateCheckboxConfiguration("isPublicCheckbox", "Vis på aktivitetsliste", ActivityVM.Activity.IsPublic, x =>
                {
                    ActivityVM.Activity.IsPublic = x.Item1;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "isPublicCheckbox", x.Item1);
                }),
                CreateCheckboxConfiguration("openForSignUpCheckbox", "Åben for tilmelding", ActivityVM.Activity.IsOpenForSignup, x =>
                {
                    // Turning sign-up on or off sets sign-off to the same value and updates both
                    // checkboxes; sign-off can still be changed on its own afterwards.
                    ActivityVM.Activity.IsOpenForSignup = x.Item1;
                    ActivityVM.Activity.IsOpenForSignOff = x.Item1;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpCheckbox", x.Item1);
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignOffCheckbox", x.Item1);
                }),
                CreateCheckboxConfiguration("openForSignOffCheckbox", "Åben for framelding", ActivityVM.Activity.IsOpenForSignOff, x =>
                {
                    ActivityVM.Activity.IsOpenForSignOff = x.Item1;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignOffCheckbox", x.Item1);
                }),
                CreateCheckboxConfiguration("reasonForSignOffRequiredCheckbox", "Årsag til framelding påkrævet", ActivityVM.Activity.IsReasonForSignOffRequired, x =>
                {
                    ActivityVM.Activity.IsReasonForSignOffRequired = x.Item1;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "reasonForSignOffRequiredCheckbox", x.Item1);
                }),
                CreateCheckboxConfiguration("openForSignUpTaskCheckbox", "Åben for opgavetilmelding", ActivityVM.Activity.IsOpenForTaskSignup, x =>
                {
                    ActivityVM.Activity.IsOpenForTaskSignup = x.Item1;
                    UpdateFormCheckboxChecked(_visibilityFormConfig, "openForSignUpTaskCheckbox", x.Item1);
                }),
                CreateTextInputConfiguration("maxParticipantsInput", "Angiv max antal deltagere", ActivityVM.Activity.MaxParticipants?.ToString(),
                    "Max antal deltagere", ActivityVM.Activity.MaxParticipants.HasValue, true, text =>
                    {
                        // A blank entry clears the limit to null. Any other text goes through
                        // ToInt, and the field is then reset to the stored number's text.
                        ActivityVM.Activity.MaxParticipants = text.IsNullEmptyOrWhiteSpace() ? null : text.ToInt();
                        UpdateFormTextInputValue(_visibilityFormConfig, "maxParticipantsInput", ActivityVM.Activity.MaxParticipants?.ToString());
                    }));

            return ListItemModelFactory.Create(TileIdentifier.FormListItem, _visibilityFormConfig);
        }

        void PickActivityType()
        {
            var types = TypePickerItems;
            var items = types.Select(type => new PickerSheetListItemModel
            {
                Title = type.Name,
                Payload = type,
                ItemSelected = c =>
                {
                    // The chosen payload becomes the selected type. Its id is written to the
                    // activity and the dropdown label is updated before the default sign-up type
                    // is applied.
                    SelectedType = (TypeModel)((PickerSheetListItemModel)c).Payload;
                    ActivityVM.Activity.TypeId = SelectedType.Id;
                    UpdateFormDropdownButtonLabelText(_activityFormConfig, "typePicker", SelectedType.Name);

                    // A new type brings its default sign-up type.
                    var defaultSignupType = SignupTypeList?.FirstOrDefault(b => b.Id == SelectedType.DefaultSignupTypeId);
                    // When the default id is not in the sign-up list, the current sign-up type
                    // stays.
                    if (defaultSignupType != null)
                    {
                        SetSignupType(defaultSignupType);
                    }
                }
            }).ToArray();

            // The picker lists the filtered types, so the preselected index comes from that same
            // list. FindIndex gives -1 when no type is selected or the selected type was filtered
            // out.
            RequestPickerSheet(TXT.Get("pick_type"), items, types.FindIndex(x => x.Id == SelectedType?.Id));
        }

        void PickActivitySignupType()
        {
            // A missing sign-up list gives an empty picker, and the preselected index is -1 when
            // no sign-up type is selected.
            var signupTypes = SignupTypeList ?? new List<SignUpTypeModel>();
            var items = signupTypes.Select(type => new PickerSheetListItemModel
            {
                Title = type.Name,
                Payload = type,
                ItemSelected = c => SetSignupType((SignUpTypeModel)((PickerSheetListItemModel)c).Payload)
            }).ToArray();

            RequestPickerSheet(TXT.Get("pick", "signuptype"), items, signupTypes.FindIndex(x => x.Id == SelectedSignupType?.Id));
        }

        /// <summary>
        /// Keeps SelectedSignupType, the activity's SignUpTypeId and the dropdown label in step;
        /// both the sign-up picker and the type picker's default use it.
        /// </summary>
        void SetSignupType(SignUpTypeModel signupType)
        {
            SelectedSignupType = signupType;
            ActivityVM.Activity.SignUpTypeId = signupType.Id;
            UpdateFormDropdownButtonLabelText(_activityFormConfig, "signupTypePicker", signupType.Name);
        }

        /// <summary>
        /// A DateTime with zero ticks is the unset default value, and the pickers then open at the
        /// current time instead.
        /// </summary>
        static DateTime OrNow(DateTime dt) => dt.Ticks == 0 ? DateTime.Now : dt;

        void PickStartDate()
        {
            RequestDatePickerSheet(OrNow(ActivityVM.Activity.StartTime));
            // OnDateTimePickerSheetValueChanged is a single shared callback that is replaced each
            // time a picker opens, so a picked value goes to the field whose picker was opened
            // last.
            OnDateTimePickerSheetValueChanged = UpdateStartTime;
        }

        void PickStartTime()
        {
            RequestTimePickerSheet(OrNow(ActivityVM.Activity.StartTime));
            OnDateTimePickerSheetValueChanged = UpdateStartTime;
        }

        void PickEndDate()
        {
            // The end picker opens at the end time, else at the start time, else at the current
            // time.
            RequestDatePickerSheet(OrNow(ActivityVM.Activity.EndTime.Ticks == 0 ? ActivityVM.Activity.StartTime : ActivityVM.Activity.EndTime));
            OnDateTimePickerSheetValueChanged = UpdateEndTime;
        }

        void PickEndTime()
        {
            RequestTimePickerSheet(OrNow(ActivityVM.Activity.EndTime.Ticks == 0 ? ActivityVM.Activity.StartTime : ActivityVM.Activity.EndTime));
            OnDateTimePickerSheetValueChanged = UpdateEndTime;
        }

        void PickMeetingTime()
        {
            // The meeting time is nullable; the picker opens at it, else at the start time, else
            // at the current time.
            RequestTimePickerSheet(ActivityVM.Activity.MeetingTime ?? OrNow(ActivityVM.Activity.StartTime));
            OnDateTimePickerSheetValueChanged = UpdateMeetingTime;
        }

        /// <summary>
        /// A new start keeps the activity's length (one and a half hours when no end is set yet)
        /// and the meeting time's lead.
        /// </summary>
        void UpdateStartTime(DateTime dt)
        {
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "startInput", "startDatePicker", FormatDateDisplay(dt));
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "startInput", "startTimePicker", FormatTimeDisplay(dt));

            // Length and meeting lead are taken from the old start, which is why StartTime is
            // overwritten only at the end. Example: start 10:00, end 11:30 and meeting 09:30 with
            // a new start of 14:00 give end 15:30 and meeting 13:30. With no start yet, or an end
            // not after the start, the end becomes the new start plus 1.5 hours.
            var activity = ActivityVM.Activity;
            var length = activity.StartTime.Ticks > 0 && activity.EndTime > activity.StartTime
                ? activity.EndTime - activity.StartTime
                : TimeSpan.FromHours(1.5);
            UpdateEndTime(dt + length);

            // The meeting time moves only when both it and the old start are set; otherwise it is
            // left untouched.
            if (activity.MeetingTime.HasValue && activity.StartTime.Ticks > 0)
            {
                UpdateMeetingTime(dt - (activity.StartTime - activity.MeetingTime.Value));
            }

            activity.StartTime = dt;
        }

        /// <summary>
        /// Called for a picked end and for the end that follows a new start; both labels of the end
        /// pair are refreshed.
        /// </summary>
        void UpdateEndTime(DateTime dt)
        {
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "endInput", "endDatePicker", FormatDateDisplay(dt));
            UpdateFormDoubleDropdownButtonLabelText(_timeAndPlaceFormConfig, "endInput", "endTimePicker", FormatTimeDisplay(dt));
            ActivityVM.Activity.EndTime = dt;
        }

        void UpdateMeetingTime(DateTime dt)
        {
            UpdateFormDropdownButtonLabelText(_timeAndPlaceFormConfig, "meetingTimePicker", FormatTimeDisplay(dt));
            ActivityVM.Activity.MeetingTime = dt;
        }

        /// <summary>
        /// Null and zero-tick values show the not-specified text. Other dates use day-month-year,
        /// and times use 24-hour hours and minutes.
        /// </summary>
        static string FormatDateDisplay(DateTime? dt)
            => dt.HasValue && dt.Value.Ticks > 0 ? dt.Value.ToString("dd-MM-yyyy") : TXT.Get("not_specified");

        static string FormatTimeDisplay(DateTime? dt)
            => dt.HasValue && dt.Value.Ticks > 0 ? dt.Value.ToString("HH:mm") : TXT.Get("not_specified");
    }
}
