// Plain stand-in (stubs/) for Firebase messaging: the service that gets push messages (the host hands it one), and the message with its data and notification.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public partial class FirebaseMessagingService : global::Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage p0) { }

        public virtual void OnNewToken(string p0) { }
    }

    public partial class RemoteMessage : Java.Lang.Object
    {
        readonly Notification notification;

        public RemoteMessage(IDictionary<string, string> data, Notification notification = null)
        {
            Data = data ?? new Dictionary<string, string>();
            this.notification = notification;
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => notification;

        public override string ToString() => "RemoteMessage(" + string.Join(", ", Data) + ")";

        public partial class Notification : Java.Lang.Object
        {
            public Notification(string title, string body) { Title = title; Body = body; }

            public string Title { get; }

            public string Body { get; }
        }
    }
}

namespace Firebase
{
    public partial class FirebaseApp : Java.Lang.Object
    {
        static FirebaseApp instance;

        public static FirebaseApp Instance => instance;

        public static FirebaseApp InitializeApp(global::Android.Content.Context context) => instance ??= new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    /// <summary>The instance id service: no Firebase server here, so a token asked for is none (null).</summary>
    public partial class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token => null;

        public string GetToken(string authorizedEntity, string scope) => null;

        public void DeleteInstanceId() { }
    }
}
