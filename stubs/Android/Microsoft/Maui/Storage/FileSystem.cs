// Plain Android stand-in (stubs/): the device part of Microsoft.Maui.Essentials' FileSystem (its
// net10.0 build only throws). The app's folders are under the machine's local app data.
namespace Microsoft.Maui.Storage
{
    public static partial class FileSystem
    {
        static string Folder(string name)
        {
            var path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "taltenex-device", name);
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        public static string AppDataDirectory => Folder("files");

        public static string CacheDirectory => Folder("cache");
    }
}
