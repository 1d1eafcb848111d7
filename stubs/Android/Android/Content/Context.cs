// Plain Android stand-in (stubs/): the app's context, the root of Application and Activity.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        /// <summary>The app's cache folder (Essentials' cache folder here).</summary>
        public virtual Java.IO.File CacheDir => new Java.IO.File(Microsoft.Maui.Storage.FileSystem.CacheDirectory);

        /// <summary>The app's folder on shared storage: here a folder beside the app data folder, made when asked for.</summary>
        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var dir = new Java.IO.File(System.IO.Path.Combine(Microsoft.Maui.Storage.FileSystem.AppDataDirectory, "external", type ?? ""));
            dir.Mkdirs();
            return dir;
        }

        static readonly Android.Content.Res.AssetManager assets = new Android.Content.Res.AssetManager();

        /// <summary>The app's assets: the app ships none here.</summary>
        public virtual Android.Content.Res.AssetManager Assets => assets;

        /// <summary>The app's private files folder (Essentials' app data folder here).</summary>
        public virtual Java.IO.File FilesDir => new Java.IO.File(Microsoft.Maui.Storage.FileSystem.AppDataDirectory);

        /// <summary>No theme or layout attributes here: the array holds none of the asked values.</summary>
        public Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs)
            => new Android.Content.Res.TypedArray(attrs);

        public Android.Content.Res.TypedArray ObtainStyledAttributes(int[] attrs) => new Android.Content.Res.TypedArray(attrs);
        protected Context() { }

        static readonly Android.Content.Res.Resources appResources = new Android.Content.Res.Resources();

        /// <summary>One set of resources for the whole app.</summary>
        public virtual Android.Content.Res.Resources Resources => appResources;

        static readonly ContentResolver contentResolver = new ContentResolver();

        public virtual ContentResolver ContentResolver => contentResolver;

        public virtual string PackageName => "dk.taltenex.fodbold";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>Starts the intent's activity on the stand-in device's activity stack.</summary>
        public virtual void StartActivity(Intent intent) => Android.App.ActivityStack.Start(intent, -1);

        public string GetString(int resId) => Resources.GetString(resId);

        public const string ActivityService = "activity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string WifiService = "wifi";
        public const string VibratorService = "vibrator";
        public const string ConnectivityService = "connectivity";
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";

        static readonly System.Collections.Generic.Dictionary<string, Java.Lang.Object> services = new System.Collections.Generic.Dictionary<string, Java.Lang.Object>();

        /// <summary>The stand-in device's services: the keyboard, the layout inflater, the activity manager, wifi and notifications (null for others).</summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            if (name == LayoutInflaterService)
                return Android.Views.LayoutInflater.From(this);
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    service = name switch
                    {
                        InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                        ActivityService => new Android.App.ActivityManager(),
                        WifiService => new Android.Net.Wifi.WifiManager(),
                        NotificationService => new Android.App.NotificationManager(),
                        _ => null,
                    };
                    if (service != null)
                        services[name] = service;
                }
                return service;
            }
        }

        Android.Content.PM.PackageManager packageManager;

        public virtual Android.Content.PM.PackageManager PackageManager => packageManager ??= new Android.Content.PM.PackageManager.Device(this);

        public virtual Android.Content.Res.Configuration Configuration => Resources.Configuration;

        protected Context(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
