// Plain Android stand-in (stubs/): android.util.Base64 (Default ends with a line break, as on Android).
namespace Android.Util
{
    public partial class Base64 : Java.Lang.Object
    {
        public static string EncodeToString(byte[] input, Base64Flags flags)
        {
            var text = System.Convert.ToBase64String(input);
            if (flags.HasFlag(Base64Flags.UrlSafe))
                text = text.Replace('+', '-').Replace('/', '_');
            if (flags.HasFlag(Base64Flags.NoPadding))
                text = text.TrimEnd('=');
            // Android's Default also breaks every 76 characters and honours Crlf; not here.
            return flags.HasFlag(Base64Flags.NoWrap) ? text : text + "\n";
        }
    }

    [System.Flags]
    public enum Base64Flags
    {
        Default = 0,
        NoPadding = 1,
        NoWrap = 2,
        Crlf = 4,
        UrlSafe = 8,
        NoClose = 16
    }
}
