// Plain Android stand-in (stubs/): the device's default sounds, named by a settings uri.
namespace Android.Media
{
    public enum RingtoneType { Ringtone = 1, Notification = 2, Alarm = 4, All = 7 }

    public partial class RingtoneManager : Java.Lang.Object
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type)
            => Android.Net.Uri.Parse(type switch
            {
                RingtoneType.Ringtone => "content://settings/system/ringtone",
                RingtoneType.Alarm => "content://settings/system/alarm_alert",
                _ => "content://settings/system/notification_sound",
            });
    }
}
