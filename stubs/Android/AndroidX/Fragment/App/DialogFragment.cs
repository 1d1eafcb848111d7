// Plain stand-in (stubs/) for AndroidX: a fragment shown as a dialog. Show adds it to the manager;
// its view goes into its dialog, which shows when the fragment starts and dismisses it when closed.
namespace AndroidX.Fragment.App
{
    public partial class DialogFragment : Fragment, Android.Content.IDialogInterfaceOnCancelListener, Android.Content.IDialogInterfaceOnDismissListener
    {
        public const int StyleNormal = 0;
        public const int StyleNoTitle = 1;
        public const int StyleNoFrame = 2;
        public const int StyleNoInput = 3;

        public DialogFragment() { }

        protected DialogFragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Android.App.Dialog Dialog { get; private set; }

        public bool ShowsDialog { get; set; } = true;

        /// <summary>
        /// Only read when the dialog is made; AndroidX also passes a later change to a dialog that
        /// already exists.
        /// </summary>
        public bool Cancelable { get; set; } = true;

        public int Theme { get; private set; }

        /// <summary>
        /// The style is ignored; AndroidX keeps it and, for StyleNoFrame and StyleNoInput, sets a
        /// panel theme when the theme given is zero.
        /// </summary>
        public void SetStyle(int style, int theme) => Theme = theme;

        internal void AttachDialogHost() { }

        /// <summary>Before its view is created (as the layout inflater is asked for), a dialog-shown fragment gets its dialog.</summary>
        internal void CreateDialog()
        {
            if (!ShowsDialog || Dialog != null)
                return;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            Dialog.DismissEvent += (s, e) => OnDismiss(Dialog);
            Dialog.CancelEvent += (s, e) => OnCancel(Dialog);
        }

        public virtual Android.App.Dialog OnCreateDialog(Android.OS.Bundle savedInstanceState) => new Android.App.Dialog(RequireContext(), Theme);

        public virtual void Show(FragmentManager manager, string tag)
        {
            ShowsDialog = true;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual void ShowNow(FragmentManager manager, string tag)
        {
            ShowsDialog = true;
            manager.BeginTransaction().Add(this, tag).CommitNow();
        }

        public override void OnStart()
        {
            base.OnStart();
            if (!ShowsDialog)
                return;
            CreateDialog();
            if (View != null && Dialog.ContentView == null)
                Dialog.SetContentView(View);
            Dialog.Show();
        }

        public virtual void Dismiss() => DismissInternal(false);

        public virtual void DismissAllowingStateLoss() => DismissInternal(true);

        bool dismissed;

        void DismissInternal(bool allowStateLoss)
        {
            if (dismissed)
                return;
            dismissed = true;
            Dialog?.Dismiss();
            FragmentManager?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public virtual void OnCancel(Android.Content.IDialogInterface dialog) { }

        public virtual void OnDismiss(Android.Content.IDialogInterface dialog)
        {
            if (!dismissed)
                DismissInternal(true);
        }
    }
}
