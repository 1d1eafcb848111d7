using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using ReactiveUI;
using System.Reactive.Concurrency;
using AlreTor.BLL.Messaging;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.Timing;
using AlreTor.BLL.Utilities;
using AlreTor.BLL.RxUI;
using static AlreTor.BLL.RxUI.RxInteraction;

namespace AlreTor.BLL.ViewModels
{
    public class ReactiveViewModelBase : ReactiveObject
    {
        public ReactiveViewModelBase()
        {
            // Each instance gets its own GUID string. The viewContext constructor chains to this
            // one, so it gets an ID as well.
            this.RuntimeID = Guid.NewGuid().ToString();
        }
        public ReactiveViewModelBase(object viewContext) : this()
        {
            this.ViewContext = viewContext;
        }

        #region Properties
        private string viewTitle;
        public string ViewTitle
        {
            get => viewTitle;
            set => this.RaiseAndSetIfChanged(ref viewTitle, value);
        }

        private string viewSubtitle;
        public string ViewSubtitle
        {
            get => viewSubtitle;
            set => this.RaiseAndSetIfChanged(ref viewSubtitle, value);
        }

        private bool showBusy;
        public virtual bool IsBusy
        {
            get => showBusy;
            set
            {
                // Counts every assignment of true, even when IsBusy is already true, and does so
                // before the equality check. Only this setter changes BusyCount and it only goes
                // up, so it counts busy requests, not busy periods.
                if (value) this.BusyCount += 1;

                this.RaiseAndSetIfChanged(ref showBusy, value);
            }
        }
        public int BusyCount { get; private set; }

        private bool isViewVisible;
        /// <summary>
        /// Uses a plain field with no change notification, so WhenAnyValue observers will not see
        /// updates to this property.
        /// </summary>
        public bool IsViewVisible
        {
            get => isViewVisible;
            set => isViewVisible = value;
        }

        private TimeoutInfo serviceTimeout;
        private bool? localUserDidLogOut;
        private string networkMessage;
        private bool? uiRefreshTriggered;
        public bool ViewRendered { get; set; }
        private Exception thrownException;
        protected List<IDisposable> valueObservables = new List<IDisposable>();
        private HudMessageViewModel defaultIsBusyVOHudViewModel;
        private string noResultMessage;
        private List<AlertMessageInfo> alertMessageQueue = new List<AlertMessageInfo>();

        public bool? LocalUserDidLogOut
        {
            get => localUserDidLogOut;
            set => this.RaiseAndSetIfChanged(ref localUserDidLogOut, value);
        }
        public string NetworkMessage
        {
            get => networkMessage;
            set => this.RaiseAndSetIfChanged(ref networkMessage, value);
        }
        public bool? UIRefreshTriggered
        {
            get => uiRefreshTriggered;
            set => this.RaiseAndSetIfChanged(ref uiRefreshTriggered, value);
        }
        public string AppHelpIdentifier { get; set; }
        public string RuntimeID { get; set; }
        public object ViewContext { get; set; }
        /// <summary>
        /// MessageBus.Current is ReactiveUI's shared bus, so messages sent here reach every
        /// subscriber in the app, not just this view model.
        /// </summary>
        public IMessageBus RxMessageBus => MessageBus.Current;

        private ErrorInfo userContentError;
        public ErrorInfo UserContentError
        {
            get => userContentError;
            set => this.RaiseAndSetIfChanged(ref userContentError, value);
        }

        public Exception ThrownException
        {
            get => thrownException;
            // Writes to the console on every assignment, even when the value is unchanged and no
            // notification is raised.
            set
            {
                this.RaiseAndSetIfChanged(ref thrownException, value);
                Console.WriteLine("BaseReactiveViewModel.ThrownException was set");
            }
        }

        public List<AlertMessageInfo> AlertMessageQueue
        {
            get => alertMessageQueue;
            set => this.RaiseAndSetIfChanged(ref alertMessageQueue, value);
        }

        public string NoResultMessage
        {
            get => noResultMessage;
            set => this.RaiseAndSetIfChanged(ref noResultMessage, value);
        }

        public UserMessageConfiguration UserMessageConfig { get; private set; }

        #endregion

        #region Protected
        /// <summary>
        /// Adds to the existing list in place. Only replacing the whole list through
        /// AlertMessageQueue raises a change notification, so subscribers to that property are not
        /// told about added items.
        /// </summary>
        protected void QueueAlertMessage(string caption, string message)
        {
            this.AlertMessageQueue.Add(new AlertMessageInfo(caption, message));
        }
        protected void QueueAlertMessage(string message)
        {
            this.AlertMessageQueue.Add(new AlertMessageInfo("", message));
        }
        protected void Signal(ref bool? property)
        {
            Signal(ref property, true);
        }
        /// <summary>
        /// Assigns signal and then null to the referenced variable, so it always ends as null. Only
        /// direct writes happen here, so no property-changed notification is raised.
        /// </summary>
        protected void Signal(ref bool? property, bool signal)
        {
            property = signal;
            property = null;
        }
        /// <summary>
        /// Pulses true and then null, each through RaiseAndSetIfChanged, so subscribers see a true
        /// value followed by null. Resting at null means the next call is a change again; if it
        /// stayed true, RaiseAndSetIfChanged would skip a repeat because the value is equal.
        /// </summary>
        protected void TriggerUIRefresh()
        {
            this.UIRefreshTriggered = true;
            this.UIRefreshTriggered = null;
        }

        protected List<IDisposable> ValueObservables => valueObservables;
        #endregion

        #region Public

        /// <summary>
        /// Captures SynchronizationContext.Current at call time, so call this on the UI thread. Rx
        /// ObserveOn throws if that context is null. The caller owns the returned subscription;
        /// adding it to ValueObservables lets CleanUp dispose it.
        /// </summary>
        public IDisposable DefaultIsBusyValueObservable()
        {
            //subscribe to the observable synchronisation context
            return this.WhenAnyValue(vm => vm.IsBusy)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    // WhenAnyValue emits the current value on subscribe. If IsBusy is false then,
                    // the hide branch runs with no HUD yet, which the null-conditional call
                    // tolerates.
                    if (x)
                    { //show busy

                        // Each true creates a new HUD and keeps only the latest reference, and
                        // that one is the HUD the hide branch dismisses.
                        this.defaultIsBusyVOHudViewModel = new HudMessageViewModel();
                        Command.ShowHudMessage(this.defaultIsBusyVOHudViewModel);
                        return;
                    }
                    //hide busy
                    this.defaultIsBusyVOHudViewModel?.Dismiss();
                });
        }

        /// <summary>
        /// Disposes first and then clears, so a second call finds an empty list and disposes
        /// nothing twice. The list itself is kept for reuse.
        /// </summary>
        public virtual void CleanUp()
        {
            this.valueObservables?.ForEach(x => x.Dispose());
            this.valueObservables?.Clear();
        }

        public virtual void ReportInternalStorage()
        {
            //Check internal storage
            var files = FileSystemUtils.GetFileTree(System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments));
            // A null or empty tree shows the "None" toast and returns before the summing loop.
            if (files.NullOrEmpty())
            {
                this.ShowToast("Interal storage Files: None");
                return;
            }

            // Totals SizeKb over all files, e.g. files of 120 and 380 KB give 500 before
            // formatting.
            long size = 0;
            foreach (var f in files)
            {
                size += f.SizeKb;
            }
            string info = $"Interal storage Files: {files.Length} / {size.ToReadableFileSize()}";
            this.ShowToast(info);
        }

        protected void ShowAlertDialog(string message)
        {
            Command.ShowAlertDialog(message);
        }
        protected void ShowAlertDialog(string message, string buttonTitle)
        {
            Command.ShowAlertDialog(message, buttonTitle);
        }
        protected void ShowAlertDialog(string message, string caption, string buttonTitle)
        {
            Command.ShowAlertDialog(message, caption, buttonTitle);
        }
        protected void ShowAlertDialog(string message, bool isCancelable)
        {
            Command.ShowAlertDialog(message, isCancelable);
        }
        protected void ShowAlertDialog(string message, string buttonTitle, bool isCancelable)
        {
            Command.ShowAlertDialog(message, buttonTitle, isCancelable);
        }
        protected void ShowAlertDialog(string message, string caption, string buttonTitle, bool isCancelable)
        {
            Command.ShowAlertDialog(message, caption, buttonTitle, isCancelable);
        }

        protected void ShowAlertDialogWithDevInfo(string message, string devInfo, string caption)
        {
            // Puts the message first, then two line breaks, then a framed DEV INFO block, and
            // always uses an "OK" button.
            Command.ShowAlertDialog($"{message}{ControlChars.NewLines(2)}-----------------\r\nDEV INFO\r\n-----------------\r\n{devInfo}", caption, "OK");
        }

        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message, bool isCancelable)
        {
            return await Command.AwaitAlertDialog(message, isCancelable);
        }
        /// <summary>
        /// Supplies "OK" as the button title when the caller gives only a caption.
        /// </summary>
        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message, string caption, bool isCancelable)
        {
            return await Command.AwaitAlertDialog(message, caption, "OK", isCancelable);
        }

        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message, string caption, string buttonTitle, bool isCancelable)
        {
            return await Command.AwaitAlertDialog(message, caption, buttonTitle, isCancelable);
        }

        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message)
        {
            return await Command.AwaitAlertDialog(message);
        }
        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message, string caption)
        {
            return await Command.AwaitAlertDialog(message, caption, "OK");
        }
        protected async Task<Command.RecoveryOption> AwaitAlertDialog(string message, string caption, string buttonTitle)
        {
            return await Command.AwaitAlertDialog(message, caption, buttonTitle);
        }


        protected void ShowConfirmationDialog(string message, Command recoveryOption1, Command recoveryOption2)
        {
            Command.ShowConfirmationDialog(message, recoveryOption1, recoveryOption2);
        }

        protected void ShowConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2)
        {
            Command.ShowConfirmationDialog(message, caption, recoveryOption1, recoveryOption2);
        }

        protected void ShowConfirmationDialog(string message, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
        {
            Command.ShowConfirmationDialog(message, isCancelable, recoveryOption1, recoveryOption2);
        }

        protected void ShowConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
        {
            Command.ShowConfirmationDialog(message, caption, isCancelable, recoveryOption1, recoveryOption2);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, Command recoveryOption1, Command recoveryOption2)
        {
            return await Command.AwaitConfirmationDialog(message, recoveryOption1, recoveryOption2);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2)
        {
            return await Command.AwaitConfirmationDialog(message, caption, recoveryOption1, recoveryOption2);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, string caption, Command recoveryOption1, Command recoveryOption2, Command recoveryOption3)
        {
            return await Command.AwaitConfirmationDialog(message, caption, recoveryOption1, recoveryOption2, recoveryOption3);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
        {
            return await Command.AwaitConfirmationDialog(message, isCancelable, recoveryOption1, recoveryOption2);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2)
        {
            return await Command.AwaitConfirmationDialog(message, caption, isCancelable, recoveryOption1, recoveryOption2);
        }

        protected async Task<Command.RecoveryOption> AwaitConfirmationDialog(string message, string caption, bool isCancelable, Command recoveryOption1, Command recoveryOption2, Command recoveryOption3)
        {
            return await Command.AwaitConfirmationDialog(message, caption, isCancelable, recoveryOption1, recoveryOption2, recoveryOption3);
        }

        protected void ShowHudSpinner()
        {
            Command.ShowHudSpinner();
        }

        protected void ShowHudSpinner(string message)
        {
            Command.ShowHudSpinner(message);
        }

        /// <summary>
        /// The busy spinner while a page loads. The page shows it as the HUD spinner; the alignment
        /// says where the page would rather have it.
        /// </summary>
        protected void ShowSpinner(Alignment alignment)
        {
            Command.ShowHudSpinner();
        }

        protected void DismissSpinner()
        {
            Command.DismissHud();
        }

        /// <summary>
        /// Returns the HUD so the caller can dismiss this particular spinner later instead of any
        /// HUD that happens to be showing.
        /// </summary>
        protected HudMessageViewModel StartHudSpinner()
        {
            var msgVO = new HudMessageViewModel(isSpinner: true);
            Command.ShowHudMessage(msgVO);

            return msgVO;
        }

        protected HudMessageViewModel StartHudSpinner(string message)
        {
            var msgVO = new HudMessageViewModel(message: message, isSpinner: true);
            Command.ShowHudMessage(msgVO);

            return msgVO;
        }

        protected void ShowHudSuccess()
        {
            Command.ShowHudSuccess();
        }

        protected void ShowHudSuccess(string message)
        {
            Command.ShowHudSuccess(message);
        }

        protected void ShowHudFailure()
        {
            Command.ShowHudFailure();
        }

        protected void ShowHudFailure(string message)
        {
            Command.ShowHudFailure(message);
        }

        protected void DismissHud()
        {
            Command.DismissHud();
        }

        protected void ShowToast(string message)
        {
            Command.ShowToast(message);
        }

        /// <summary>
        /// Shows the toast only when Global.IsDevDebug is true; otherwise the call does nothing.
        /// </summary>
        protected void ShowDebugToast(string message)
        {
            if (Global.IsDevDebug)
            {
                ShowToast(message);
            }
        }
        #endregion
    }
}
