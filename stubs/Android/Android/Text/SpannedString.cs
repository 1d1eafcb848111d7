// Plain Android stand-in (stubs/): spanned texts. Each keeps its text and its spans (the span
// object, its range and flags); nothing draws them.
using System.Collections.Generic;
using System.Linq;

namespace Android.Text
{
    public abstract partial class SpannableStringInternal : Java.Lang.Object, ISpanned
    {
        protected readonly List<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();

        protected abstract string Text { get; }

        public override string ToString() => Text;

        public int Length() => Text.Length;

        public char CharAt(int index) => Text[index];

        public Java.Lang.ICharSequence SubSequenceFormatted(int start, int end)
        {
            var sub = new SpannableString(Text.Substring(start, end - start));
            foreach (var s in spans.Where(s => s.End > start && s.Start < end))
                sub.SetSpan(s.Span, System.Math.Max(0, s.Start - start), System.Math.Min(end, s.End) - start, s.Flags);
            return sub;
        }

        public Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type)
            => spans.Where(s => s.Start <= end && s.End >= start && (type == null || type.IsInstance(s.Span))).Select(s => s.Span).ToArray();

        public int GetSpanStart(Java.Lang.Object tag) => spans.FindIndex(s => s.Span == tag) is var i && i >= 0 ? spans[i].Start : -1;

        public int GetSpanEnd(Java.Lang.Object tag) => spans.FindIndex(s => s.Span == tag) is var i && i >= 0 ? spans[i].End : -1;

        public SpanTypes GetSpanFlags(Java.Lang.Object tag) => spans.FindIndex(s => s.Span == tag) is var i && i >= 0 ? spans[i].Flags : 0;

        public int NextSpanTransition(int start, int limit, Java.Lang.Class type)
        {
            var next = limit;
            foreach (var s in spans.Where(s => type == null || type.IsInstance(s.Span)))
            {
                if (s.Start > start && s.Start < next) next = s.Start;
                if (s.End > start && s.End < next) next = s.End;
            }
            return next;
        }

        /// <summary>Setting a span already set moves it, as on Android.</summary>
        protected void SetSpanInternal(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > Text.Length || start > end)
                throw new Java.Lang.IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {Text.Length}");
            spans.RemoveAll(s => s.Span == what);
            spans.Add((what, start, end, flags));
        }
    }

    public sealed partial class SpannedString : SpannableStringInternal
    {
        readonly string text;

        public SpannedString(string text) { this.text = text ?? ""; }

        public SpannedString(Java.Lang.ICharSequence source)
        {
            text = source?.ToString() ?? "";
            if (source is SpannableStringInternal spanned)
                spans.AddRange(spanned.AllSpans);
        }

        protected override string Text => text;
    }

    public partial class SpannableString : SpannableStringInternal, ISpannable
    {
        readonly string text;

        public SpannableString(string text) { this.text = text ?? ""; }

        public SpannableString(Java.Lang.ICharSequence source)
        {
            text = source?.ToString() ?? "";
            if (source is SpannableStringInternal spanned)
                spans.AddRange(spanned.AllSpans);
        }

        protected override string Text => text;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => SetSpanInternal(what, start, end, flags);

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.Span == what);
    }

    /// <summary>A changeable spanned text: appended text takes no span; spans keep their ranges.</summary>
    public partial class SpannableStringBuilder : SpannableStringInternal, ISpannable, IEditable
    {
        readonly System.Text.StringBuilder text;

        public SpannableStringBuilder() { text = new System.Text.StringBuilder(); }

        public SpannableStringBuilder(string text) { this.text = new System.Text.StringBuilder(text ?? ""); }

        public SpannableStringBuilder(Java.Lang.ICharSequence source) : this(source?.ToString())
        {
            if (source is SpannableStringInternal spanned)
                spans.AddRange(spanned.AllSpans);
        }

        protected override string Text => text.ToString();

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags) => SetSpanInternal(what, start, end, flags);

        public void RemoveSpan(Java.Lang.Object what) => spans.RemoveAll(s => s.Span == what);

        public void ClearSpans() => spans.Clear();

        public SpannableStringBuilder Append(string value)
        {
            // Spans that end at the old end do not grow over the appended text, even with
            // inclusive flags, while Android stretches them.
            text.Append(value);
            return this;
        }

        public SpannableStringBuilder Append(char value)
        {
            text.Append(value);
            return this;
        }

        /// <summary>Appends the text, with its spans moved to where it lands.</summary>
        public SpannableStringBuilder Append(Java.Lang.ICharSequence value)
        {
            var offset = text.Length;
            text.Append(value?.ToString());
            if (value is SpannableStringInternal spanned)
                foreach (var s in spanned.AllSpans)
                    spans.Add((s.Span, s.Start + offset, s.End + offset, s.Flags));
            return this;
        }

        public SpannableStringBuilder Append(string value, Java.Lang.Object what, SpanTypes flags)
        {
            var start = text.Length;
            text.Append(value);
            SetSpan(what, start, text.Length, flags);
            return this;
        }

        public void Clear()
        {
            text.Clear();
            spans.Clear();
        }
    }

    public partial class SpannableStringInternal
    {
        internal IEnumerable<(Java.Lang.Object Span, int Start, int End, SpanTypes Flags)> AllSpans => spans;
    }

    public partial interface IEditable : ISpannable
    {
    }
}
