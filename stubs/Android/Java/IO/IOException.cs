// Plain Android stand-in (stubs/): java.io.IOException.
namespace Java.IO
{
    public partial class IOException : Java.Lang.Exception
    {
        public IOException() { }

        public IOException(string message) : base(message) { }
    }
}
