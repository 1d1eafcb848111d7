// Plain Android stand-in (stubs/): a dialog window. Show runs its create and start steps once and
// marks it showing; dismiss ends it and tells its listeners.
using System;

namespace Android.App
{
    public partial class Dialog : Java.Lang.Object, Android.Content.IDialogInterface
    {
        public System.Collections.Generic.HashSet<int> RequestedWindowFeatures { get; } = new System.Collections.Generic.HashSet<int>();

        public bool RequestWindowFeature(int featureId)
        {
            RequestedWindowFeatures.Add(featureId);
            // Only records the feature and always reports success; Android throws once content has
            // been added.
            return true;
        }

        /// <summary>A touch goes to the content view first; if it does not take it, to the dialog.</summary>
        public virtual bool DispatchTouchEvent(Android.Views.MotionEvent ev)
            => (ContentView?.DispatchTouchEvent(ev) ?? false) || OnTouchEvent(ev);

        /// <summary>
        /// Always returns false, so a touch outside never cancels the dialog here, even after
        /// SetCanceledOnTouchOutside(true), unlike Android.
        /// </summary>
        public virtual bool OnTouchEvent(Android.Views.MotionEvent e) => false;

        /// <summary>Back cancels a cancelable dialog.</summary>
        public virtual void OnBackPressed()
        {
            if (Cancelable)
                Cancel();
        }

        public Dialog(Android.Content.Context context, bool cancelable, EventHandler cancelHandler) : this(context)
        {
            Cancelable = cancelable;
            if (cancelHandler != null)
                CancelEvent += cancelHandler;
        }

        protected Dialog(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        bool created;

        public Dialog(Android.Content.Context context) { Context = context; }

        public Dialog(Android.Content.Context context, int themeResId) : this(context) { ThemeResId = themeResId; }

        public Android.Content.Context Context { get; }

        public int ThemeResId { get; }

        public bool IsShowing { get; private set; }

        public bool Cancelable { get; private set; } = true;

        public Android.Views.View ContentView { get; private set; }

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        public Dialog(Android.Content.Context context, bool cancelable, Android.Content.IDialogInterfaceOnCancelListener cancelListener) : this(context)
        {
            Cancelable = cancelable;
            if (cancelListener != null)
                CancelEvent += (s, e) => cancelListener.OnCancel(this);
        }

        /// <summary>
        /// Each call adds a listener rather than replacing the one before, and null clears nothing,
        /// unlike Android.
        /// </summary>
        public void SetOnDismissListener(Android.Content.IDialogInterfaceOnDismissListener listener)
        {
            if (listener != null)
                DismissEvent += (s, e) => listener.OnDismiss(this);
        }

        public void SetOnCancelListener(Android.Content.IDialogInterfaceOnCancelListener listener)
        {
            if (listener != null)
                CancelEvent += (s, e) => listener.OnCancel(this);
        }

        public void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;

        public bool CanceledOnTouchOutside { get; private set; }

        public event EventHandler ShowEvent;

        public event EventHandler DismissEvent;

        public event EventHandler CancelEvent;

        public virtual void SetContentView(Android.Views.View view) => ContentView = view;

        readonly System.Collections.Generic.List<Android.Views.View> addedContentViews = new System.Collections.Generic.List<Android.Views.View>();

        /// <summary>Views added to the window beside the content view, in order.</summary>
        public System.Collections.Generic.IReadOnlyList<Android.Views.View> AddedContentViews => addedContentViews;

        public virtual void AddContentView(Android.Views.View view, Android.Views.ViewGroup.LayoutParams @params)
        {
            view.LayoutParameters = @params;
            if (ContentView == null)
            {
                SetContentView(view);
                return;
            }
            addedContentViews.Add(view);
            if (IsShowing)
                view.DispatchAttachedToWindow();
        }

        public virtual void SetCancelable(bool flag) => Cancelable = flag;

        static readonly System.Collections.Generic.List<Dialog> showing = new System.Collections.Generic.List<Dialog>();

        /// <summary>The dialogs on the screen, the topmost last.</summary>
        public static System.Collections.Generic.IReadOnlyList<Dialog> Showing => showing;

        public virtual void Show()
        {
            if (IsShowing)
                return;
            showing.Add(this);
            if (!created)
            {
                created = true;
                OnCreate(null);
            }
            IsShowing = true;
            OnStart();
            ContentView?.DispatchAttachedToWindow();
            foreach (var view in addedContentViews)
                view.DispatchAttachedToWindow();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            showing.Remove(this);
            OnStop();
            // Dismiss and cancel listeners run at once on the calling thread, whereas Android
            // posts them to the dialog's handler.
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnStop() { }
    }
}
