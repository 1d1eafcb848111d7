// Plain stand-in (stubs/) for AndroidX Core: permission requests. The stand-in device grants
// nothing by itself: a request is answered at once, through the activity's result method, with
// what the device's user has granted (ContextCompat.Granted; none unless a test or the host step grant: grants one).
using System.Linq;

namespace AndroidX.Core.App
{
    public partial class ActivityCompat : Content.ContextCompat
    {
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
            => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Content.ContextCompat.CheckSelfPermission(activity, p)).ToArray());

        public static bool ShouldShowRequestPermissionRationale(Android.App.Activity activity, string permission) => false;
    }
}

namespace AndroidX.Core.Content
{
    public partial class ContextCompat : Java.Lang.Object
    {
        /// <summary>The permissions the device's user has granted: none unless a test or the host step grant: grants one.</summary>
        public static readonly System.Collections.Generic.HashSet<string> Granted = new();

        /// <summary>Only what the app was granted is granted.</summary>
        public static Android.Content.PM.Permission CheckSelfPermission(Android.Content.Context context, string permission)
            => Granted.Contains(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;

        public static Android.Graphics.Color GetColor(Android.Content.Context context, int id) => Android.Graphics.Color.Black;

        public static Android.Graphics.Drawables.Drawable GetDrawable(Android.Content.Context context, int id) => new Android.Graphics.Drawables.ColorDrawable();
    }
}
