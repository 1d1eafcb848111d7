// Plain Android stand-in (stubs/): java.lang.IllegalStateException and IllegalArgumentException.
namespace Java.Lang
{
    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException() { }

        public IllegalStateException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }

        public IllegalArgumentException(string message) : base(message) { }
    }
}
