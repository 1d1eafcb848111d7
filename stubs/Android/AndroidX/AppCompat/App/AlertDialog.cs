// Plain stand-in (stubs/) for AndroidX: an alert dialog. Its content is a plain view tree (title,
// message, the custom view, a button per set button), so the host can show it and tap a button:
// a tapped button runs its handler and dismisses the dialog.
using System;
using System.Collections.Generic;
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public partial class AlertDialog : Android.App.Dialog
    {
        readonly Dictionary<int, Android.Widget.Button> buttons = new Dictionary<int, Android.Widget.Button>();

        protected AlertDialog(Context context) : base(context) { }

        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public Android.Views.View View { get; private set; }

        /// <summary>
        /// Only buttons that were set are created, and they exist from Create on, unlike AndroidX,
        /// which gives a hidden button for one that was not set once the dialog is shown and null
        /// before that.
        /// </summary>
        public Android.Widget.Button GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var button) ? button : null;

        /// <summary>
        /// This only stores the title, so a dialog already built keeps showing the old text, unlike
        /// AndroidX, which updates the shown title.
        /// </summary>
        public void SetTitle(string title) => Title = title;

        public void SetMessage(string message) => Message = message;

        public void SetView(Android.Views.View view) => View = view;

        void Build(Builder b)
        {
            Title = b.Title;
            Message = b.Message;
            View = b.View;
            SetCancelable(b.Cancelable);
            if (b.CancelListener != null)
                CancelEvent += (s, e) => b.CancelListener.OnCancel(this);
            if (b.DismissListener != null)
                DismissEvent += (s, e) => b.DismissListener.OnDismiss(this);
            var root = new Android.Widget.LinearLayout(Context) { Orientation = Android.Widget.Orientation.Vertical };
            if (Title != null)
                root.AddView(new Android.Widget.TextView(Context) { Text = Title });
            if (Message != null)
                root.AddView(new Android.Widget.TextView(Context) { Text = Message });
            if (View != null)
            {
                // A custom view that already has a parent is moved here, unlike Android, which
                // throws when such a view is added to the dialog.
                if (View.Parent is Android.Views.ViewGroup parent)
                    parent.RemoveView(View);
                root.AddView(View);
            }
            // Buttons are added in the order they were set, not in Android's fixed button-bar
            // order.
            foreach (var (which, text, handler) in b.Buttons)
            {
                var button = new Android.Widget.Button(Context) { Text = text };
                button.Click += (s, e) =>
                {
                    handler?.Invoke(this, new DialogClickEventArgs(which));
                    Dismiss();
                };
                buttons[which] = button;
                root.AddView(button);
            }
            SetContentView(root);
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int themeResId;

            public Builder(Context context) : this(context, 0) { }

            public Builder(Context context, int themeResId)
            {
                this.context = context;
                this.themeResId = themeResId;
            }

            public Context Context => context;

            internal string Title { get; private set; }

            internal string Message { get; private set; }

            internal Android.Views.View View { get; private set; }

            internal bool Cancelable { get; private set; } = true;

            internal IDialogInterfaceOnCancelListener CancelListener { get; private set; }

            internal IDialogInterfaceOnDismissListener DismissListener { get; private set; }

            internal List<(int Which, string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

            public Builder SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public Builder SetTitle(int titleId) => SetTitle(context.GetString(titleId));

            public Builder SetTitle(Java.Lang.ICharSequence title) => SetTitle(title?.ToString());

            public Builder SetMessage(string message)
            {
                Message = message;
                return this;
            }

            public Builder SetMessage(int messageId) => SetMessage(context.GetString(messageId));

            public Builder SetMessage(Java.Lang.ICharSequence message) => SetMessage(message?.ToString());

            public Builder SetView(Android.Views.View view)
            {
                View = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                Cancelable = cancelable;
                return this;
            }

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener)
            {
                CancelListener = listener;
                return this;
            }

            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener)
            {
                DismissListener = listener;
                return this;
            }

            Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                Buttons.RemoveAll(x => x.Which == which);
                Buttons.Add((which, text, handler));
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Positive, text, handler);

            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(textId), handler);

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Negative, text, handler);

            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(textId), handler);

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton((int)DialogButtonType.Neutral, text, handler);

            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(context.GetString(textId), handler);

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(context, themeResId);
                dialog.Build(this);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
