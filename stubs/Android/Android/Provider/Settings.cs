// Plain Android stand-in (stubs/): the system settings (none is set on the stand-in device) and the
// media store's intent names.
namespace Android.Provider
{
    public sealed partial class Settings
    {
        public sealed partial class System
        {
            public static string GetString(Android.Content.ContentResolver resolver, string name) => null;
        }

        public sealed partial class Secure
        {
            public const string AndroidId = "android_id";

            public static string GetString(Android.Content.ContentResolver resolver, string name) => null;
        }
    }

    public sealed partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
