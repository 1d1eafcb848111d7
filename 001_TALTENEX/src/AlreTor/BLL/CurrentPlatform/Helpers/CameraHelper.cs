using System;
using Android.App;

namespace AlreTor.BLL.CurrentPlatform.Helpers
{
    /// <summary>
    /// Opens the camera for an activity: the launch runs once the camera permission is granted
    /// (at once when it already is), and not at all when it is denied.
    /// </summary>
    public class CameraHelper
    {
        readonly Activity activity;

        public CameraHelper(Activity activity)
        {
            this.activity = activity;
        }

        public void LaunchCamera(Action launch)
        {
            var permissions = PermissionHelper.Instance;
            permissions.Request(activity, Android.Manifest.Permission.Camera, permissions.GetPermissionRationale(Android.Manifest.Permission.Camera), PermissionHelper.RequestCodes.Camera, launch, null);
        }
    }
}
