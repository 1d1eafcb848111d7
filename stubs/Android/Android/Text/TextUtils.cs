// Plain Android stand-in (stubs/): text helpers, input types and input filters.
namespace Android.Text
{
    public partial class TextUtils
    {
        public static bool IsEmpty(string str) => string.IsNullOrEmpty(str);

        public static bool IsEmpty(Java.Lang.ICharSequence str) => str == null || str.Length() == 0;

        public static string Join(string delimiter, System.Collections.Generic.IEnumerable<string> tokens) => string.Join(delimiter, tokens);

        /// <summary>
        /// WebUtility also turns characters from U+00A0 to U+00FF into numeric references, which
        /// Android's htmlEncode leaves as they are.
        /// </summary>
        public static string HtmlEncode(string s) => System.Net.WebUtility.HtmlEncode(s);

        public sealed partial class TruncateAt : Java.Lang.Enum
        {
            TruncateAt() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static TruncateAt Start { get; } = new TruncateAt();
            public static TruncateAt Middle { get; } = new TruncateAt();
            public static TruncateAt End { get; } = new TruncateAt();
            public static TruncateAt Marquee { get; } = new TruncateAt();
        }
    }

    [System.Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128,
        TextVariationVisiblePassword = 144,
        TextFlagCapWords = 8192,
        TextFlagCapSentences = 16384,
        TextFlagAutoCorrect = 32768,
        NumberVariationPassword = 16,
        TextFlagMultiLine = 131072,
        TextFlagNoSuggestions = 524288,
        NumberFlagDecimal = 8192,
        NumberFlagSigned = 4096,
    }

    public partial interface IInputFilter : Android.Runtime.IJavaObject
    {
        Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend);
    }

    public partial class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }

        public int Max { get; }

        /// <summary>Keeps as much of the new text as fits in the maximum length (null: all of it).</summary>
        public Java.Lang.ICharSequence FilterFormatted(Java.Lang.ICharSequence source, int start, int end, ISpanned dest, int dstart, int dend)
        {
            var keep = Max - ((dest?.Length() ?? 0) - (dend - dstart));
            if (keep <= 0)
                return new Java.Lang.String("");
            if (keep >= end - start)
                return null;
            // Cuts at start + keep even between the halves of a surrogate pair; Android's length
            // filter steps back one char there, giving empty text if nothing is left.
            return source.SubSequenceFormatted(start, start + keep);
        }
    }

    public partial interface ITextWatcher : Android.Runtime.IJavaObject
    {
        void AfterTextChanged(IEditable s);
        void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after);
        void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count);
    }

    public partial class TextChangedEventArgs : System.EventArgs
    {
        public TextChangedEventArgs(System.Collections.Generic.IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        public System.Collections.Generic.IEnumerable<char> Text { get; }

        public int Start { get; }

        public int BeforeCount { get; }

        public int AfterCount { get; }
    }

    public partial class AfterTextChangedEventArgs : System.EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }

        public IEditable Editable { get; }
    }
}

namespace Android.Text
{
    public enum HyphenationFrequency
    {
        None = 0,
        Normal = 1,
        Full = 2,
    }

    public enum BreakStrategy
    {
        Simple = 0,
        HighQuality = 1,
        Balanced = 2,
    }

    public enum JustificationMode
    {
        None = 0,
        InterWord = 1,
    }
}
