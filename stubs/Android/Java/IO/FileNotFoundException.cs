// Plain Android stand-in (stubs/): java.io.FileNotFoundException.
namespace Java.IO
{
    public partial class FileNotFoundException : Java.Lang.Exception
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
