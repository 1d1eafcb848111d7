/*
 * An Android edit page for building a recurrence rule. It stacks a weekly/monthly segmented
 * control, weekly and monthly detail views, an ending view and an optional reset button, and binds
 * their controls two-way to a RecurrenceEditorViewModel. When an existing rule is passed in,
 * ViewDidLoad loads it only after the views and Rx subscriptions exist, and RestoreUI then copies
 * the loaded values into the controls. Touching the close button builds the rule string for the
 * selected segment and passes it to OnSubmitRecurrenceString before the base close handling runs.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading;
using static TALTENEX.Fodbold.BLL.ViewModels.RecurrenceEditorViewModel;

namespace TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence
{
    public class RecurrenceEditorFragment : EditPageFragmentBase, IViewFor<RecurrenceEditorViewModel>
    {
        /// <summary>
        /// Reads and writes the base page's BaseViewModel with a cast. Every constructor assigns a
        /// new RecurrenceEditorViewModel here before anything else reads it.
        /// </summary>
        new public RecurrenceEditorViewModel ViewModel { get => (RecurrenceEditorViewModel)BaseViewModel; set => BaseViewModel = value; }
        /// <summary>
        /// The explicit IViewFor implementation lets ReactiveUI's this.Bind calls below resolve
        /// this fragment's view model.
        /// </summary>
        object? IViewFor.ViewModel { get => ViewModel; set => ViewModel = (RecurrenceEditorViewModel)value; }
        /// <summary>
        /// Set this before ViewDidLoad if a reset button is wanted. InitView only creates the
        /// button when OnReset is non-null at that moment.
        /// </summary>
        public Action? OnReset { get; set; }
        public Action<string>? OnSubmitRecurrenceString { get; set; }
        public string RecurrenceEditorModeSettings { get => ViewModel.ModeSettings; }

        SSMenuControl _segmentedControl;
        RecurrenceEditorFrequenceDetailsWeeklyView _weeklyView;
        RecurrenceEditorFrequenceDetailsMonthlyView _monthlyView;
        RecurrenceEditorEndingView _endingView;
        FDKButton _resetButton;
        /// <summary>
        /// Both preloaded fields stay null unless the three-argument constructor is used, and
        /// ViewDidLoad checks the rule field for null.
        /// </summary>
        string _preloadedRecurrenceRule; /// Enforces serialized string to be used for editor setup ///  
        string _preloadedRecurrenceEditorSettings; 


        // -------------------------------------------------
        #region |    Constructors   | 

        public RecurrenceEditorFragment() : base(TXT.Get("recurrences_setup"))
        {
            ViewModel = new RecurrenceEditorViewModel();
        }

        public RecurrenceEditorFragment(Action<string> onSubmitRecurrenceString) : base(TXT.Get("recurrences_setup"))
        {
            OnSubmitRecurrenceString = onSubmitRecurrenceString;
            ViewModel = new RecurrenceEditorViewModel();
        }

        public RecurrenceEditorFragment(string recurrenceRule, string settings, Action<string> onSubmitRecurrenceString) : base(TXT.Get("recurrences_setup"))
        {
            _preloadedRecurrenceRule = recurrenceRule;
            _preloadedRecurrenceEditorSettings = settings;
            // The settings go to the view model right away. The rule is held back until
            // ViewDidLoad because restoring it touches views that do not exist yet.
            ViewModel = new RecurrenceEditorViewModel(_preloadedRecurrenceEditorSettings);
            OnSubmitRecurrenceString = onSubmitRecurrenceString;
        }
        #endregion


        // -------------------------------------------------
        #region |    Rx    | 

        protected override void SetupRXValueObservables()
        {
            // These three subscriptions only log. SkipWhile drops the leading nulls, but once a
            // non-null value has arrived, later nulls are logged too.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.RecurrenceString)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => SSLogger.Log(x, "RecurrenceEditorView (RecurrenceString)")));

            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.RecurrenceStringWithStartDateTime)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => SSLogger.Log(x, "RecurrenceEditorView (RecurrenceStringWithStartDateTime)")));

            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.RecurrenceStringVCalendar)
                .SkipWhile(x => x == null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => SSLogger.Log(x, "RecurrenceEditorView (RecurrenceStringVCalendar)")));

            // RestoreUI first runs when RecurrenceRuleLoaded becomes true. SkipWhile stops
            // filtering after that, so any later change, including back to false, also calls
            // RestoreUI.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.RecurrenceRuleLoaded)
                .SkipWhile(x => x == false)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => RestoreUI()));

            // Leading zero requests are skipped, but a later request for 0 passes through. The
            // index picks from the array: 0 shows the weekly view and 1 shows the monthly view.
            // Any other value throws IndexOutOfRangeException.
            valueObservables.Add(ViewModel.
                WhenAnyValue(vm => vm.SegmentIndexRequested).
                    SkipWhile(x => x == 0).
                    ObserveOn(SynchronizationContext.Current).
                    Subscribe(x => 
                    { 
                        _segmentedControl.ViewModel.SelectedIndex = x; 
                        new Action[] { ShowWeeklyView, ShowMonthlyView }[x].Invoke(); 
                    }));
        }

        #endregion


        // -------------------------------------------------
        #region |    Lifecycle    | 

        public override void ViewDidLoad()
        {
            // The close button is put in Submit mode, and OnCloseButtonTouched turns that touch
            // into submitting the rule string.
            CloseButtonMode = PresentedPageCloseButtonMode.Submit;

            base.ViewDidLoad();

            // Order matters here. InitView creates every view that the subscriptions and RestoreUI
            // use, and SetupRX must be in place before LoadRecurrence so that a
            // RecurrenceRuleLoaded change from loading reaches RestoreUI.
            InitView();
            SetupRX();

            if (_preloadedRecurrenceRule != null) ViewModel.LoadRecurrence(_preloadedRecurrenceRule);
        }

        void InitView()
        {
            ScrollView.StackViewSpacing = 10.Px();

            // The call order sets the vertical stacking: segmented control, weekly details,
            // monthly details, ending options, then the reset area.
            SetupSegmentedControl();
            InitWeeklyView();
            InitMonthlyView();
            InitEndingView();

            if (OnReset != null)
            {
                ScrollView.AddStackedSpacer(25.Px());

                var resetWrapper = new RelativeLayout(Context);
                ScrollView.AddStackedSubview(resetWrapper);

                // The reset button has a fixed RGB background and white text. Its handler looks up
                // OnReset at click time, so clearing OnReset later makes a click do nothing.
                _resetButton = FDKButton.CreateColored(Context, FDKButton.FDKButtonHeight.Large, TXT.Get("reset"), new Color(211, 9, 18), StyleManager.AppColor.White.Color);
                _resetButton.Click += (sender, e) => OnReset?.Invoke();
                resetWrapper.Add(_resetButton);
                // The button is 150px wide, keeps its own height and is centered horizontally in a
                // full-width wrapper.
                _resetButton.SetRelativeLayoutParameters(150.Px(), _resetButton.ActualHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));
                resetWrapper.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            }

            // Weekly is the starting state and also calls SetFrequencyWeekly. For a preloaded rule
            // this runs before LoadRecurrence, which can then change the frequency.
            ShowWeeklyView();
            ScrollView.FadeAlphaTo(1f);
        }

        void SetupSegmentedControl()
        {
            _segmentedControl = SSMenuControl.CreateSegmentedControl(Context);
            _segmentedControl.Id = NextControlId();
            _segmentedControl.SelectedSegmentTitleFont = AppResources.GetFont(MontserratFontWeight.SemiBold);
            ScrollView.AddStackedSubview(_segmentedControl);
            // The bar height is twice BarCornerRadius, so a radius of 12px gives a 24px-high
            // control.
            _segmentedControl.SetLinearLayoutParameters(LP.MatchParent, _segmentedControl.BarCornerRadius * 2, StyleManager.Dimension.FormControlSideMargins);

            // Animation is switched off while the items are added, built and shown, then switched
            // back on so later selection changes animate.
            _segmentedControl.AnimateChangesEnabled = false;
            // Item order sets the indices: weekly is 0 and monthly is 1. The Show* array in
            // SetupRXValueObservables and the switch in GetRecurrenceString depend on the same
            // order.
            _segmentedControl.AddItem(new SSMenuControlItemModel().
                SetTitle("Ugentlig").
                SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light)).
                SetTitleFontSize(12).
                SetTitleColor(ColorInfo.Black).
                SetItemClicked((_) => ShowWeeklyView()));
            _segmentedControl.AddItem(new SSMenuControlItemModel().
                SetTitle("Månedlig").
                SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light)).
                SetTitleFontSize(12).
                SetTitleColor(ColorInfo.Black).
                SetItemClicked((_) => ShowMonthlyView()));
            _segmentedControl.Build();
            _segmentedControl.Show(true, 500);
            _segmentedControl.AnimateChangesEnabled = true;
        }


        void InitWeeklyView()
        {
            _weeklyView = new RecurrenceEditorFrequenceDetailsWeeklyView(Context);
            ScrollView.AddStackedSubview(_weeklyView);
            _weeklyView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // Two-way bindings: the stepper edits the weekly interval, and each weekday flag
            // follows one checkbox.
            this.Bind(ViewModel, vm => vm.Weekly.Interval, v => v._weeklyView.RecurIntervalStepper.Stepper.ViewModel.Value);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Monday, v => v._weeklyView.MondayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Tuesday, v => v._weeklyView.TuesdayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Wednesday, v => v._weeklyView.WednesdayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Thursday, v => v._weeklyView.ThursdayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Friday, v => v._weeklyView.FridayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Saturday, v => v._weeklyView.SaturdayField.Checkbox.Checked);
            this.Bind(ViewModel, vm => vm.Weekly.DaysOfWeek.Sunday, v => v._weeklyView.SundayField.Checkbox.Checked);
        }

        void ShowWeeklyView()
        {
            _weeklyView.Visible();
            // Only one frequency view is visible at a time. Switching views also switches the view
            // model's frequency.
            _monthlyView.Gone();

            ViewModel.SetFrequencyWeekly();
        }

        void InitMonthlyView()
        {
            _monthlyView = new RecurrenceEditorFrequenceDetailsMonthlyView(Context);
            ScrollView.AddStackedSubview(_monthlyView);
            _monthlyView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            // The monthly mode is pushed through a callback rather than bound, and RestoreUI sets
            // it back with SetAdvancedMode.
            _monthlyView.ModeChanged = (mode) => { ViewModel.MonthlyMode = mode; };
            _monthlyView.Gone();

            // Simple and advanced monthly modes keep separate intervals. The advanced occurrence
            // and weekday choices travel as indices through the two callbacks below.
            this.Bind(ViewModel, vm => vm.MonthlySimple.Interval, v => v._monthlyView.SimpleModeIntervalField.Stepper.ViewModel.Value);
            this.Bind(ViewModel, vm => vm.MonthlySimple.Day, v => v._monthlyView.SimpleModeDayField.Stepper.ViewModel.Value);

            this.Bind(ViewModel, vm => vm.MonthlyAdvanced.Interval, v => v._monthlyView.AdvancedModeIntervalField.Stepper.ViewModel.Value);
            _monthlyView.AdvancedModeDayOccurenceIndexChanged = (index) => ViewModel.MonthlyAdvanced.SetDayOccurrence(index);
            _monthlyView.AdvancedModeDaysOfWeekIndexChanged = (index) => ViewModel.MonthlyAdvanced.SetDaysOfWeek(index);
        }

        void ShowMonthlyView()
        {
            _monthlyView.Visible();
            _weeklyView.Gone();

            ViewModel.SetFrequencyMonthly();
        }

        void InitEndingView()
        {
            _endingView = new RecurrenceEditorEndingView(Context);
            ScrollView.AddStackedSubview(_endingView);
            _endingView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // The date text is bound one-to-one with RecurUntilDisplay, while picking a date goes
            // through EndingViewDelegate into RecurUntil.
            this.Bind(ViewModel, vm => vm.MaximumOccurrences, v => v._endingView.MaximumOccurrencesStepper.Stepper.ViewModel.Value);
            this.Bind(ViewModel, vm => vm.RecurUntilDisplay, v => v._endingView.RecurUntilDateTimeElement.DateValueField.Text);
            _endingView.Delegate = new EndingViewDelegate(this);
            // The stepper is also given the current MaximumOccurrences directly, in addition to
            // the binding above.
            _endingView.MaximumOccurrencesStepper.SetValue(ViewModel.MaximumOccurrences);
        }
        #endregion


        #region |    Class EndingViewDelegate   |
        /// <summary>
        /// Forwards ending-view events to the owning fragment's view model and reads it at call
        /// time rather than keeping a copy.
        /// </summary>
        class EndingViewDelegate : RecurrenceEditorEndingViewDelegate
        {
            RecurrenceEditorFragment parent;

            public EndingViewDelegate(RecurrenceEditorFragment parent)
            {
                this.parent = parent;
            }

            public override void DatePicked(DateTime dt)
            {
                parent.ViewModel.RecurUntil = dt;
            }

            public override DateTime GetDatePickerInitialValue()
            {
                // The date picker opens on the currently stored end date.
                return parent.ViewModel.RecurUntil;
            }

            public override void ModeChanged(EndingModes mode)
            {
                parent.ViewModel.EndingMode = mode;
            }
        }

        #endregion


        /// <summary>
        /// Before reading the string, the frequency is set again from the selected segment, so the
        /// result follows what is on screen. For example, with segment 1 selected,
        /// SetFrequencyMonthly runs first. An index other than 0 or 1 leaves the frequency
        /// unchanged.
        /// </summary>
        public string GetRecurrenceString()
        {
            switch (_segmentedControl.SelectedIndex)
            {
                case 0:
                    ViewModel.SetFrequencyWeekly();
                    break;

                case 1:
                    ViewModel.SetFrequencyMonthly();
                    break;
            }
            var str = ViewModel.RecurrenceString;
            SSLogger.Log("RecurrenceString: " + str);
            return str;
        }

        /// <summary>
        /// Copies view-model values into controls after a rule is loaded. Only the weekly interval
        /// is set explicitly, with the day checkboxes left to their bindings. Switching the visible
        /// segment is left to SegmentIndexRequested.
        /// </summary>
        void RestoreUI()
        {
            if (ViewModel.IsFrequencyWeekly())
            {
                _weeklyView.RecurIntervalStepper.SetValue(ViewModel.Weekly.Interval);
            }
            if (ViewModel.IsFrequencyMonthly())
            {
                switch (ViewModel.MonthlyMode)
                {
                    case MonthlyModes.Simple:
                        // The mode is set before the fields so the matching monthly controls are
                        // active when their values arrive.
                        _monthlyView.SetAdvancedMode(MonthlyModes.Simple);

                        _monthlyView.SimpleModeDayField.SetValue(ViewModel.MonthlySimple.Day);
                        _monthlyView.SimpleModeIntervalField.SetValue(ViewModel.MonthlySimple.Interval);
                        break;

                    case MonthlyModes.Advanced:
                        _monthlyView.SetAdvancedMode(MonthlyModes.Advanced);
                        _monthlyView.AdvancedModeIntervalField.SetValue(ViewModel.MonthlyAdvanced.Interval);
                        _monthlyView.UpdateAdvancedModeDayOccurenceComboButtonText(ViewModel.MonthlyAdvanced.DayOccurrenceIndex);
                        _monthlyView.UpdateAdvancedModeDaysOfWeekComboButtonText(ViewModel.MonthlyAdvanced.DaysOfWeekIndex);
                        break;
                }
            }
            // If EndingMode matches neither case, the ending view is left as it is.
            switch (ViewModel.EndingMode)
            {
                case EndingModes.Occurences:
                    _endingView.MaximumOccurrencesStepper.SetValue(ViewModel.MaximumOccurrences);
                    _endingView.SetEndingMode(EndingModes.Occurences);
                    break;

                case EndingModes.Date:
                    _endingView.RecurUntilDateTimeElement.DateValueField.Text = ViewModel.RecurUntilDisplay;
                    _endingView.SetEndingMode(EndingModes.Date);
                    break;
            }
        }

        protected override void OnCloseButtonTouched()
        {
            // The callback gets the final string before the base class handles the close.
            OnSubmitRecurrenceString?.Invoke(GetRecurrenceString());
            base.OnCloseButtonTouched();
        }
    }

}
