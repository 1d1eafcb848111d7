// Plain Android stand-in (stubs/): java.lang.IllegalStateException, IllegalArgumentException and IndexOutOfBoundsException.
namespace Java.Lang
{
    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message, Throwable cause) : base(message, cause) { }

        public IllegalStateException() { }

        public IllegalStateException(string message) : base(message) { }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }

        public IllegalArgumentException(string message) : base(message) { }
    }
}

namespace Java.Lang
{
    public partial class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException() { }

        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}
