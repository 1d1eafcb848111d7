// Plain Android stand-in (stubs/): text with markup spans, each over a range of the text.
namespace Android.Text
{
    public partial interface ISpanned : Java.Lang.ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Java.Lang.Class type);

        int GetSpanStart(Java.Lang.Object tag);

        int GetSpanEnd(Java.Lang.Object tag);

        SpanTypes GetSpanFlags(Java.Lang.Object tag);

        int NextSpanTransition(int start, int limit, Java.Lang.Class type);
    }

    public partial interface ISpannable : ISpanned
    {
        void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags);

        void RemoveSpan(Java.Lang.Object what);
    }

    [System.Flags]
    public enum SpanTypes
    {
        Composing = 256,
        ExclusiveExclusive = 33,
        ExclusiveInclusive = 34,
        InclusiveExclusive = 17,
        InclusiveInclusive = 18,
        Intermediate = 512,
        MarkMark = 17,
        MarkPoint = 18,
        Paragraph = 51,
        PointMark = 33,
        PointPoint = 34,
        User = -16777216,
    }
}
