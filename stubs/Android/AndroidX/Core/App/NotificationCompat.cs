// Plain stand-in (stubs/) for AndroidX's notification builder: it fills a plain notification with what is set on it.
namespace AndroidX.Core.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            readonly global::Android.App.Notification notification = new global::Android.App.Notification();

            public Builder(global::Android.Content.Context context, string channelId) { notification.ChannelId = channelId; }

            public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(global::Android.App.PendingIntent intent) { notification.ContentIntent = intent; return this; }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
            public Builder SetLargeIcon(global::Android.Graphics.Bitmap icon) { notification.LargeIcon = icon; return this; }
            public Builder SetSound(global::Android.Net.Uri sound) { notification.Sound = sound; return this; }
            public Builder SetChannelId(string channelId) { notification.ChannelId = channelId; return this; }
            /// <summary>
            /// The style is dropped, where the AndroidX builder applies it to the notification.
            /// </summary>
            public Builder SetStyle(Style style) { return this; }
            public Builder AddAction(Action action) { notification.Actions.Add((action.Icon, action.Title, action.ActionIntent)); return this; }
            /// <summary>
            /// Every call returns the one shared notification, so later setters also change
            /// notifications already built. The AndroidX builder makes a new one on each Build.
            /// </summary>
            public global::Android.App.Notification Build() => notification;
        }

        public abstract partial class Style : Java.Lang.Object
        {
        }

        public partial class BigPictureStyle : Style
        {
            public global::Android.Graphics.Bitmap Picture { get; private set; }
            public global::Android.Graphics.Bitmap LargeIcon { get; private set; }
            public BigPictureStyle BigPicture(global::Android.Graphics.Bitmap picture) { Picture = picture; return this; }
            public BigPictureStyle BigLargeIcon(global::Android.Graphics.Bitmap icon) { LargeIcon = icon; return this; }
        }

        public partial class Action : Java.Lang.Object
        {
            Action(int icon, string title, global::Android.App.PendingIntent intent) { Icon = icon; Title = title; ActionIntent = intent; }

            public int Icon { get; }
            public string Title { get; }
            public global::Android.App.PendingIntent ActionIntent { get; }

            public partial class Builder : Java.Lang.Object
            {
                readonly Action action;

                public Builder(int icon, string title, global::Android.App.PendingIntent intent) { action = new Action(icon, title, intent); }

                public Action Build() => action;
            }
        }
    }

    public partial class NotificationManagerCompat : Java.Lang.Object
    {
        readonly global::Android.Content.Context context;

        NotificationManagerCompat(global::Android.Content.Context context) { this.context = context; }

        public static NotificationManagerCompat From(global::Android.Content.Context context) => new NotificationManagerCompat(context);

        /// <summary>
        /// This always reports true, where AndroidX reflects whether the user or system has turned
        /// notifications off.
        /// </summary>
        public bool AreNotificationsEnabled() => true;
    }
}
