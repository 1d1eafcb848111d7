// Plain Android stand-in (stubs/): an intent keeps its action, data, type, flags, component and extras.
namespace Android.Content
{
    public partial class Intent : Java.Lang.Object
    {
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";

        readonly System.Collections.Generic.HashSet<string> categories = new System.Collections.Generic.HashSet<string>();

        public System.Collections.Generic.ICollection<string> Categories => categories;

        public Intent AddCategory(string category)
        {
            categories.Add(category);
            return this;
        }

        public bool HasCategory(string category) => categories.Contains(category);

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        /// <summary>This intent's extras become a copy of the other intent's.</summary>
        public Intent ReplaceExtras(Intent src)
        {
            Extras = null;
            if (src?.Extras != null)
                foreach (var key in src.Extras.KeySet())
                    EnsureExtras().Put(key, src.Extras.Get(key));
            return this;
        }

        public Intent PutExtra(string name, Android.OS.IParcelable value)
        {
            EnsureExtras().Put(name, value);
            return this;
        }

        public Intent PutExtra(string name, Android.Net.Uri value)
        {
            EnsureExtras().Put(name, value);
            return this;
        }

        /// <summary>
        /// Categories and Target are not copied, unlike Android's copy constructor, which keeps the
        /// categories.
        /// </summary>
        public Intent(Intent original)
        {
            Action = original.Action;
            Data = original.Data;
            Type = original.Type;
            Flags = original.Flags;
            Component = original.Component;
            Package = original.Package;
            if (original.Extras != null)
                foreach (var key in original.Extras.KeySet())
                    EnsureExtras().Put(key, original.Extras.Get(key));
        }

        Android.OS.Bundle EnsureExtras() => Extras ??= new Android.OS.Bundle();

        public bool HasExtra(string name) => Extras?.ContainsKey(name) ?? false;

        public void RemoveExtra(string name) => Extras?.Remove(name);

        public Intent PutExtra(string name, string[] value)
        {
            EnsureExtras().PutStringArray(name, value);
            return this;
        }

        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) : this(action) { Data = uri; }

        public Intent(Context packageContext, System.Type type) { Component = new ComponentName(packageContext, type); }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; private set; }

        public string Type { get; private set; }

        public ActivityFlags Flags { get; private set; }

        public ComponentName Component { get; private set; }

        public Android.OS.Bundle Extras { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            // Android's setData also clears the type and setType clears the data; here each leaves
            // the other as it is.
            Data = data;
            return this;
        }

        public string Package { get; private set; }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent SetComponent(ComponentName component)
        {
            Component = component;
            return this;
        }

        public Intent PutExtra(string name, bool value)
        {
            EnsureExtras().PutBoolean(name, value);
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            EnsureExtras().PutInt(name, value);
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            (Extras ??= new Android.OS.Bundle()).PutString(name, value);
            return this;
        }

        public string GetStringExtra(string name) => Extras?.GetString(name);

        public int GetIntExtra(string name, int defaultValue) => Extras != null && Extras.ContainsKey(name) && Extras.Get(name) is int value ? value : defaultValue;

        /// <summary>A chooser intent carrying the target intent and the title.</summary>
        public static Intent CreateChooser(Intent target, string title)
        {
            // The target is kept in Target, not under ExtraIntent in the extras as on Android, so
            // reading that extra finds nothing.
            var chooser = new Intent(ActionChooser) { Target = target };
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent Target { get; private set; }
    }

    public partial class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        /// <summary>
        /// Uses the .NET full type name, not the Java class name that Android registers for the
        /// type; PendingIntent.Send looks types up by this name.
        /// </summary>
        public ComponentName(Context pkg, System.Type cls) : this(pkg?.PackageName, cls.FullName) { }

        public string PackageName { get; }

        public string ClassName { get; }
    }

    [System.Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        GrantWriteUriPermission = 0x2,
        NoHistory = 0x40000000,
        SingleTop = 0x20000000,
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        ReorderToFront = 0x00020000,
        NoAnimation = 0x00010000,
        ClearTask = 0x00008000,
    }
}
