// Plain Android stand-in (stubs/): the stand-in device's build: Android 14 (API 34).
namespace Android.OS
{
    public partial class Build : Java.Lang.Object
    {
        public partial class VERSION_CODES : Java.Lang.Object { }

        public static string Manufacturer => "stand-in";

        public static string Model => "stand-in device";

        public static string Hardware => "stand-in";

        public static string Tags => "release-keys";

        public partial class VERSION : Java.Lang.Object
        {
            /// <summary>
            /// The API level is always 34 here, whatever device runs the code.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.UpsideDownCake;

            public static string Release => "14";
        }
    }

    public enum BuildVersionCodes
    {
        Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34
    }
}
