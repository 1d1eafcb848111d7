// Plain Android stand-in (stubs/): .NET Android's helpers between strings and Java char sequences.
namespace Android.Runtime
{
    public static partial class CharSequence
    {
        public static Java.Lang.ICharSequence[] ArrayFromStringArray(string[] values)
            => values == null ? null : System.Array.ConvertAll(values, v => (Java.Lang.ICharSequence)new Java.Lang.String(v));
    }
}
