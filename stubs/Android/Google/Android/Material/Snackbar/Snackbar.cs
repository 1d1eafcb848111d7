// Plain stand-in (stubs/) for Google's Material components: a snackbar message. Shown snackbars are
// kept, newest last; PerformAction runs its action, as a tap on its button would.
using System;
using System.Collections.Generic;

namespace Google.Android.Material.Snackbar
{
    public abstract partial class BaseTransientBottomBar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        public global::Android.Views.View View { get; protected set; }

        public int Duration { get; set; }
    }

    public sealed partial class Snackbar : BaseTransientBottomBar
    {
        Snackbar(global::Android.Views.View hostView, string text, int duration)
        {
            HostView = hostView;
            Text = text;
            Duration = duration;
            View = new global::Android.Widget.FrameLayout(hostView?.Context);
        }

        public static List<Snackbar> Shown { get; } = new List<Snackbar>();

        public global::Android.Views.View HostView { get; }

        public string Text { get; private set; }

        public string ActionText { get; private set; }

        Action<global::Android.Views.View> action;

        public static Snackbar Make(global::Android.Views.View view, string text, int duration) => new Snackbar(view, text, duration);

        public static Snackbar Make(global::Android.Views.View view, Java.Lang.ICharSequence text, int duration) => new Snackbar(view, text?.ToString(), duration);

        public Snackbar SetAction(string text, Action<global::Android.Views.View> clickHandler)
        {
            ActionText = text;
            action = clickHandler;
            return this;
        }

        /// <summary>
        /// The colour is ignored here; Material applies it to the action button.
        /// </summary>
        public Snackbar SetActionTextColor(global::Android.Graphics.Color color) => this;

        public Snackbar SetText(string message)
        {
            Text = message;
            return this;
        }

        /// <summary>
        /// Nothing appears on screen and Duration never ends it: it stays in Shown until Dismiss,
        /// unlike Material, which hides it once its duration has passed.
        /// </summary>
        public void Show()
        {
            lock (Shown)
                Shown.Add(this);
        }

        public void Dismiss()
        {
            lock (Shown)
                Shown.Remove(this);
        }

        public void PerformAction()
        {
            action?.Invoke(View);
            Dismiss();
        }
    }
}
