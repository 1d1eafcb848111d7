/*
 * Receives Firebase Cloud Messaging events as an exported Android service. Incoming messages are
 * logged and handed to FCMMessageHandler together with the application context. Each new
 * registration token is saved to shared preferences, where later readers pick it up.
 */
using System;
using Android.App;
using Android.Gms.Maps;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using Firebase.Messaging;

namespace TALTENEX.Fodbold.Droid.AppLogic.UserNotification
{
    [Service(Exported = true), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FCMService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage p0)
        {
            System.Console.WriteLine("FCM -> FirebaseMessagingService.OnMessageReceived");

            // Handling is delegated in full, so message parsing and display are decided by
            // FCMMessageHandler rather than here.
            FCMMessageHandler.Handle(ApplicationContext, p0);
        }

        public override void OnNewToken(string p0)
        {
            base.OnNewToken(p0);
            // Each refresh overwrites the stored token under "welnevik_refreshed_token". Readers must
            // use the same key.
            StorageUtils.SharedPreferences.Write("welnevik_refreshed_token", p0);
            System.Console.WriteLine("FCM -> Refreshed token received");
        }
    }
}
