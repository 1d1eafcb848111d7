// Plain Android stand-in (stubs/): a number wheel keeps its range, shown values and value; setting
// the value tells the value-changed listeners.
using System;

namespace Android.Widget
{
    public partial class NumberPicker : LinearLayout
    {
        public NumberPicker(Android.Content.Context context) : base(context) { }

        public int MinValue { get; set; }

        public int MaxValue { get; set; }

        public bool WrapSelectorWheel { get; set; } = true;

        public string[] DisplayedValues { get; private set; }

        public void SetDisplayedValues(string[] displayedValues) => DisplayedValues = displayedValues;

        int value;

        public int Value
        {
            get => value;
            set
            {
                // This always clamps and ignores WrapSelectorWheel, unlike Android, which wraps an
                // out-of-range value when the wheel wraps; it also notifies listeners, where
                // Android's setValue does not.
                var clamped = Math.Max(MinValue, Math.Min(MaxValue, value));
                var old = this.value;
                this.value = clamped;
                if (old != clamped)
                    ValueChanged?.Invoke(this, new ValueChangeEventArgs(old, clamped));
            }
        }

        public event EventHandler<ValueChangeEventArgs> ValueChanged;

        public partial class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(int oldVal, int newVal)
            {
                OldVal = oldVal;
                NewVal = newVal;
            }

            public int OldVal { get; }

            public int NewVal { get; }
        }
    }
}
