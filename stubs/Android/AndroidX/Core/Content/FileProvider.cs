// Plain stand-in (stubs/) for AndroidX Core's FileProvider: a file's content URI under the
// provider's authority.
namespace AndroidX.Core.Content
{
    public partial class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Android.Content.Context context, string authority, Java.IO.File file)
            => Android.Net.Uri.Parse("content://" + authority + "/files/" + System.Uri.EscapeDataString(file.Name));
    }
}
