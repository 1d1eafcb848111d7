/*
 * Exposes fixed key and notice-ID strings for map, analytics and consent services as read-only
 * static properties. Some services have one property for iOS and another for Android.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class ApiKeys
    {
        static bool IsTest => Global.AppVersion.IsDevelopment;

        public static string GoogleMapsServerApiKey => "YOUR_GOOGLE_MAPS_SERVER_API_KEY";

        public static string GoogleMapsIosApiKey => "YOUR_GOOGLE_MAPS_IOS_API_KEY";

        public static string GoogleMapsAndroidApiKey => "YOUR_GOOGLE_MAPS_ANDROID_API_KEY";

        public static string FlurryIosKey => "YOUR_FLURRY_IOS_KEY";

        public static string FlurryAndroidApiKey => "YOUR_FLURRY_ANDROID_API_KEY";

        public static string DidomiCmpApiKey => "YOUR_DIDOMI_CMP_API_KEY";

        public static string DidomiNoticeId => "YOUR_DIDOMI_NOTICE_ID";
    }
}
