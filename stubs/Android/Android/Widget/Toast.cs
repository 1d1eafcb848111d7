// Plain Android stand-in (stubs/): a toast message. Shown toasts are kept, newest last, so the
// host can print them.
using System.Collections.Generic;

namespace Android.Widget
{
    public partial class Toast : Java.Lang.Object
    {
        Toast(Android.Content.Context context, string text, ToastLength duration)
        {
            Context = context;
            Text = text;
            Duration = duration;
        }

        public static List<Toast> Shown { get; } = new List<Toast>();

        public Android.Content.Context Context { get; }

        public string Text { get; private set; }

        public ToastLength Duration { get; set; }

        public Android.Views.GravityFlags Gravity { get; private set; }

        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast(context, text, duration);

        public static Toast MakeText(Android.Content.Context context, Java.Lang.ICharSequence text, ToastLength duration) => new Toast(context, text?.ToString(), duration);

        public static Toast MakeText(Android.Content.Context context, int resId, ToastLength duration) => new Toast(context, context.GetString(resId), duration);

        public void SetText(string text) => Text = text;

        /// <summary>
        /// The x and y offsets are ignored, unlike Android, which places the toast by them.
        /// </summary>
        public void SetGravity(Android.Views.GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;

        /// <summary>
        /// A shown toast stays in Shown until it is cancelled, because it never times out here as
        /// it does on Android.
        /// </summary>
        public void Show()
        {
            lock (Shown)
                Shown.Add(this);
        }

        public void Cancel()
        {
            lock (Shown)
                Shown.Remove(this);
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1,
    }
}
