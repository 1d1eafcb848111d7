// Plain Android stand-in (stubs/): java.io.File over the machine's own files.
namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public bool IsDirectory => System.IO.Directory.Exists(path);

        public bool IsFile => System.IO.File.Exists(path);

        /// <summary>The names of a folder's entries (null if this is no folder).</summary>
        public string[] List() => IsDirectory ? System.Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), p => System.IO.Path.GetFileName(p)) : null;

        /// <summary>The folder's entries; null when this is no folder.</summary>
        public File[] ListFiles() => IsDirectory ? System.Array.ConvertAll(System.IO.Directory.GetFileSystemEntries(path), p => new File(p)) : null;

        public bool Delete()
        {
            if (System.IO.Directory.Exists(path))
            {
                if (System.IO.Directory.GetFileSystemEntries(path).Length > 0)
                    return false;
                System.IO.Directory.Delete(path);
                return true;
            }
            if (!System.IO.File.Exists(path))
                return false;
            System.IO.File.Delete(path);
            return true;
        }

        public bool Mkdirs()
        {
            if (Exists())
                return false;
            System.IO.Directory.CreateDirectory(path);
            return true;
        }

        readonly string path;

        public File(string pathname) { path = pathname; }

        public File(string parent, string child) { path = System.IO.Path.Combine(parent, child); }

        public File(File parent, string child) : this(parent.path, child) { }

        public string AbsolutePath => System.IO.Path.GetFullPath(path);

        public string Path => path;

        public string Name => System.IO.Path.GetFileName(path);

        public bool Exists() => System.IO.File.Exists(path) || System.IO.Directory.Exists(path);

        /// <summary>
        /// Unlike java.io.File.mkdir, which returns false when the parent folder is missing,
        /// CreateDirectory here also makes any missing parents, and a failure throws instead of
        /// returning false.
        /// </summary>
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
