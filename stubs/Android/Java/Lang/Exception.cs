// Plain Android stand-in (stubs/): java.lang.Exception.
namespace Java.Lang
{
    public partial class Exception : Throwable
    {
        public Exception() { }

        public Exception(string message) : base(message) { }
    }
}
