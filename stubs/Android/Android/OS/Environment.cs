// Plain Android stand-in (stubs/): the device's shared storage, a folder of this machine
// (TALTENEX_STORAGE, else a folder under the temp folder).
namespace Android.OS
{
    public static partial class Environment
    {
        public static string DirectoryPictures => "Pictures";

        static string Root => System.Environment.GetEnvironmentVariable("TALTENEX_STORAGE") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "taltenex-storage");

        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Root);

        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(Root, type);
    }
}
