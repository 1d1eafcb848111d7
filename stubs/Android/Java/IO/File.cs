// Plain Android stand-in (stubs/): java.io.File over the machine's own files.
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        readonly string path;

        public File(string pathname) { path = pathname; }

        public File(string parent, string child) { path = System.IO.Path.Combine(parent, child); }

        public File(File parent, string child) : this(parent.path, child) { }

        public string AbsolutePath => System.IO.Path.GetFullPath(path);

        public string Path => path;

        public string Name => System.IO.Path.GetFileName(path);

        public bool Exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);

        public bool Mkdir()
        {
            if (Exists())
                return false;
            System.IO.Directory.CreateDirectory(path);
            return true;
        }

        public override string ToString() => path;
    }
}
