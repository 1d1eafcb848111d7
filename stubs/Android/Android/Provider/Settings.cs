// Plain Android stand-in (stubs/): the settings (the secure ones hold the device's id) and the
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

            static readonly global::System.Collections.Generic.Dictionary<string, string> values = new global::System.Collections.Generic.Dictionary<string, string>
            {
                // A device's own id: 64 random bits in hex, made once for this stand-in device.
                [AndroidId] = global::System.Random.Shared.NextInt64().ToString("x16"),
            };

            public static string GetString(Android.Content.ContentResolver resolver, string name)
                => values.TryGetValue(name, out var value) ? value : null;
        }
    }

    public sealed partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ActionVideoCapture = "android.media.action.VIDEO_CAPTURE";
        public const string ExtraOutput = "output";
    }
}
