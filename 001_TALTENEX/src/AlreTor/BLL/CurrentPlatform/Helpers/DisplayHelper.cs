using Android.Content.Res;
using Android.Util;

namespace AlreTor.BLL.CurrentPlatform.Helpers
{
    /// <summary>
    /// The screen's measures: its display metrics (density for dip and sp conversions), its size in
    /// pixels and the heights of the system's status and navigation bars.
    /// </summary>
    public class DisplayHelper
    {
        public static DisplayHelper SharedInstance { get; } = new DisplayHelper();

        Android.Content.Context _context;

        /// <summary>From now on the shared instance measures with the given context's application.</summary>
        public static DisplayHelper CreateSharedInstance(Android.Content.Context context)
        {
            SharedInstance._context = context?.ApplicationContext ?? context;
            return SharedInstance;
        }

        /// <summary>The given or the app's resources once there is a context; the system's before.</summary>
        Resources Resources => _context?.Resources ?? SSLib.AppResources?.GetApplicationContext()?.Resources ?? Resources.System;

        public DisplayMetrics Metrics => Resources.DisplayMetrics;

        public System.Drawing.Size ScreenSize => new System.Drawing.Size(Metrics.WidthPixels, Metrics.HeightPixels);

        public int StatusBarHeight => GetSystemDimension("status_bar_height");

        public int SystemNavigationBarHeight => GetSystemDimension("navigation_bar_height");

        /// <summary>Rounded to the nearest pixel.</summary>
        public int GetPixelsFromDips(int dips)
        {
            return (int)System.Math.Round(TypedValue.ApplyDimension(ComplexUnitType.Dip, dips, Metrics));
        }

        /// <summary>0 where the system has no such dimension.</summary>
        int GetSystemDimension(string name)
        {
            var id = Resources.GetIdentifier(name, "dimen", "android");
            return id > 0 ? Resources.GetDimensionPixelSize(id) : 0;
        }
    }
}
