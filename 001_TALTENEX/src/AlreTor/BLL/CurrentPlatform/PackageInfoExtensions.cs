/*
 * Reads the app's version name and version code from a PackageInfo, picking the version code
 * property by the running Android version.
 */
using System;
using Android.Content.PM;
using Android.OS;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class PackageInfoExtensions
    {
        public static string GetAndroidVersionName(this PackageInfo packageInfo)
        {
            return packageInfo.VersionName;
        }

        public static Int32 GetAndroidVersionCode(this PackageInfo packageInfo)
        {
            // From Android 9 the long code is narrowed to Int32 through ToInt; older devices read
            // the int VersionCode.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.P)
            {
                // The call here is safe because the device installed on is >= 9.0
                return packageInfo.LongVersionCode.ToInt();
            }

            return packageInfo.VersionCode;
        }
    }
}
