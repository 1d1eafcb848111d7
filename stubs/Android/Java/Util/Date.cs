// Plain Android stand-in (stubs/): java.util.Date, an instant in milliseconds since 1970-01-01 UTC.
namespace Java.Util
{
    public partial class Date : Java.Lang.Object
    {
        public Date() : this(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds())
        {
        }

        public Date(long milliseconds)
        {
            Time = milliseconds;
        }

        public long Time { get; set; }
    }
}
