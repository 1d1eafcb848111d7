// Plain Android stand-in (stubs/): java.io.FileNotFoundException.
namespace Java.IO
{
    public partial class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
