/*
 * Reads whether Android lets this app post notifications and passes that state on:
 * UpdateNotificationSettings reports it through NotificationViewModel's command and stores it as 1
 * or 0 in the local CoreSettings record.
 */
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class NotificationUtils
    {
        public static bool IsNotificationsEnabled
        {
            get
            {
                return AndroidX.Core.App.NotificationManagerCompat.From(Android.App.Application.Context).AreNotificationsEnabled();
            }
        }
        public static void UpdateNotificationSettings()
        {
            var notificationsEnabled = IsNotificationsEnabled ? 1 : 0;
            // ReactiveUI's Execute runs nothing until it is subscribed, hence the bare Subscribe.
            new NotificationViewModel().UpdateDeviceAcceptNotification.Execute(notificationsEnabled == 1).Subscribe();
            var coreSettings = BLL.DAL.SQLite.Entities.CoreSettings.Get();
            coreSettings.IsNotificationEnabled = notificationsEnabled;
            coreSettings.Save();
        }
    }
}
