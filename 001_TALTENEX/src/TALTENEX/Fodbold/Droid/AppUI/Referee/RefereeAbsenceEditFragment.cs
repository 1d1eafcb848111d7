/*
 * Provides an Android form page for creating or editing a single referee absence. The form has a
 * start date and time, an end date and time, an all-day switch, an optional recurrence rule, an
 * optional union and examiner switch, a remark, and save and delete actions. ViewDidLoad builds
 * every control in InitView and then wires ReactiveUI subscriptions. After that, view-model
 * changes refresh button texts and enabled states, while control callbacks and picker sheets write
 * back into the view model and its WorkingItem. The time buttons, the all-day switch and the
 * recurrence rule affect one another through the shared view model and UpdateTimeDropdownButton.
 * Saving and deleting run view-model commands, and the page pops itself once EditComplete turns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using CA = AlreTor.BLL.CurrentPlatform.ConstraintAnchor;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using N = AlreTor.BLL.CurrentPlatform.NumberExtensions;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{

    /// <summary>
    /// Fragment that acts as its own ReactiveUI view for RefereeAbsenceEditViewModel. The view
    /// model lives in the base class's BaseViewModel, and the control fields below are kept so the
    /// subscriptions can update those controls after the form is built.
    /// </summary>
    public class RefereeAbsenceEditFragment : FragmentBase, IViewFor<RefereeAbsenceEditViewModel>
    {
        /// <summary>
        /// Created only when the working item belongs to a series (a positive RecurrenceId);
        /// otherwise it stays unassigned.
        /// </summary>
        private InfoBoxView                  _infoBox;
        private DropdownButton               _dateFromButton;
        private DropdownButton               _dateToButton;
        private DropdownButton               _timeFromButton;
        private DropdownButton               _timeToButton;
        private FormCheckboxView             _allDayCheckBox;
        private FormButtonView               _recurrenceButton;
        /// <summary>
        /// Only built for referees flagged IsTALTENEXReferee, so code that touches it must allow
        /// for null.
        /// </summary>
        private DropdownButton               _unionButton;
        private FormCheckboxView             _isAvailableAsExaminerBox;
        private FDKTextField                 _descriptionInput;
        /// <summary>
        /// Holds the most recently opened recurrence editor, so the editor's completion callback
        /// can read RecurrenceEditorModeSettings back from that same instance.
        /// </summary>
        private RecurrenceEditorFragment     recurrenceEditor;
        /// <summary>
        /// Carries the editor's mode settings from one editor session to the next, so choosing Edit
        /// reopens the editor with both the current rule and these settings.
        /// </summary>
        private string                       recurrenceEditorSettings;

        public RefereeAbsenceEditViewModel ViewModel
        {
            // Explicit cast of the base-class view model: a BaseViewModel of another type makes
            // this getter throw InvalidCastException, while null simply yields null.
            get => (RefereeAbsenceEditViewModel)BaseViewModel;
            set  => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // Untyped access used by ReactiveUI; assigning an object that is not a
            // RefereeAbsenceEditViewModel throws at this cast.
            set => ViewModel = (RefereeAbsenceEditViewModel)value;
        }

        #region Constructors

        /// <summary>
        /// Sets the page colours first and then the view model. The view model must be in place
        /// before ViewDidLoad, because InitView and the subscriptions read it directly.
        /// </summary>
        public RefereeAbsenceEditFragment(RefereeAbsenceEditViewModel vm) : base()
        {
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = VisualAppearance.Dark;
            ViewModel = vm;
        }

        /// <summary>
        /// Leaves ViewModel unassigned, so it has to be set through the property before the view
        /// loads; otherwise InitView and the subscriptions would dereference null.
        /// </summary>
        public RefereeAbsenceEditFragment() : base()
        {
        }

        #endregion

        protected override void SetupRXBindings()
        {
            // Two-way binds the view-model Description to the remark field's text. The field's
            // text-changed action in InitView also writes Description, so both paths carry the
            // same value.
            this.Bind(ViewModel, vm => vm.Description, v => v._descriptionInput.TextField.Text);
        }

        protected override void SetupRXValueObservables()
        {
            // Runs the base setup before adding this page's subscriptions to the shared
            // valueObservables collection.
            base.SetupRXValueObservables();
            // SkipWhile drops values only while EditComplete is false. Once a true arrives, every
            // later value passes, so the if below still filters out any false that follows. For
            // example, the sequence false, false, true, false pops exactly once.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.EditComplete).SkipWhile(x => !x == true).Subscribe(x =>
                                              {
                                                  if (x)
                                                  {
                                                      // Leaving the page happens only here; the save and
                                                      // delete actions do not navigate by themselves.
                                                      NavigationUtils.Pop();
                                                  }
                                              }));

            // WhenAnyValue emits the current value on subscription, so a non-null PageHeaderItems
            // that is already set triggers InitView at once. SynchronizationContext.Current is
            // captured when this line runs, and InitView is posted to that context.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null).ObserveOn(SynchronizationContext.Current)
                                          .Subscribe(x =>
                                                     {
                                                         // InitView creates fresh controls and reassigns the
                                                         // control fields, so later subscription callbacks
                                                         // update the newest controls.
                                                         InitView();
                                                     }));
            // DateFrom is a non-nullable DateTime; filtering Ticks > 0 drops the default value so
            // an unset start date leaves the button text unchanged.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.DateFrom).Where(x => x.Ticks > 0)
                                          .Subscribe(x =>
                                                     {
                                                         // The day-name array is indexed by (int)DayOfWeek,
                                                         // which runs from Sunday as 0 to Saturday as 6, so
                                                         // it needs seven entries in that order. A Wednesday
                                                         // uses index 3, followed by the date as dd.MM.yyyy.
                                                         var displayValue = $"{DateHelper.DanishDayNamesShort[(int)x.DayOfWeek]}. {x:dd.MM.yyyy}";
                                                         _dateFromButton.Update(displayValue);
                                                     }));

            // Nulls are skipped only until the first real time arrives. A later null still reaches
            // the helper, which then shows the "--:--" placeholder.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TimeFrom).SkipWhile(x => x.HasValue == false)
                                          .Subscribe(x =>
                                                     {
                                                         // Reads TimeEnabled at the moment of emission, so a
                                                         // disabled time button stays disabled and shows the
                                                         // placeholder even when a time exists.
                                                         UpdateTimeDropdownButton(_timeFromButton, ViewModel.TimeEnabled, x);
                                                     }));

            // Same skip-until-first-value rule as the start time. Until DateTo first has a value,
            // the button keeps its initial not-chosen text set in InitView.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.DateTo).SkipWhile(x => x.HasValue == false)
                                          .Subscribe(x =>
                                                     {
                                                         // A null that arrives after a real value, such as
                                                         // the reset done by the recurrence subscription,
                                                         // switches the text back to TXT.NotChosen.
                                                         var displayValue = x.HasValue ? $"{DateHelper.DanishDayNamesShort[(int)x.Value.DayOfWeek]}. {x.Value:dd.MM.yyyy}" : TXT.NotChosen;
                                                         _dateToButton.Update(displayValue);
                                                     }));


            // Mirrors the start-time subscription for the end-time button, again reading
            // TimeEnabled when each value arrives.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TimeTo).SkipWhile(x => x.HasValue == false)
                                          .Subscribe(x =>
                                                     {
                                                         UpdateTimeDropdownButton(_timeToButton, ViewModel.TimeEnabled, x);
                                                     }));

            // Has no filter, so it also runs once with the current AllDay value when subscribed.
            // The all-day switch assigns AllDay before TimeEnabled, so TimeEnabled may still hold
            // its old value here. For that reason the handler passes !x instead of reading
            // TimeEnabled.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.AllDay)
                                          .Subscribe(x =>
                                                     {
                                                         UpdateTimeDropdownButton(_timeFromButton, !x, ViewModel.TimeFrom);
                                                         UpdateTimeDropdownButton(_timeToButton, !x, ViewModel.TimeTo);
                                                     }));

            // _unionButton exists only for TALTENEX referees, hence the null-conditional call.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UnionName).SkipWhile(x => string.IsNullOrEmpty(x))
                                          .Subscribe(x =>
                                                     {
                                                         _unionButton?.Update(x);
                                                     }));

            // SkipWhile only drops the leading nulls. After the first non-null rule, a later null
            // from Reset is delivered to this handler too.
            ViewModel.WhenAnyValue(vm => vm.RecurrenceRule).SkipWhile(x => x == null).Subscribe(x =>
                                                                                                {
                                                                                                    // A rule with visible characters turns the absence
                                                                                                    // into a series. The end date is cleared and locked,
                                                                                                    // and it is unlocked again when the rule has no
                                                                                                    // visible text.
                                                                                                    if (x.HasVisibleCharacters())
                                                                                                    {
                                                                                                        // For the nullable DateTo, default means null; the
                                                                                                        // DateTo subscription then shows the not-chosen text
                                                                                                        // if it has already seen a value.
                                                                                                        ViewModel.DateTo = default;
                                                                                                        _dateToButton.Disable();
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        _dateToButton.Enable();
                                                                                                    }

                                                                                                    // The recurrence button exists only for new items
                                                                                                    // that are not part of a series, so this block is
                                                                                                    // skipped when it was not built.
                                                                                                    if (_recurrenceButton != null)
                                                                                                    {
                                                                                                        // Swaps the button between two looks: with a rule it
                                                                                                        // turns dark gray and reads "edit"; without one it
                                                                                                        // turns the success colour and reads "create".
                                                                                                        _recurrenceButton.Button.SetColor(x.HasVisibleCharacters() ? StyleManager.AppColor.Button.DarkGray.Color : StyleManager.AppColor.Button.Success.Color);
                                                                                                        _recurrenceButton.Button.Label.Text = TXT.Get(x.HasVisibleCharacters() ? "edit" : "create");
                                                                                                    }
                                                                                                });
        }

        #region Lifecycle

        public override void ViewDidLoad()
        {
            // Base setup comes first, then the navigation bar, then the controls, then the
            // subscriptions. Several subscriptions, such as the AllDay one, call Update on buttons
            // as soon as they subscribe, so InitView must run before SetupRX.
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            InitView();
            SetupRX();
        }

        #endregion


        #region View building

        /// <summary>
        /// Builds the whole form top to bottom into a stacked scroll view. Each call creates new
        /// controls and reassigns the control fields, and some sections appear only depending on
        /// the working item and the referee's roles.
        /// </summary>
        private void InitView()
        {
            // The scroll view receives every later section through AddStackedSubview or
            // AddStackedSpacer, so the order of the calls below is the on-screen order.
            ScrollView = ScrollViewFactory.Add(SafeView);
            ScrollView.Alpha = 1f;
            ScrollView.StackViewSpacing = StyleManager.Dimension.FormControlStackViewSpacing;

            PageHeaderFactory.AddSlim(ScrollView, new SlimPageHeaderConfiguration()
                                                  {
                                                      Title = ViewModel.ViewTitle,
                                                  });

            // Info box
            var hasRecurrence = ViewModel.WorkingItem.RecurrenceId.HasPositiveValue();
            if (hasRecurrence)
            {
                _infoBox       = new InfoBoxView(Context);
                _infoBox.Id    = NextControlId();
                ScrollView.AddStackedSubview(_infoBox);
                _infoBox.IconImageReference     = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource);
                _infoBox.IconImageTintColor     = StyleManager.AppColor.FootballBlack.ColorInfo;
                _infoBox.IconImageVerticalAlignment = Alignment.VCenter;
                _infoBox.Build();
                _infoBox.ShowGrayBoxed();
                // This notice is a fixed Danish literal rather than a TXT lookup, unlike most
                // other labels on this page.
                _infoBox.Label.Text = "Fraværet er en del af en serie, men kun denne forekomst kan redigeres!";
                _infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, margins: new Margins(StyleManager.Dimension.FormControlSideMargin, 0, StyleManager.Dimension.FormControlSideMargin, 0));
            }

            var dayGroupHeader0 = new FormGroupHeaderView(Context, "STARTTIDSPUNKT");
            ScrollView.AddStackedSubview(dayGroupHeader0);
            dayGroupHeader0.SetLinearLayoutParameters(LP.MatchParent, FormGroupHeaderView.BarHeight, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));

            // The date and time buttons share one row of fixed DropdownButton height, laid out
            // with constraints inside this holder.
            var dayButtonHolder0 = new SSConstraintLayout(Context);
            ScrollView.AddStackedSubview(dayButtonHolder0);
            dayButtonHolder0.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));

            // The action reads ViewModel.DateFrom when the button is tapped rather than when the
            // form is built, so the picker opens on the current start date.
            _dateFromButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetName(TXT.Get("date"))
                                                                                                                 .SetAction(() =>
                                                                                                                            {
                                                                                                                                PickDate(ViewModel.DateFrom, dt =>
                                                                                                                                                             {
                                                                                                                                                                 ViewModel.DateFrom = dt;
                                                                                                                                                             });
                                                                                                                            }));
            dayButtonHolder0.Add(_dateFromButton);
            // A vertical guide at 50 percent splits the row. The date button ends half a side
            // margin left of the guide and the time button starts half a side margin right of it.
            // With a side margin of 16, each button keeps 8 from the guide, leaving a 16 gap
            // between them.
            var timeGuide = dayButtonHolder0.AddXGuideAtPercent(50, "x50");
            new[] 
                {
                    _dateFromButton.ConstrainLeft(),
                    _dateFromButton.Constrain(CA.Right, timeGuide, CA.Left, StyleManager.Dimension.FormControlSideMargin / 2), 
                    _dateFromButton.ConstrainHeight(DropdownButton.PreferredHeight)
                }.Activate();

            _dateFromButton.Build();

            // Starts with the "--:--" placeholder and is enabled only when TimeEnabled is true.
            // Real text comes from the TimeFrom and AllDay subscriptions.
            _timeFromButton = ButtonFactory.CreateDropdownButton(Context,
                                                                 new DropdownButtonConfiguration().SetName("Tid")
                                                                                                   .SetText("--:--")
                                                                                                   .SetEnabled(ViewModel.TimeEnabled)
                                                                                                   .SetAction(() =>
                                                                                                              {
                                                                                                                  PickTime(ViewModel.TimeFrom, dt =>
                                                                                                                                               {
                                                                                                                                                   // The time picker returns a DateTime; only its time
                                                                                                                                                   // of day is stored, as a TimeSpan.
                                                                                                                                                   ViewModel.TimeFrom = dt.ToTimeSpan();
                                                                                                                                               });
                                                                                                              }));
            dayButtonHolder0.Add(_timeFromButton);
            new[]
                {
                    _timeFromButton.ConstrainRight(),
                    _timeFromButton.Constrain(CA.Left, timeGuide, CA.Right, StyleManager.Dimension.FormControlSideMargin / 2), 
                    _timeFromButton.ConstrainHeight(DropdownButton.PreferredHeight)
                }.Activate();

            _timeFromButton.Build();

            ScrollView.AddStackedSpacer(N.Px(20));

            // The end section repeats the start section's layout with its own holder and guide.
            var dayGroupHeader1 = new FormGroupHeaderView(Context, "SLUTTIDSPUNKT");
            ScrollView.AddStackedSubview(dayGroupHeader1);
            dayGroupHeader1.SetLinearLayoutParameters(LP.MatchParent, FormGroupHeaderView.BarHeight, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));

            var dayButtonHolder1 = new SSConstraintLayout(Context);
            ScrollView.AddStackedSubview(dayButtonHolder1);
            dayButtonHolder1.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));

            // Starts with the not-chosen text, since an absence may have no end date; it is
            // cleared and locked while a recurrence rule is set.
            _dateToButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetName(TXT.Get("date"))
                                                                                                                 .SetText(TXT.Get("not_chosen"))
                                                                                                                 .SetAction(() =>
                                                                                                                            {
                                                                                                                                PickDate(ViewModel.DateTo, dt =>
                                                                                                                                                           {
                                                                                                                                                               ViewModel.DateTo = dt;
                                                                                                                                                           });
                                                                                                                            }));
            dayButtonHolder1.Add(_dateToButton);
            var timeGuide1 = dayButtonHolder1.AddXGuideAtPercent(50, "x50");
            new[]
                {
                    _dateToButton.ConstrainLeft(),
                    _dateToButton.Constrain(CA.Right, timeGuide1, CA.Left, StyleManager.Dimension.FormControlSideMargin / 2), 
                    _dateToButton.ConstrainHeight(DropdownButton.PreferredHeight)
                }.Activate();

            _dateToButton.Build();

            _timeToButton = ButtonFactory.CreateDropdownButton(Context,
                                                               new DropdownButtonConfiguration().SetName("Tid")
                                                                                                 .SetText("--:--")
                                                                                                 .SetEnabled(ViewModel.TimeEnabled)
                                                                                                 .SetAction(() =>
                                                                                                            {
                                                                                                                // Stores only the picked time of day, like the
                                                                                                                // start-time button.
                                                                                                                PickTime(ViewModel.TimeTo, dt => { ViewModel.TimeTo = dt.ToTimeSpan(); });
                                                                                                            }));
            dayButtonHolder1.Add(_timeToButton);
            new[]
                {
                    _timeToButton.ConstrainRight(),
                    _timeToButton.Constrain(CA.Left, timeGuide1, CA.Right, StyleManager.Dimension.FormControlSideMargin / 2), 
                    _timeToButton.ConstrainHeight(DropdownButton.PreferredHeight)
                }.Activate();

            _timeToButton.Build();

            ScrollView.AddStackedSpacer(N.Px(10));

            // The switch keeps AllDay and TimeEnabled opposite each other. It assigns AllDay
            // first, which is why the AllDay subscription cannot rely on TimeEnabled.
            _allDayCheckBox = new FormCheckboxView(Context)
                                  {
                                      Description  = TXT.Get("all_day"),
                                      InitiallyChecked = ViewModel.AllDay,
                                      Margin       = 5,
                                      BoxedLayout  = false,
                                      ToggleSwitch = true,
                                      CheckedChanged = (value, obj) =>
                                                       {
                                                           ViewModel.AllDay      = value;
                                                           ViewModel.TimeEnabled = !value;
                                                       }
                                  };
            ScrollView.AddStackedSubview(_allDayCheckBox);
            _allDayCheckBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));
            _allDayCheckBox.Build();

            // A recurrence can only be set on a new absence (Id 0) that is not already part of a
            // series. Otherwise _recurrenceButton is not created here, and the recurrence
            // subscription skips its update.
            if (ViewModel.WorkingItem.Id == 0 && !hasRecurrence)
            {
                // Recurrence box

                ScrollView.AddStackedSpacer(N.Px(1), StyleManager.AppColor.BackgroundGray.Color);
                ScrollView.AddStackedSpacer(N.Px(5));
                // Its label and colour change later in the RecurrenceRule subscription; tapping it
                // goes to OnRecurrenceButtonClicked.
                _recurrenceButton = new FormButtonView(Context)
                                        {
                                            Description  = TXT.Get("recurrences"),
                                            ButtonLabel  = TXT.Get("create"),
                                            Margin       = 5,
                                            BoxedLayout  = false,
                                            ButtonStyle  = ButtonConfiguration.ColorStyle.Success,
                                            ButtonClicked = OnRecurrenceButtonClicked
                                        };
                ScrollView.AddStackedSubview(_recurrenceButton);
                _recurrenceButton.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));
                _recurrenceButton.Build();

            }

            ScrollView.AddStackedSpacer(N.Px(10));
            ScrollView.AddStackedSpacer(N.Px(1), StyleManager.AppColor.BackgroundGray.Color);


            // The union picker is shown only for TALTENEX referees, and the examiner switch only
            // for examiners. A divider follows if either of them is shown.
            if (ViewModel.IsTALTENEXReferee)
            {
                // Union button
                _unionButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetName(TXT.Get("union"))
                                                                                                            .SetText(TXT.Get("not_chosen"))
                                                                                                            .SetAction(() => { PickUnion(); }));
                ScrollView.AddStackedSubview(_unionButton);
                _unionButton.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight,
                                                       Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));
                _unionButton.Build();
            }

            if (ViewModel.IsRefExaminer)
            {
                ScrollView.AddStackedSpacer(N.Px(5));
                // IsAvailableAsExaminer / Kan bruges som censor dommer
                _isAvailableAsExaminerBox = new FormCheckboxView(Context)
                                                {
                                                    Description  = TXT.Get("ref_available_as_examiner"),
                                                    InitiallyChecked = ViewModel.WorkingItem.IsAvailableAsExaminer,

                                                    Margin       = 5,
                                                    BoxedLayout  = false,
                                                    ToggleSwitch = true,
                                                    CheckedChanged = (value, obj) =>
                                                                     {
                                                                        // Writes straight into the working item; there is no
                                                                        // matching view-model property or subscription for
                                                                        // this flag.
                                                                        ViewModel.WorkingItem.IsAvailableAsExaminer = value;
                                                                     }
                                                };
                ScrollView.AddStackedSubview(_isAvailableAsExaminerBox);
                _isAvailableAsExaminerBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, Margins.HorizontalMargins(StyleManager.Dimension.FormControlSideMargin));
                _isAvailableAsExaminerBox.Build();

                ScrollView.AddStackedSpacer(N.Px(8));
            }
            
            // One divider closes the union and examiner block whenever at least one of them was
            // built.
            if (ViewModel.IsTALTENEXReferee || ViewModel.IsRefExaminer)
            {
                ScrollView.AddStackedSpacer(N.Px(1), StyleManager.AppColor.BackgroundGray.Color);
            }


            // The field starts from WorkingItem.Description, and its editing page is presented as
            // a separate page with the given title and description.
            _descriptionInput = TextFieldFactory.AddMultiline(ScrollView,
                                                              new TextInputConfiguration()
                                                                  .SetIdentifier("descriptionInput")
                                                                  .SetName(TXT.Get("remark"))
                                                                  .SetInitialText(ViewModel.WorkingItem.Description)
                                                                  .SetPlaceholder(TXT.Get("remark"))
                                                                  .SetPageTitle(TXT.Get("remark"))
                                                                  .SetPageDescription("Indtast bemærkning til fraværet.")
                                                                  .SetNumeric(false)
                                                                  .SetPresentationMode(PagePresentationMode.Present)
                                                                  .SetSideMargin(StyleManager.Dimension.FormControlSideMargin)
                                                                  .SetTextChangedAction((text) =>
                                                                                        {
                                                                                            // Each change goes to both the working item and the
                                                                                            // view-model Description, which is also bound
                                                                                            // two-way to this field in SetupRXBindings.
                                                                                            ViewModel.WorkingItem.Description = text;
                                                                                            ViewModel.Description = text;
                                                                                            SSLogger.Log(ViewModel.WorkingItem.Description);
                                                                                        })
                                                             );

            ScrollView.AddStackedSpacer(15);

            var buttonDefs = new List<ButtonConfiguration>();

            // Delete is offered only for an absence that already has a positive Id; new items get
            // only the save button.
            if (ViewModel.WorkingItem.Id > 0)
            {
                // Slet fravær involveret slet knap
                buttonDefs.Add(new ButtonConfiguration().SetText(TXT.Get("delete"))
                                                        .SetSize(SizeCategory.Large)
                                                        .SetAction(() => { ViewModel.DeleteAbsenceCommand.Execute().Subscribe(); }));
            }

            // Save is added after delete, so it is the last button in the horizontal group.
            buttonDefs.Add(new ButtonConfiguration().SetText(TXT.Get("save"))
                                                    .SetSize(SizeCategory.Large)
                                                    .SetStyle(ButtonConfiguration.ColorStyle.Success).SetAction(() =>
                                                                  {
                                                                      // ReactiveUI commands do not run until their Execute
                                                                      // observable is subscribed, hence the Subscribe call
                                                                      // with no handler.
                                                                      ViewModel.InsertAbsenceCommand.Execute().Subscribe();
                                                                  }));

            ButtonGroupViewFactory.Add(ScrollView, new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.FDK, Orientation.Horizontal, StyleManager.Dimension.FormControlSideMargin, buttonDefs.ToArray()));
            ScrollView.AddStackedSpacer(25);
        }
        #endregion

        #region Helpers, Command functions and popup events
        /// <summary>
        /// Opens the date picker sheet on initialValue.ValueOrNow() and passes the picked DateTime
        /// straight to onChanged.
        /// </summary>
        private void PickDate(DateTime? initialValue, Action<DateTime> onChanged)
        {
            this.ShowDatePickerSheet(TXT.PickDate, initialValue.ValueOrNow(), onChanged, null);
        }

        /// <summary>
        /// Opens the time picker seeded with a DateTime whose time of day comes from the current
        /// value, or from the current clock time when there is none.
        /// </summary>
        private void PickTime(TimeSpan? initialValue, Action<DateTime> onChanged)
        {
            // Starts from today's date at the current hour and minute, then replaces them with the
            // stored time if one exists. A stored 08:30 gives today's date at 08:30.
            var now = DateTime.Now.Time(DateTime.Now.Hour, DateTime.Now.Minute);
            if (initialValue.HasValue)
            {
                // TimeSpan.Hours is only the hour part, so a span longer than one day, such as
                // 1.02:00, seeds the picker with 02.
                now = now.Time(initialValue.Value.Hours, initialValue.Value.Minutes);
            }

            this.ShowTimePickerSheet(TXT.PickTime, now, onChanged, null);
        }

        /// <summary>
        /// Shows the unions from UnionPickerValues in a bottom-sheet list. A union's position in
        /// that list is used as its UnionId, both for preselection and when writing the choice
        /// back.
        /// </summary>
        private void PickUnion()
        {
            List<(string Name, string Desc, string Index)> pickerValueList = new List<(string Name, string Desc, string Index)>();
            for (int index = 0; index < ViewModel.UnionPickerValues.Count(); index++)
            {
                // Each entry stores the union name, an empty description and its list position as
                // a string; the whole tuple is kept as the row payload.
                pickerValueList.Add((ViewModel.UnionPickerValues[index], "", index.ToString()));
            }


            var pickerItems = new List<RecyclerViewHolderModel>();
            pickerValueList.ForEach(x =>
                                 {
                                     pickerItems.Add(new RecyclerViewHolderModel
                                                     {
                                                         TitleText = x.Name,
                                                         Payload   = x,
                                                         IsEnabled = true,
                                                     });
                                 });

            // Defaults to the first row. When a union name is already set, the row whose index
            // text equals UnionId is selected instead. UnionId 2 selects row 2, while an id with
            // no matching row makes FindIndex return -1.
            var selectedIndex = 0;
            if (!String.IsNullOrEmpty(ViewModel.UnionName))
            {
                selectedIndex = pickerValueList.ToList().FindIndex(x => x.Index == ViewModel.UnionId.ToString());
            }

            // The callback gets the tapped row index and unboxes the tuple stored as that row's
            // payload.
            BottomSheet.ShowPickerList(Activity, TXT.Get("pick", "union"), pickerItems, selectedIndex, false, index =>
                                                                                                              {
                                                                                                                  (string Name, string Desc, string Index) unionData =
                                                                                                                      ((string Name, string Desc, string Index))pickerItems[index].Payload;
                                                                                                                  // Parses the index text back to a number, so the
                                                                                                                  // chosen position becomes the UnionId on both the
                                                                                                                  // working item and the view model. UnionName is set
                                                                                                                  // last, which fires the UnionName subscription that
                                                                                                                  // updates the button text.
                                                                                                                  ViewModel.WorkingItem.UnionId = int.Parse(unionData.Index);
                                                                                                                  ViewModel.UnionId             = int.Parse(unionData.Index);
                                                                                                                  ViewModel.WorkingItem.UnionName = unionData.Name;
                                                                                                                  ViewModel.UnionName             = unionData.Name;
                                                                                                              });
        }

        /// <summary>
        /// Helper that init dropdowns from edit values
        /// </summary>
        private void UpdateTimeDropdownButton(DropdownButton button, bool enabled, TimeSpan? ts)
        {
            // An enabled button with a time shows it as two-digit hours and minutes. An enabled
            // button without a time shows "--:--". A disabled button is locked and shows "--:--",
            // while the time itself is kept in the view model.
            if (enabled)
            {
                button.Enable();
                if (ts.HasValue && ts.HasValue)
                {
                    // Pads both parts to two digits: 7 hours 5 minutes becomes "07:05".
                    button.Update($"{ts.Value.Hours:00}:{ts.Value.Minutes:00}");
                    // Showing a real time on an enabled button also turns the all-day switch off,
                    // keeping the switch in line with the times on screen.
                    _allDayCheckBox.Checked = false;
                }
                else
                {
                    button.Update("--:--");
                }
            }
            else
            {
                // Disabling here changes only the button; the stored TimeFrom or TimeTo stays as
                // it was.
                button.Disable();
                button.Update("--:--");
            }
        }

        /// <summary>
        /// With no rule yet, opens a fresh recurrence editor. With a rule, first offers Edit, Reset
        /// or Cancel in a bottom sheet.
        /// </summary>
        private void OnRecurrenceButtonClicked()
        {
            if (ViewModel.RecurrenceRule.NullOrEmpty())
            {
                // The callback reads the recurrenceEditor field when the editor finishes. The
                // field is assigned before Present, so it points to this editor, whose mode
                // settings are kept for a later Edit.
                recurrenceEditor = new RecurrenceEditorFragment((recur) =>
                                                                {
                                                                    recurrenceEditorSettings = recurrenceEditor.RecurrenceEditorModeSettings;
                                                                    // Assigning the rule fires the RecurrenceRule
                                                                    // subscription, which clears and locks the end date
                                                                    // and restyles the recurrence button.
                                                                    ViewModel.RecurrenceRule = recur;
                                                                });
                recurrenceEditor.Present();
            }
            else
            {
                var pickerOptions = new List<RecyclerViewHolderModel>();
                pickerOptions.AddMany(new RecyclerViewHolderModel(TXT.Edit),
                                      new RecyclerViewHolderModel(TXT.Reset),
                                      new RecyclerViewHolderModel(TXT.Cancel));
                // The options are picked by position, so the list order Edit, Reset, Cancel must
                // match the cases below.
                BottomSheet.ShowPickerList(Activity, "", pickerOptions, null, false, (index) =>
                                                                                     {
                                                                                         switch (index)
                                                                                         {
                                                                                             case 0: // Edit
                                                                                                 // Reopens the editor with the current rule and the
                                                                                                 // settings saved from the previous session; its
                                                                                                 // callback saves the updated settings and rule in
                                                                                                 // the same way.
                                                                                                 recurrenceEditor = new RecurrenceEditorFragment(ViewModel.RecurrenceRule,
                                                                                                                               recurrenceEditorSettings,
                                                                                                                               (recur) =>
                                                                                                                               {
                                                                                                                                   recurrenceEditorSettings = recurrenceEditor.RecurrenceEditorModeSettings;
                                                                                                                                   ViewModel.RecurrenceRule = recur;
                                                                                                                               });
                                                                                                 recurrenceEditor.Present();
                                                                                                 break;
                                                                                             case 1: // Reset
                                                                                                 // Clearing the rule sends null to the RecurrenceRule
                                                                                                 // subscription, which handles unlocking the end date
                                                                                                 // and relabelling the button.
                                                                                                 ViewModel.RecurrenceRule = null;
                                                                                                 break;
                                                                                             default: // Cancel
                                                                                                 break;
                                                                                         }
                                                                                     });
            }
        }

        #endregion
    }

}
