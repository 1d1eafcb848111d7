// Plain stand-in (stubs/) for Google's Material components: date and time picker sheets. Each is a
// dialog fragment that keeps its selection and tells its listeners when it is chosen, cancelled or
// closed (the listener part and the sheet's view, its title and its Cancel and OK buttons, are
// shared in PickerSheet; the date sheet adds its date field, the time sheet its hour and minute fields, as their keyboard modes show).
using System.Collections.Generic;

namespace Google.Android.Material.DatePicker
{
    /// <summary>What both picker sheets share: the negative, cancel and dismiss listeners.</summary>
    public abstract class PickerSheet : AndroidX.Fragment.App.DialogFragment
    {
        readonly List<global::Android.Views.View.IOnClickListener> negative = new List<global::Android.Views.View.IOnClickListener>();
        readonly List<global::Android.Content.IDialogInterfaceOnCancelListener> cancel = new List<global::Android.Content.IDialogInterfaceOnCancelListener>();
        readonly List<global::Android.Content.IDialogInterfaceOnDismissListener> dismiss = new List<global::Android.Content.IDialogInterfaceOnDismissListener>();

        public string TitleText { get; protected internal set; }

        /// <summary>
        /// Duplicates are added again and true is always returned, unlike Material, which keeps
        /// listeners in a set, ignores one already added and then returns false; the cancel and
        /// dismiss adders below behave the same here.
        /// </summary>
        public bool AddOnNegativeButtonClickListener(global::Android.Views.View.IOnClickListener listener) { negative.Add(listener); return true; }

        public bool AddOnCancelListener(global::Android.Content.IDialogInterfaceOnCancelListener listener) { cancel.Add(listener); return true; }

        public bool AddOnDismissListener(global::Android.Content.IDialogInterfaceOnDismissListener listener) { dismiss.Add(listener); return true; }

        /// <summary>The OK button: the listeners get the selection, then the sheet closes.</summary>
        public abstract void PerformPositive();

        /// <summary>The sheet's view: its title, its fields, its Cancel and OK buttons.</summary>
        public override global::Android.Views.View OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup container, global::Android.OS.Bundle savedInstanceState)
        {
            var root = new global::Android.Widget.LinearLayout(RequireContext()) { Orientation = global::Android.Widget.Orientation.Vertical };
            if (TitleText != null)
                root.AddView(new global::Android.Widget.TextView(RequireContext()) { Text = TitleText });
            AddFields(root);
            var cancelButton = new global::Android.Widget.Button(RequireContext()) { Text = "Cancel" };
            cancelButton.Click += (s, e) => PerformNegative();
            root.AddView(cancelButton);
            var ok = new global::Android.Widget.Button(RequireContext()) { Text = "OK" };
            ok.Click += (s, e) => PerformPositive();
            root.AddView(ok);
            return root;
        }

        protected virtual void AddFields(global::Android.Widget.LinearLayout root) { }

        public void PerformNegative()
        {
            foreach (var l in negative.ToArray())
                l.OnClick(View);
            Dismiss();
        }

        public override void OnCancel(global::Android.Content.IDialogInterface dialog)
        {
            base.OnCancel(dialog);
            foreach (var l in cancel.ToArray())
                l.OnCancel(dialog);
        }

        bool dismissNotified;

        void NotifyDismiss(global::Android.Content.IDialogInterface dialog)
        {
            if (dismissNotified)
                return;
            dismissNotified = true;
            foreach (var l in dismiss.ToArray())
                l.OnDismiss(dialog);
        }

        public override void OnDismiss(global::Android.Content.IDialogInterface dialog)
        {
            base.OnDismiss(dialog);
            NotifyDismiss(dialog);
        }

        public override void Dismiss()
        {
            base.Dismiss();
            NotifyDismiss(Dialog);
        }
    }

    public partial class MaterialDatePicker : PickerSheet
    {
        readonly List<IMaterialPickerOnPositiveButtonClickListener> positive = new List<IMaterialPickerOnPositiveButtonClickListener>();

        /// <summary>The selection: a Long of UTC milliseconds, or a Pair of two for a range.</summary>
        public Java.Lang.Object Selection { get; set; }

        public bool IsRange { get; private set; }

        /// <summary>
        /// As above, a listener added twice is called twice here, where Material calls it once.
        /// </summary>
        public bool AddOnPositiveButtonClickListener(IMaterialPickerOnPositiveButtonClickListener listener) { positive.Add(listener); return true; }

        public override void PerformPositive()
        {
            foreach (var l in positive.ToArray())
                l.OnPositiveButtonClick(Selection);
            Dismiss();
        }

        /// <summary>A single date's field (yyyy-MM-dd), as the sheet's keyboard mode shows: the day typed is the selection, its UTC midnight.</summary>
        protected override void AddFields(global::Android.Widget.LinearLayout root)
        {
            // A range picker gets no field here, so its selection changes only through the builder
            // or the property, unlike Material, whose range picker lets the user pick both ends.
            if (IsRange)
                return;
            var day = Selection is Java.Lang.Long millis ? System.DateTimeOffset.FromUnixTimeMilliseconds(millis.LongValue()).UtcDateTime : System.DateTime.UtcNow.Date;
            var date = new global::Android.Widget.EditText(RequireContext()) { Hint = "Date", Text = day.ToString("yyyy-MM-dd"), InputType = global::Android.Text.InputTypes.ClassDatetime };
            date.TextChanged += (s, e) =>
            {
                if (System.DateTime.TryParseExact(date.Text, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var typed))
                    Selection = new Java.Lang.Long(new System.DateTimeOffset(typed, System.TimeSpan.Zero).ToUnixTimeMilliseconds());
            };
            root.AddView(date);
            root.AddView(new global::Android.Widget.TextView(RequireContext()) { Text = "Date" });
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly bool range;
            string title;
            Java.Lang.Object selection;

            Builder(bool range) { this.range = range; }

            public static Builder DatePicker() => new Builder(false);

            public static Builder DateRangePicker() => new Builder(true);

            /// <summary>
            /// The theme is ignored here; Material applies it to the sheet.
            /// </summary>
            public Builder SetTheme(int themeResId) => this;

            public Builder SetTitleText(string titleText)
            {
                title = titleText;
                return this;
            }

            public Builder SetSelection(Java.Lang.Object selection)
            {
                this.selection = selection;
                return this;
            }

            public Builder SetSelection(long selection) => SetSelection(new Java.Lang.Long(selection));

            /// <summary>
            /// The constraints are ignored, so any date can be typed, unlike Material, which limits
            /// the selectable dates to them.
            /// </summary>
            public Builder SetCalendarConstraints(CalendarConstraints bounds) => this;

            public MaterialDatePicker Build() => new MaterialDatePicker { TitleText = title, Selection = selection, IsRange = range };
        }
    }

    public partial interface IMaterialPickerOnPositiveButtonClickListener : global::Android.Runtime.IJavaObject
    {
        void OnPositiveButtonClick(Java.Lang.Object selection);
    }

    public partial class CalendarConstraints : Java.Lang.Object
    {
    }
}

namespace Google.Android.Material.TimePicker
{
    public partial class MaterialTimePicker : Google.Android.Material.DatePicker.PickerSheet
    {
        readonly List<global::Android.Views.View.IOnClickListener> positive = new List<global::Android.Views.View.IOnClickListener>();

        public int Hour { get; set; }

        public int Minute { get; set; }

        public int TimeFormat { get; private set; }

        /// <summary>
        /// Duplicates are kept here too, unlike Material's set of listeners.
        /// </summary>
        public bool AddOnPositiveButtonClickListener(global::Android.Views.View.IOnClickListener listener) { positive.Add(listener); return true; }

        public override void PerformPositive()
        {
            foreach (var l in positive.ToArray())
                l.OnClick(View);
            Dismiss();
        }

        /// <summary>The hour and minute fields, each with its label: what is typed there is the chosen time.</summary>
        protected override void AddFields(global::Android.Widget.LinearLayout root)
        {
            var hour = new global::Android.Widget.EditText(RequireContext()) { Hint = "Hour", Text = Hour.ToString("00"), InputType = global::Android.Text.InputTypes.ClassNumber };
            hour.TextChanged += (s, e) => { if (int.TryParse(hour.Text, out var h)) Hour = h; };
            root.AddView(hour);
            root.AddView(new global::Android.Widget.TextView(RequireContext()) { Text = "Hour" });
            var minute = new global::Android.Widget.EditText(RequireContext()) { Hint = "Minute", Text = Minute.ToString("00"), InputType = global::Android.Text.InputTypes.ClassNumber };
            minute.TextChanged += (s, e) => { if (int.TryParse(minute.Text, out var m)) Minute = m; };
            root.AddView(minute);
            root.AddView(new global::Android.Widget.TextView(RequireContext()) { Text = "Minute" });
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly MaterialTimePicker picker = new MaterialTimePicker();

            public Builder SetTitleText(string titleText)
            {
                picker.TitleText = titleText;
                return this;
            }

            public Builder SetTimeFormat(int format)
            {
                picker.TimeFormat = format;
                return this;
            }

            public Builder SetHour(int hour)
            {
                picker.Hour = hour;
                return this;
            }

            public Builder SetMinute(int minute)
            {
                picker.Minute = minute;
                return this;
            }

            /// <summary>
            /// Each Build returns the same picker here, unlike Material, which makes a new fragment
            /// on each call, so building twice here shares one picker and its state.
            /// </summary>
            public MaterialTimePicker Build() => picker;
        }
    }

    public static partial class TimeFormat
    {
        public const int Clock12h = 0;
        public const int Clock24h = 1;
    }
}
