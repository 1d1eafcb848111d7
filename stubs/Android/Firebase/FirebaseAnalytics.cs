// Plain stand-in (stubs/) for the Firebase Analytics Android library: there is no analytics
// service here. Each logged event is kept in order, so that the host can show what was sent.
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public sealed partial class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Android.Content.Context context) => instance;

        public List<(string Name, Android.OS.Bundle Parameters)> LoggedEvents { get; } = new List<(string, Android.OS.Bundle)>();

        public void LogEvent(string name, Android.OS.Bundle parameters) => LoggedEvents.Add((name, parameters));
    }
}
