// Plain Android stand-in (stubs/): the package manager knows only this app: its package info
// (version from the app's assembly), its launch intent; no other app or service is installed.
using System.Collections.Generic;

namespace Android.Content.PM
{
    public abstract partial class PackageManager : Java.Lang.Object
    {
        public abstract PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags);

        public abstract Intent GetLaunchIntentForPackage(string packageName);

        public abstract IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags);

        public abstract IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags);

        public abstract bool HasSystemFeature(string featureName);

        public const string FeatureCamera = "android.hardware.camera";

        public const string FeatureCameraAny = "android.hardware.camera.any";

        internal sealed partial class Device : PackageManager
        {
            readonly Context context;

            public Device(Context context) { this.context = context; }

            /// <summary>
            /// Version fields come from the entry assembly, not a manifest: version 2.3.1 gives
            /// name "2.3.1" and code 20301. Any package but this app's own throws, as an
            /// uninstalled one does on Android.
            /// </summary>
            public override PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
            {
                if (packageName != context.PackageName)
                    throw new NameNotFoundException(packageName);
                var version = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version ?? new System.Version(1, 0);
                return new PackageInfo
                {
                    PackageName = packageName,
                    VersionName = version.ToString(3),
                    LongVersionCode = version.Major * 10000 + version.Minor * 100 + System.Math.Max(0, version.Build),
                };
            }

            public override Intent GetLaunchIntentForPackage(string packageName)
                => packageName == context.PackageName ? new Intent(Intent.ActionMain).SetPackage(packageName) : null;

            /// <summary>
            /// Always empty here, whatever the intent; Android lists the matching installed
            /// components.
            /// </summary>
            public override IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();

            public override IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo>();

            /// <summary>
            /// Always false here, so even a camera check fails; Android reports the device's
            /// hardware.
            /// </summary>
            public override bool HasSystemFeature(string featureName) => false;
        }

        public partial class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    public partial class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }

        public string VersionName { get; set; }

        public long LongVersionCode { get; set; }

        [System.Obsolete("deprecated")]
        public int VersionCode => (int)LongVersionCode;

        public Signature[] Signatures { get; set; } = new Signature[0];
    }

    public partial class Signature : Java.Lang.Object
    {
        /// <summary>
        /// Always empty here; Android gives the signature's encoded bytes.
        /// </summary>
        public byte[] ToByteArray() => new byte[0];
    }

    public partial class ResolveInfo : Java.Lang.Object
    {
        public ServiceInfo ServiceInfo { get; set; }

        public ActivityInfo ActivityInfo { get; set; }
    }

    public partial class PackageItemInfo : Java.Lang.Object
    {
        public string Name { get; set; }

        public string PackageName { get; set; }
    }

    public partial class ServiceInfo : PackageItemInfo
    {
    }

    public partial class ActivityInfo : PackageItemInfo
    {
    }

    [System.Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        Signatures = 64,
        MetaData = 128,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5,
        SensorLandscape = 6,
        FullSensor = 10,
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        Keyboard = 16,
        KeyboardHidden = 32,
        Touchscreen = 8,
        ScreenSize = 1024,
        UiMode = 512,
        Locale = 4,
        ScreenLayout = 256,
        SmallestScreenSize = 2048,
        Density = 4096,
    }
}
