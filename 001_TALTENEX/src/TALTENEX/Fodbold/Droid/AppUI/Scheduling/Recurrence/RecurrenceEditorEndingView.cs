/*
 * Builds a white Android form section where the user chooses how a recurrence ends: after a number
 * of occurrences, set with a stepper, or on a date picked from a sheet. The active choice is shown
 * at full opacity and the other element is dimmed to 0.3. Tapping an element's background,
 * changing the stepper or opening the date picker switches the mode. Each switch is reported to
 * the replaceable Delegate. A picked date travels from the picker sheet through a pending field to
 * Delegate.DatePicked.
 */
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Geometry;
using System;
using static TALTENEX.Fodbold.BLL.ViewModels.RecurrenceEditorViewModel;

namespace TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence
{
    public class RecurrenceEditorEndingView : Android.Widget.RelativeLayout
    {
        /// <summary>
        /// The default delegate ignores both callbacks, so the view can call it without null
        /// checks. A delegate assigned after construction misses the ModeChanged call made by the
        /// constructor.
        /// </summary>
        public RecurrenceEditorEndingViewDelegate Delegate { get; set; } = new RecurrenceEditorEndingViewDelegate();

        private FormGroupView _groupView;

        private NumericStepperFormElement _maximumOccurrencesStepper;
        private DateTimeFormElement _recurUntilDateTimeElement;

        public NumericStepperFormElement MaximumOccurrencesStepper => _maximumOccurrencesStepper;
        public DateTimeFormElement RecurUntilDateTimeElement => _recurUntilDateTimeElement;

        public RecurrenceEditorEndingView(Android.Content.Context context) : base(context)
        {
            this.SetBackgroundColor(StyleManager.AppColor.White.Color);

            BuildForm();

            // Must run after BuildForm, because SetEndingMode writes Alpha on both form elements
            // and would find them null otherwise.
            SetEndingMode(EndingModes.Occurences);
        }
        private void BuildForm()
        {
            _groupView = new FormGroupView(Context);
            this.Add(_groupView);

            // An empty 20 px frame acts as top spacing above the section header.
            _groupView.AddElement(new Android.Widget.FrameLayout(Context), 20.Px());

            _groupView.AddSectionHeader("Slutter", 10, 20);

            _maximumOccurrencesStepper = new NumericStepperFormElement(Context, false);
            _maximumOccurrencesStepper.Delegate = new MaximumOccurrencesStepperDelegate(this);
            _maximumOccurrencesStepper.Initialize("");
            // Sets the stepper's lowest value to 1, so a recurrence cannot end after zero
            // occurrences.
            _maximumOccurrencesStepper.Stepper.MinValue = 1;
            _maximumOccurrencesStepper.BackgroundClicked = () =>
            {
                SetEndingMode(EndingModes.Occurences);
            };
            _groupView.AddElement(_maximumOccurrencesStepper, NumericStepperFormElement.DefaultHeight);

            _recurUntilDateTimeElement = new DateTimeFormElement(Context);
            _recurUntilDateTimeElement.ShowTime = false;
            _recurUntilDateTimeElement.Initialize("Dato");
            // The picker opens at the delegate's initial value, and the chosen date is handed
            // straight to Delegate.DatePicked.
            _recurUntilDateTimeElement.DateClicked += (sender, e) =>
            {
                PickDate((date) =>
                {
                    Delegate.DatePicked(date);
                }, Delegate.GetDatePickerInitialValue());
            };

            _recurUntilDateTimeElement.BackgroundClicked = () =>
            {
                SetEndingMode(EndingModes.Date);
            };
            _groupView.AddElement(_recurUntilDateTimeElement, DateTimeFormElement.DefaultHeight);

            _groupView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(0, 0, 0, 20.Px()));
        }

        /// <summary>
        /// Any call notifies the delegate, even when the mode is unchanged, so ModeChanged can
        /// repeat the same value. An unlisted mode leaves both alphas as they are but is still
        /// reported.
        /// </summary>
        public void SetEndingMode(EndingModes mode)
        {
            switch (mode)
            {
                case EndingModes.Occurences:
                    _maximumOccurrencesStepper.Alpha = 1f;
                    _recurUntilDateTimeElement.Alpha = 0.3f;
                    break;
                case EndingModes.Date:
                    _maximumOccurrencesStepper.Alpha = 0.3f;
                    _recurUntilDateTimeElement.Alpha = 1f;
                    break;
                default:
                    break;
            }
            Delegate.ModeChanged(mode);
        }

        /// <summary>
        /// Holds the latest date from the picker's change callback until the sheet closes. It is
        /// cleared only after a non-cancelled close has forwarded it.
        /// </summary>
        private DateTime? _pendingEndDate = null;
        private void PickDate(Action<DateTime> action, DateTime initialValue)
        {
            // Date mode is selected before the sheet opens, so it stays selected even if the user
            // cancels.
            SetEndingMode(EndingModes.Date);

            // Zero ticks is DateTime.MinValue, the default DateTime. It is replaced with the
            // current time so the picker does not open at year 1.
            if (initialValue.Ticks == 0L)
                initialValue = DateTime.Now;
            
            App.CurrentPageFragment.ShowDatePickerSheet("", initialValue, (date) =>
            {
                _pendingEndDate = date;
            },
            (cancelled) =>
            {
                if (!cancelled && _pendingEndDate != null)
                {
                    action(_pendingEndDate.Value);
                    _pendingEndDate = null;
                }
            });
        }

        private class MaximumOccurrencesStepperDelegate : NumericStepperFormElementDelegate
        {
            private RecurrenceEditorEndingView parent;
            public MaximumOccurrencesStepperDelegate(RecurrenceEditorEndingView parent)
            {
                this.parent = parent;
            }
            /// <summary>
            /// Picks the Danish singular or plural form: 1 gives "Efter 1 forekomst", 3 gives
            /// "Efter 3 forekomster".
            /// </summary>
            public override string GetValueText(int value)
            {
                if (value == 1)
                    return "Efter 1 forekomst";
                return $"Efter {value} forekomster";
            }

            public override void ValueChanged(int value)
            {
                // Any change to the count selects occurrence mode, even if date mode was active.
                parent.SetEndingMode(EndingModes.Occurences);
            }
        }
    }
    public class RecurrenceEditorEndingViewDelegate
    {
        public virtual DateTime GetDatePickerInitialValue()
        {
            // The default picker start is one day after now, with Time(12, 0) applied.
            return DateTime.Now.AddDays(1).Time(12, 0);
        }

        public virtual void DatePicked(DateTime dt)
        {
           
        }

        public virtual void ModeChanged(EndingModes mode)
        {
           
        }
    }
}
