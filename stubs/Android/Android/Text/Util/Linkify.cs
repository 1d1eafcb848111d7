// Plain Android stand-in (stubs/): which kinds of links a text view marks.
namespace Android.Text.Util
{
    [System.Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        MapAddresses = 8,
        All = 15,
    }
}
