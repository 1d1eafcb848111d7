// Plain Android stand-in (stubs/): the device part of Microsoft.Maui.Essentials' FileSystem (its
// net10.0 build only throws). The app's folders are under the user's local app data, made if missing.
namespace Microsoft.Maui.Storage
{
    public static partial class FileSystem
    {
        static string Folder(string name)
        {
            var path = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create), "taltenex-device", name);
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        public static string AppDataDirectory => Folder("files");

        public static string CacheDirectory => Folder("cache");
    }
}
