// Plain Android stand-in (stubs/): the app's resources. Identifiers and strings come from the app's
// resource table (ResourceTable); the system's dimensions are the stand-in device's.
using System.Collections.Generic;

namespace Android.Content.Res
{
    public partial class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();

        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>The stand-in device's system dimensions, in dip.</summary>
        static readonly Dictionary<string, int> systemDimens = new Dictionary<string, int>
        {
            ["status_bar_height"] = 24,
            ["navigation_bar_height"] = 48,
        };

        static readonly List<string> systemNames = new List<string>();

        /// <summary>
        /// The "android" package's dimensions get ids of their own here; other names are looked
        /// up in the app's resource table by type and name (0 when there is none).
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage == "android")
            {
                if (defType != "dimen" || !systemDimens.ContainsKey(name))
                    return 0;
                if (!systemNames.Contains(name))
                    systemNames.Add(name);
                return 0x01050000 + systemNames.IndexOf(name) + 1;
            }
            return ResourceTable.GetId(defType, name);
        }

        public int GetDimensionPixelSize(int id)
        {
            var index = id - 0x01050000 - 1;
            if (index >= 0 && index < systemNames.Count)
                return (int)(systemDimens[systemNames[index]] * DisplayMetrics.Density + 0.5f);
            throw new NotFoundException("Resource ID #0x" + id.ToString("x"));
        }

        static readonly Dictionary<int, string> systemStrings = new Dictionary<int, string>
        {
            [Android.Resource.String.Ok] = "OK",
            [Android.Resource.String.Cancel] = "Cancel",
            [Android.Resource.String.Yes] = "Yes",
            [Android.Resource.String.No] = "No",
        };

        /// <summary>The platform's own strings, then the app's values/strings.xml.</summary>
        public string GetString(int id)
            => systemStrings.TryGetValue(id, out var text) ? text
            : ResourceTable.GetString(ResourceTable.GetName("string", id)) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        public partial class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }
}
