/*
 * Starts the video player activity with url, showSplash and startTime extras, built from either a
 * raw url or a VideoReference, and shows an alert if starting fails. DisableCookies and
 * RestoreCookies share the static s_acceptCookies. The first saves the WebView accept-cookie
 * setting and applies the app's setting for embedded video; the second writes the saved value
 * back. They must be called in that order. Calling Restore first applies the field's default of
 * false, and a second Disable saves the value that was already changed.
 */
using Android.Content;
using Android.Webkit;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.Droid.AppUI.Video;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class VideoUtils
    {
        static bool s_acceptCookies;

        public static void PlayVideoFromUrl (Context context, string url, bool showSplash)
        {
            // Delegates with a start time of 0.
            PlayVideoFromUrl (context, url, 0, showSplash);
        }

        public static void PlayVideoFromUrl (Context context, string url, int startTime, bool showSplash)
        {
            // Any exception while building or starting the intent is caught and shown as one
            // generic alert, with no detail.
            try {
                Intent intent = new Intent (context, typeof (VideoPlayerActivity));
                intent.PutExtra ("url", url);
                intent.PutExtra ("showSplash", showSplash);
                intent.PutExtra ("startTime", startTime);
                context.StartActivity (intent);
            } catch {
                DialogUtils.ShowAlert (context, "Video kan ikke afspilles", "Fejl");
            }
        }

        public static void PlayVideoFromReference (Context context, VideoReference reference, bool showSplash)
        {
            try {
                Intent intent = new Intent (context, typeof (VideoPlayerActivity));
                intent.PutExtra ("url", reference.ReferenceUrl);
                intent.PutExtra ("showSplash", showSplash);
                intent.PutExtra ("startTime", reference.StartTime);
                context.StartActivity (intent);
            } catch {
                DialogUtils.ShowAlert (context, "Video kan ikke afspilles", "Fejl");
            }
        }

        public static void DisableCookies ()
        {
            CookieManager cookieManager = CookieManager.Instance;
            s_acceptCookies = cookieManager.AcceptCookie ();

            cookieManager.SetAcceptCookie (GlobalApp.CookiesEnabledForYtVideo);
        }

        public static void RestoreCookies ()
        {
            CookieManager cookieManager = CookieManager.Instance;
            cookieManager.SetAcceptCookie (s_acceptCookies);
        }
    }
}
