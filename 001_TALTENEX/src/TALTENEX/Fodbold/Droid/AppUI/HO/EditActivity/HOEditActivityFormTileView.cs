/*
 * Builds and drives the form tile for creating or editing an activity. The constructor fetches the
 * view model from a shared provider, wires the delete flow and then calls SetupRX. SetupRXBindings
 * keeps text fields and checkboxes in two-way sync with view model properties.
 * SetupRXValueObservables reacts to view model changes by updating dropdown labels and by
 * enabling, disabling, showing or hiding controls. InitTile creates every control in screen order,
 * and the bindings and observables use those controls, so they must exist before SetupRX runs.
 */
using System;
using System.Drawing;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using static AlreTor.BLL.CurrentPlatform.NumberExtensions;
using IConvertible = System.IConvertible;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.EditActivity;

/// <summary>
/// Implementing IViewFor gives ReactiveUI's Bind and WhenAnyValue helpers a typed ViewModel to
/// resolve the property expressions used below.
/// </summary>
public class HOEditActivityFormTileView : ListItemTileView, IViewFor<HOEditActivityInfoViewModel>
{
    /// <summary>
    /// Side margin in pixels, converted from 15 by Px(). Most children get it on both sides, and
    /// the final spacer in InitTile also uses it as its height.
    /// </summary>
    private int padding = 15.Px();
    public HOEditActivityFormTileView(Context context, ListItemTileConfiguration configuration) : base(context,       configuration)
    {
        // The cast throws if the provider returns another view model type for this id. The view
        // model is assigned before the delete handler and SetupRX, because both dereference it.
        ViewModel = (HOEditActivityInfoViewModel)ViewModelProvider.Instance.Get(configuration.UnderlyingViewModelProviderId);

        // The view model raises openDelete with the activity and whether it repeats. The handler
        // shows a confirmation fragment and subscribes to the fragment's own DidDelete event to
        // decide where to navigate.
        ViewModel.openDelete += (activity, isRecurrent) =>
        {
            // For a recurrent activity the title is looked up from three text keys ("delete",
            // "repeated", "activity"); otherwise it comes from two keys ("delete", "activity").
            var title = isRecurrent 
                ? TXT.Get("delete", "repeated", "activity")
                : TXT.Get("delete", "activity");
            var fragment = new HODeleteActivityFragment(activity, isRecurrent, title);
            fragment.Present();
            fragment.ViewModel.DidDelete += async (s, success) =>
            {
                // A failed or cancelled delete leaves the user on the current screen.
                if (!success)
                    return;
                // Navigation waits 500 ms after a successful delete before popping.
                await Task.Delay(500);
                // When the current page is the edit fragment, two levels are popped. Otherwise the
                // navigation stack is popped back to its root.
                if (App.CurrentPageFragment is HOEditActivityFragment)
                {
                    NavigationUtils.PopLevels(2);
                }
                else
                {
                    NavigationUtils.PopToRoot(Context);    
                }
            };
        };

        // Runs after ViewModel is set, so every binding and subscription attaches to this view
        // model instance.
        SetupRX();

    }

    /// <summary>
    /// Each call keeps a view model property and a control value in sync in both directions. The
    /// numeric fields bind to the *Display string properties, while their text-changed actions in
    /// InitTile write the parsed integers to MaxParticipants and MaxParticipantsConfirmed.
    /// </summary>
    protected override void SetupRXBindings()
    {
        this.Bind(ViewModel, vm => vm.Name, v => v.nameInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.Description, v => v.descriptionInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.MeetingPlace, v => v.meetingPlaceInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.MaxParticipantsDisplay, v => v.maxParticipantsInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.StadiumText, v => v.stadionTextInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.MaxParticipantsConfirmedDisplay, v => v.maxParticipantsConfirmedInput.TextField.Text);
        this.Bind(ViewModel, vm => vm.IsPublic, v => v.isPublicCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.IsOpenForSignUp, v => v.openForSignUpCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.IsOpenForSignUpTask, v => v.openForSignUpTaskCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.HideSelection, v => v.hideSelectionCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.ConfirmSelection, v => v.confirmSelectionCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.UseReminderSettingsFromActivityType, v => v.useReminderSettingsFromActivityTypeCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.IsOpenForSignOff, v => v.openForSignOffCheckbox.Checkbox.Checked);
        this.Bind(ViewModel, vm => vm.IsReasonForSignOffRequired, v => v.reasonForSignOffRequiredCheckbox.Checkbox.Checked);
        
    }


    protected override void SetupRXValueObservables()
    {
        // The base subscriptions are added first. Every subscription below goes into the same
        // valueObservables collection.
        base.SetupRXValueObservables();
        
        // ValueObservables
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TypeList)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                if (ViewModel.CanChangeActivityType)
                {
                    typeDropdown.Enable();
                }	
            })
        );
        // When a type is selected, the dropdown shows its name. The reminder-settings checkbox is
        // visible only when that type has UseReminderSettingsFromActivityType set.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedType)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                typeDropdown.Update(x.Name);
                useReminderSettingsFromActivityTypeCheckbox.VisibleOrGone(x.UseReminderSettingsFromActivityType);
            })
        );
        
        valueObservables.Add(ViewModel.WhenAnyValue(vw => vw.StartTime)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // The labels come from the view model's formatted StartDateDisplay and
                // StartTimeDisplay, not from the emitted value, so one StartTime change refreshes
                // both the date and the time button.
                startDate.Update(ViewModel.StartDateDisplay);
                startTime.Update(ViewModel.StartTimeDisplay);
            })
        );

        valueObservables.Add(ViewModel.WhenAnyValue(vw => vw.EndTime)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // The same pattern as the start time: both end buttons are refreshed from the view
                // model's display strings.
                endDate.Update(ViewModel.EndDateDisplay);
                endTime.Update(ViewModel.EndTimeDisplay);
            })
        );

        valueObservables.Add(ViewModel.WhenAnyValue(vw => vw.MeetingTime)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // Only a time button exists for the meeting, so only MeetingTimeDisplay is shown.
                meetingTime.Update(ViewModel.MeetingTimeDisplay);
            })
        );
        
        // The signup type dropdown is enabled, and the warning label hidden, only when the list
        // has loaded and the activity has no signups. If signups exist, the dropdown stays
        // disabled and the warning stays visible.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SignupTypeList)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                if (!ViewModel.HasSignups)
                {
                    signupTypeDropdown.Enable();
                    signupTypeMessage.VisibleOrGone(false);
                }
            })
        );
        // The chosen signup type's name becomes the dropdown label, and its Id decides whether the
        // confirm-selection checkbox can be used.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedSignupType)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                signupTypeDropdown.Update(x.Name);
                if (x.Id == 3)
                {
                    // For Id 3 the checkbox is restored from the view model's ConfirmSelection and
                    // enabled. For any other Id it is unchecked and disabled.
                    confirmSelectionCheckbox.Checked = ViewModel.ConfirmSelection;
                    confirmSelectionCheckbox.Enable();
                }
                else
                {
                    confirmSelectionCheckbox.Checked = false;
                    confirmSelectionCheckbox.Disable();    
                }
                
                
            }));

        // Every emission of IsPublic enables the open-for-signup checkbox, whatever the value.
        // With no ObserveOn, this runs on the thread that raised the change.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.IsPublic).Subscribe(x =>
        {
            openForSignUpCheckbox.Enable();
        }));

        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.HideSelection).Subscribe(x =>
        {
          // While HideSelection is true, both signup checkboxes are disabled. When it becomes
          // false, both are enabled again.
          if (x)
          {
              openForSignUpCheckbox.Disable();
              openForSignUpTaskCheckbox.Disable();
          }
          else
          {
              openForSignUpCheckbox.Enable();
              openForSignUpTaskCheckbox.Enable();
          }
        }));

        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ConfirmSelection)
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // The max-confirmed field is shown only while ConfirmSelection is true. For
                // example, unchecking confirm selection collapses the field with Gone, so it takes
                // no space.
                maxParticipantsConfirmedInput.VisibleOrGone(x);
            }));

        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SubscriptionDeadline)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // The deadline date and time buttons are both refreshed from the view model's
                // display strings whenever the deadline changes.
                subscriptionDeadlineDate.Update(ViewModel.SubscriptionDeadlineDateDisplay);
                subscriptionDeadlineTime.Update(ViewModel.SubscriptionDeadlineTimeDisplay);
            })
        );
        
        valueObservables.Add(ViewModel.WhenAnyValue(vw => vw.IsEditingActivity)
            .WhereNotNull()
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                // The delete button is shown only while an existing activity is being edited, and
                // it is hidden from the start in InitTile.
                deleteButton.VisibleOrGone(x);
            }));
    }

    /// <summary>
    /// All the controls below are created in InitTile. Until then they are null, and the bindings
    /// and observables dereference them.
    /// </summary>
    private FDKLabel titleLabel;
    private DropdownButton typeDropdown;
    private FDKTextField nameInput;
    private FDKTextField descriptionInput;
    private SSConstraintLayout startView;
    private DropdownButton startDate;
    private DropdownButton startTime;
    private SSConstraintLayout endView;
    private DropdownButton endDate;
    private DropdownButton endTime;
    private SSConstraintLayout meetingView;
    private DropdownButton meetingTime;
    private FDKTextField meetingPlaceInput;
    private FDKTextField stadionTextInput;
    private SSConstraintLayout signupTypeView;
    private DropdownButton signupTypeDropdown;
    private FDKLabel signupTypeMessage;
    private FormCheckboxView isPublicCheckbox;
    private FormCheckboxView openForSignUpCheckbox;
    private FormCheckboxView openForSignUpTaskCheckbox;
    private FormCheckboxView openForSignOffCheckbox;
    private FormCheckboxView reasonForSignOffRequiredCheckbox;
    private FormCheckboxView hideSelectionCheckbox;
    private FormCheckboxView confirmSelectionCheckbox;
    private FormCheckboxView useReminderSettingsFromActivityTypeCheckbox;
    private FDKTextField maxParticipantsInput;
    private FDKTextField maxParticipantsConfirmedInput;
    private SSConstraintLayout subscriptionDeadlineView;
    private DropdownButton subscriptionDeadlineDate;
    private DropdownButton subscriptionDeadlineTime;
    private FDKButton deleteButton;
    private FDKButton saveButton;
    public HOEditActivityInfoViewModel ViewModel { get; set; }

    /// <summary>
    /// Non-generic IViewFor access used by ReactiveUI. The setter casts, so assigning any other
    /// type throws.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (HOEditActivityInfoViewModel)value;
    }

    /// <summary>
    /// Each control is added to StackView as it is created, so the order of statements here is the
    /// order on screen. The order is: title, type, name, description, start, end, meeting, meeting
    /// place, venue, signup type, checkboxes, max confirmed, reminder checkbox, max participants,
    /// deadline, save and delete.
    /// </summary>
    protected override void InitTile()
    {
        base.InitTile();
        StackView.SetSpacing(StyleManager.Dimension.FormControlStackViewSpacing);
        StackView.AddSpacerView(5);
        titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size);
        titleLabel.Text = TXT.Get("activity");
        titleLabel.Gravity = GravityFlags.Left;
        StackView.AddView(titleLabel);
        titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));

        // GetDropDown adds the button to the stack right here, just below the title. It stays
        // disabled until TypeList arrives.
        typeDropdown = GetDropDown("Type", TXT.Get("pick_type"), () =>
        {
            ViewModel.PickActivityType();
        });
        
        typeDropdown.Disable();
        
        // The text-changed action writes straight to ViewModel.Name, alongside the two-way Bind
        // set up in SetupRXBindings.
        nameInput = TextFieldFactory.AddSingleLine(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("nameInput")
                .SetName("Overskrift")
                .SetInitialText("")
                .SetPlaceholder("Overskrift")
                .SetPageTitle("Angiv overskrift")
                .SetNumeric(false)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.Name = text;
                })
        );
        
        descriptionInput = TextFieldFactory.AddMultiline(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("descriptionInput")
                .SetName("Beskrivelse")
                .SetInitialText("")
                .SetPlaceholder("Beskrivelse")
                .SetPageTitle("Angiv beskrivelse")
                .SetNumeric(false)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.Description = text;
                })
        );
        // The multiline description gets a fixed height of 126 converted to pixels, instead of
        // wrapping its content.
        descriptionInput.SetLinearLayoutParameters(LP.MatchParent, 126.Px(), new Margins(padding, 0, padding, 0));
        
        // Start group: a constraint layout holding a header bar with date and time dropdowns side
        // by side under it.
        startView = new SSConstraintLayout(Context);
        StackView.AddView(startView);
        startView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        
        var startDatetitle = new FormGroupHeaderView(Context, "Starttidspunkt");

        startView.Add(startDatetitle);
        
        startDate = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Dato")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickStartDate();
            }));

        startView.Add(startDate);
        // Build is called after the button has been added to its parent.
        startDate.Build();
        
        startTime = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Tid")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickStartTime();
            }));
        
        startView.Add(startTime);
        startTime.Build();
        
        // An invisible spacer, 1 px high and as wide as the stack spacing, is centred under the
        // header. The date is constrained to its left edge and the time to its right, so each
        // button gets half the width minus half the gap. For example, with a width of 300 and a
        // spacing of 10, each button is 145 wide.
        var startViewSpacer = new FrameLayout(Context);
        startView.Add(startViewSpacer);
        
        ANLayoutConstraints.Activate
        (
            startDatetitle.ConstrainTop(),
            startDatetitle.ConstrainFillWidth(),
            startDatetitle.ConstrainHeight(FormGroupHeaderView.BarHeight),

            startViewSpacer.ConstrainTopToBottom(startDatetitle),
            startViewSpacer.ConstrainCenterX(),
            startViewSpacer.ConstrainWidth(StyleManager.Dimension.FormControlStackViewSpacing),
            startViewSpacer.ConstrainHeight(1.Px()),
        
            startDate.ConstrainTopToBottom(startDatetitle, StyleManager.Dimension.FormControlStackViewSpacing),
            startDate.ConstrainLeft(),
            startDate.Constrain(ConstraintAnchor.Right, startViewSpacer, ConstraintAnchor.Left),
            startDate.ConstrainHeight(DropdownButton.PreferredHeight),
        
            startTime.ConstrainTopToBottom(startDatetitle, StyleManager.Dimension.FormControlStackViewSpacing),
            startTime.Constrain(ConstraintAnchor.Left, startViewSpacer, ConstraintAnchor.Right),
            startTime.ConstrainRight(),
            startTime.ConstrainHeight(DropdownButton.PreferredHeight)
        );
        
        
        // The end group uses the same header, centred-spacer and two-button layout as the start
        // group.
        endView = new SSConstraintLayout(Context);
        StackView.AddView(endView);
        endView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        
        var endDateTitle = new FormGroupHeaderView(Context, "Sluttidspunkt");

        endView.Add(endDateTitle);
        
        endDate = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Dato")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickEndDate();
            }));

        endView.Add(endDate);
        endDate.Build();
        
        endTime = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Tid")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickEndTime();
            }));
        
        endView.Add(endTime);
        endTime.Build();
        
        var viewSpacer = new FrameLayout(Context);
        endView.Add(viewSpacer);
        
        ANLayoutConstraints.Activate
        (
            endDateTitle.ConstrainTop(),
            endDateTitle.ConstrainFillWidth(),
            endDateTitle.ConstrainHeight(FormGroupHeaderView.BarHeight),

            viewSpacer.ConstrainTopToBottom(endDateTitle),
            viewSpacer.ConstrainCenterX(),
            viewSpacer.ConstrainWidth(StyleManager.Dimension.FormControlStackViewSpacing),
            viewSpacer.ConstrainHeight(1.Px()),
        
            endDate.ConstrainTopToBottom(endDateTitle, StyleManager.Dimension.FormControlStackViewSpacing),
            endDate.ConstrainLeft(),
            endDate.Constrain(ConstraintAnchor.Right, viewSpacer, ConstraintAnchor.Left),
            endDate.ConstrainHeight(DropdownButton.PreferredHeight),
        
            endTime.ConstrainTopToBottom(endDateTitle, StyleManager.Dimension.FormControlStackViewSpacing),
            endTime.Constrain(ConstraintAnchor.Left, viewSpacer, ConstraintAnchor.Right),
            endTime.ConstrainRight(),
            endTime.ConstrainHeight(DropdownButton.PreferredHeight)
        );
        
        
        // The meeting group has only a time dropdown, which fills the width under its header, so
        // no spacer is needed.
        meetingView = new SSConstraintLayout(Context);
        StackView.AddView(meetingView);
        meetingView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        
        var meetingViewTitle = new FormGroupHeaderView(Context, "Mødetidspunkt");
        meetingView.Add(meetingViewTitle);

        meetingTime = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Tid")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickMeetingTime();
            }));
        // The extension is called by its full name to pick the AlreTor Add overload for the
        // constraint layout.
        AlreTor.BLL.CurrentPlatform.ViewGroupExtensions.Add(meetingView, meetingTime);
        meetingTime.Build();
        
        ANLayoutConstraints.Activate
        (
            meetingViewTitle.ConstrainTop(),
            meetingViewTitle.ConstrainFillWidth(),
            meetingViewTitle.ConstrainHeight(FormGroupHeaderView.BarHeight),

            meetingTime.ConstrainTopToBottom(meetingViewTitle, StyleManager.Dimension.FormControlStackViewSpacing),
            meetingTime.ConstrainFillWidth(),
            meetingTime.ConstrainHeight(DropdownButton.PreferredHeight)
        );
        
        meetingPlaceInput = TextFieldFactory.AddSingleLine(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("meetingPlaceInput")
                .SetName("Mødested")
                .SetInitialText("")
                .SetPlaceholder("Mødested")
                .SetPageTitle("Angiv mødested")
                .SetNumeric(false)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.MeetingPlace = text;
                })
        );
        
        stadionTextInput = TextFieldFactory.AddSingleLine(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("stadionTextInput")
                .SetName("Spillested")
                .SetInitialText("")
                .SetPlaceholder("Spillested")
                .SetPageTitle("Angiv spillested")
                .SetNumeric(false)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.StadiumText = text;
                })
        );
        
        // Signup type group: a dropdown with a warning label under it. The dropdown stays disabled
        // and the label visible until the SignupTypeList observable finds no signups.
        signupTypeView = new SSConstraintLayout(Context);
        StackView.AddView(signupTypeView);
        signupTypeView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        
        signupTypeDropdown = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Tilmeldingstype")
            .SetText("Vælg tilmeldingstype")
            .SetAction(() =>
            {
                ViewModel.PickActivitySignupType();
            }));
        AlreTor.BLL.CurrentPlatform.ViewGroupExtensions.Add(signupTypeView, signupTypeDropdown);
        signupTypeDropdown.Build();
        signupTypeDropdown.Disable();
        
        signupTypeMessage = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
        signupTypeMessage.SetTextColor(StyleManager.AppColor.CtaRed.Color);
        signupTypeMessage.Gravity = GravityFlags.Center;
        signupTypeMessage.Text = "Du kan ikke rette i tilmeldingstypen da der er tilmeldinger på denne aktivitet.";
        signupTypeView.Add(signupTypeMessage);
        
        
        // The dropdown is 50 converted to pixels high. The label sits 5 pixels below it and wraps
        // its text height.
        ANLayoutConstraints.Activate
        (
            signupTypeDropdown.ConstrainTop(),
            signupTypeDropdown.ConstrainFillWidth(),
            signupTypeDropdown.ConstrainHeight(50.Px()),
            
            signupTypeMessage.ConstrainTopToBottom(signupTypeDropdown, 5.Px()),
            signupTypeMessage.ConstrainFillWidth(),
            signupTypeMessage.ConstrainWrapHeight()
        );
        
        // GetCheckbox adds each checkbox to the stack immediately, so these lines set their
        // vertical order.
        isPublicCheckbox = GetCheckbox("Vis på aktivitetsliste");
        openForSignUpCheckbox = GetCheckbox("Åben for tilmelding");
        openForSignOffCheckbox = GetCheckbox("Åben for framelding");
        reasonForSignOffRequiredCheckbox = GetCheckbox("Årsag til framelding påkrævet");
        openForSignUpTaskCheckbox = GetCheckbox("Åben for opgavetilmelding");
        hideSelectionCheckbox = GetCheckbox("Skjul tilmelding/opgavefordeling");
        confirmSelectionCheckbox = GetCheckbox("Bekræft udtagelse");
        // Disabled until a signup type with Id 3 is selected.
        confirmSelectionCheckbox.Disable();
        
        
        // A numeric field. Each text change is parsed with ToInt and written to
        // MaxParticipantsConfirmed, and its visibility follows ConfirmSelection.
        maxParticipantsConfirmedInput = TextFieldFactory.AddSingleLine(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("maxParticipantsConfirmedInput")
                .SetName("Max antal bekræftede")
                .SetInitialText("")
                .SetPlaceholder("Max antal bekræftede")
                .SetPageTitle("Angiv max antal bekræftede")
                .SetNumeric(true)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.MaxParticipantsConfirmed = text.ToInt();
                })
        );
        
        // Hidden until the selected activity type has UseReminderSettingsFromActivityType set.
        useReminderSettingsFromActivityTypeCheckbox = GetCheckbox("Anvend påmindelsesindstillinger fra aktivitetstypen");
        useReminderSettingsFromActivityTypeCheckbox.VisibleOrGone(false);
        
        // Each text change is parsed with ToInt into MaxParticipants, while the field's displayed
        // text is bound to MaxParticipantsDisplay.
        maxParticipantsInput = TextFieldFactory.AddSingleLine(
            container: StackView,
            configuration: new TextInputConfiguration()
                .SetIdentifier("maxParticipantsInput")
                .SetName("Max antal deltagere")
                .SetInitialText("")
                .SetPlaceholder("Max antal deltagere")
                .SetPageTitle("Angiv max antal deltagere")
                .SetNumeric(true)
                .SetPresentationMode(PagePresentationMode.Present)
                .SetSideMargin(padding)
                .SetTextChangedAction((text) =>
                {
                    ViewModel.MaxParticipants = text.ToInt();
                })
        );
        
        // The deadline group uses the same centred-spacer layout as the start and end groups, with
        // its own date and time dropdowns.
        subscriptionDeadlineView = new SSConstraintLayout(Context);
        StackView.AddView(subscriptionDeadlineView);
        subscriptionDeadlineView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        
        var subscriptionDeadlineTitle = new FormGroupHeaderView(Context, "Frist for til- og afmelding");

        subscriptionDeadlineView.Add(subscriptionDeadlineTitle);
        
        subscriptionDeadlineDate = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Dato")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickSubscriptionDeadlineDate();
            }));

        subscriptionDeadlineView.Add(subscriptionDeadlineDate);
        subscriptionDeadlineDate.Build();
        
        subscriptionDeadlineTime = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetName("Tid")
            .SetText("Ikke valgt")
            .SetAction(() =>
            {
                ViewModel.PickSubscriptionDeadlineTime();
            }));
        
        subscriptionDeadlineView.Add(subscriptionDeadlineTime);
        subscriptionDeadlineTime.Build();
        
        var subscriptionDeadlineViewSpacer = new FrameLayout(Context);
        subscriptionDeadlineView.Add(subscriptionDeadlineViewSpacer);
        
        ANLayoutConstraints.Activate
        (
            subscriptionDeadlineTitle.ConstrainTop(),
            subscriptionDeadlineTitle.ConstrainFillWidth(),
            subscriptionDeadlineTitle.ConstrainHeight(FormGroupHeaderView.BarHeight),

            subscriptionDeadlineViewSpacer.ConstrainTopToBottom(subscriptionDeadlineTitle),
            subscriptionDeadlineViewSpacer.ConstrainCenterX(),
            subscriptionDeadlineViewSpacer.ConstrainWidth(StyleManager.Dimension.FormControlStackViewSpacing),
            subscriptionDeadlineViewSpacer.ConstrainHeight(1.Px()),
        
            subscriptionDeadlineDate.ConstrainTopToBottom(subscriptionDeadlineTitle, StyleManager.Dimension.FormControlStackViewSpacing),
            subscriptionDeadlineDate.ConstrainLeft(),
            subscriptionDeadlineDate.Constrain(ConstraintAnchor.Right, subscriptionDeadlineViewSpacer, ConstraintAnchor.Left),
            subscriptionDeadlineDate.ConstrainHeight(DropdownButton.PreferredHeight),
        
            subscriptionDeadlineTime.ConstrainTopToBottom(subscriptionDeadlineTitle, StyleManager.Dimension.FormControlStackViewSpacing),
            subscriptionDeadlineTime.Constrain(ConstraintAnchor.Left, subscriptionDeadlineViewSpacer, ConstraintAnchor.Right),
            subscriptionDeadlineTime.ConstrainRight(),
            subscriptionDeadlineTime.ConstrainHeight(DropdownButton.PreferredHeight)
        );
        
        
        // A 20-unit gap separates the form fields from the action buttons.
        StackView.AddSpacerView(20);
        
        // The save button only forwards the tap to the view model, which handles saving.
        saveButton = ButtonFactory.CreateLargeButton(Context, TXT.Get("save", "activity"), ButtonConfiguration.ColorStyle.Success, () =>
        {
            ViewModel.SaveButtonClick();
        });
        
        StackView.AddView(saveButton);
        
        // The height is taken from the button's ActualHeight, with side margins of 50 converted to
        // pixels, so it is narrower than the form fields.
        saveButton.SetLinearLayoutParameters(LP.MatchParent, saveButton.ActualHeight, new Margins(50.Px(), 0, 50.Px(),0));
        
        deleteButton = ButtonFactory.CreateLargeButton(Context, TXT.Get("delete", "activity"), ButtonConfiguration.ColorStyle.Primary, () =>
        {
            // The delete tap only calls the view model. The confirmation fragment appears later,
            // through the openDelete event handled in the constructor.
            ViewModel.DeleteButtonClick();
        });
        
        StackView.AddView(deleteButton);
        
        deleteButton.SetLinearLayoutParameters(LP.MatchParent, deleteButton.ActualHeight, new Margins(50.Px(), 0, 50.Px(),0));
        
        // Hidden until IsEditingActivity emits true.
        deleteButton.VisibleOrGone(false);        
        
        // The bottom spacer reuses the padding value as its height.
        StackView.AddSpacerView(padding);
    }
    
    /// <summary>
    /// Creates a dropdown, appends it to StackView at the current position, and sets it full width
    /// and 50 converted to pixels high with the shared side padding. Build is called only after the
    /// layout parameters are set. The passed action is wrapped and runs on each tap.
    /// </summary>
    private DropdownButton GetDropDown(string name, string startValue, Action action)
    {
        var bt = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration()
            .SetText(startValue)
            .SetName(name)
            .SetAction(() =>
            {
                action();
            }));
        
        StackView.AddView(bt);
        bt.SetLinearLayoutParameters(LP.MatchParent, 50.Px(), new Margins(padding, 0, padding, 0));
        bt.Build();
        return bt;
    }
    
    /// <summary>
    /// Creates a plain checkbox, not a toggle switch, with regular body font and no boxed layout or
    /// margin. It is appended to StackView at once, so call order decides position. It is set full
    /// width with a minimum height of 40 converted to pixels, then built after all its properties
    /// are set.
    /// </summary>
    private FormCheckboxView GetCheckbox(string text)
    {
        var checkbox = new FormCheckboxView(Context)
        {
            DescriptionFontWeight = MontserratFontWeight.Regular,
            DescriptionTextSize = StyleManager.AppFont.Body.Size,
            ToggleSwitch = false,
            Margin = 0,
            BoxedLayout = false,
            Description = text
        };
        StackView.AddView(checkbox);
        checkbox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(padding, 0, padding, 0));
        checkbox.MinHeight = 40.Px();
        checkbox.Build();
        return checkbox;
    }
}
