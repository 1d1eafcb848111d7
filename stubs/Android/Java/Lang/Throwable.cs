// Plain Android stand-in (stubs/): the root of Java's exceptions, a .NET exception as in .NET Android.
namespace Java.Lang
{
    public partial class Throwable : System.Exception
    {
        public Throwable() { }

        public Throwable(string message) : base(message) { }
    }
}
