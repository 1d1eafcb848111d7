// Plain Android stand-in (stubs/): notifications. The notification manager keeps each posted notification
// (the host can show them and tap one); a pending intent, when sent, starts its activity or hands its intent
// to a new instance of its receiver.
using System.Collections.Generic;

namespace Android.App
{
    public partial class Notification : Java.Lang.Object
    {
        public string ChannelId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public int SmallIcon { get; set; }
        public Android.Graphics.Bitmap LargeIcon { get; set; }
        public bool AutoCancel { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public Android.Net.Uri Sound { get; set; }
        public List<(int Icon, string Title, PendingIntent Intent)> Actions { get; } = new List<(int, string, PendingIntent)>();
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public partial class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public partial class NotificationManager : Java.Lang.Object
    {
        readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();

        /// <summary>The posted notifications by id, in the order last posted.</summary>
        public Dictionary<int, Notification> Posted { get; } = new Dictionary<int, Notification>();

        /// <summary>
        /// Always true, whatever the user's settings, unlike Android.
        /// </summary>
        public bool AreNotificationsEnabled() => true;

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // Replaces a same-id channel outright; Android keeps the existing channel's
            // importance.
            lock (channels)
                channels[channel.Id] = channel;
        }

        public void Notify(int id, Notification notification)
        {
            lock (Posted)
            {
                Posted.Remove(id);
                Posted[id] = notification;
            }
        }

        public void Cancel(int id)
        {
            lock (Posted)
                Posted.Remove(id);
        }
    }

    [System.Flags]
    public enum PendingIntentFlags { OneShot = 1073741824, NoCreate = 536870912, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864, Mutable = 33554432 }

    public sealed partial class PendingIntent : Java.Lang.Object
    {
        enum Kind { Activity, Broadcast }

        readonly Kind kind;

        PendingIntent(Android.Content.Context context, Kind kind, Android.Content.Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            this.kind = kind;
            Intent = intent;
            Flags = flags;
        }

        public Android.Content.Context Context { get; }
        public Android.Content.Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// The request code is ignored and the flags are only stored, so NoCreate never gives null
        /// and UpdateCurrent changes no earlier intent, unlike Android.
        /// </summary>
        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, Kind.Activity, intent, flags);

        public static PendingIntent GetBroadcast(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags)
            => new PendingIntent(context, Kind.Broadcast, intent, flags);

        /// <summary>What the system does with the intent: an activity is started, a broadcast goes to a new receiver of the named class.</summary>
        public void Send()
        {
            // Runs in-process at once; a broadcast reaches only a new receiver of the intent's
            // component class, so one without a component reaches nobody.
            if (kind == Kind.Activity)
            {
                Context.StartActivity(Intent);
            }
            else if (kind == Kind.Broadcast && Intent?.Component?.ClassName is string cls)
            {
                System.Type type = null;
                foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
                    if ((type = asm.GetType(cls)) != null)
                        break;
                if (type != null && System.Activator.CreateInstance(type) is Android.Content.BroadcastReceiver receiver)
                    receiver.OnReceive(Context, Intent);
            }
        }
    }
}
