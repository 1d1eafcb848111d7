// Plain Android stand-in (stubs/): the content providers of the stand-in device. There are none,
// so a query finds nothing (null, as Android answers for an unknown provider).
namespace Android.Content
{
    public partial class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
    }
}
