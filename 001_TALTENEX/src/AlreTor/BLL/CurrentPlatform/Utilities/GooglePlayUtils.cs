/*
 * Asks Google Play services whether it is usable on the device and returns a flag, a readable
 * message and the raw status code.
 */
#nullable disable
using Android.Content;
using Android.Gms.Common;

namespace AlreTor.BLL.CurrentPlatform.Utilities;

public static class GooglePlayUtils
{
  public static (bool success, string message, int code) IsPlayServicesAvailable(Context context)
  {
    bool playServicesAvailable = false;
    string str = null;
    int code = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(context);
    switch (code)
    {
      case ConnectionResult.Success:
        str = "Google Play Services is available.";
        playServicesAvailable = true;
        break;
      default:
        // Codes the user can resolve get the library's own error text; other codes get a fixed
        // unsupported-device message.
        str = !GoogleApiAvailability.Instance.IsUserResolvableError(code) ? "This device is not supported" : GoogleApiAvailability.Instance.GetErrorString(code);
        break;
    }
    return (playServicesAvailable, str, code);
  }
}
