// Plain Android stand-in (stubs/): java.lang.System, on this machine's clock.
namespace Java.Lang
{
    public static partial class JavaSystem
    {
        public static long CurrentTimeMillis() => System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public partial class InterruptedException : Exception
    {
        public InterruptedException() { }

        public InterruptedException(string message) : base(message) { }
    }
}
