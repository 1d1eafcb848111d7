/*
 * Base fragment for the app's Android pages, which can run embedded or as a dialog. It tracks
 * lifecycle counts, keeps the activity window's soft-keyboard mode, holds the navigation bar title
 * and buttons, shows loading overlays and switches tab-bar child fragments. It also keeps a list
 * of subscriptions that is disposed on destroy or dismiss. The generic subclass holds layout
 * references and, while the page is resumed or shown, registers handlers on two shared ReactiveUI
 * interactions. It removes them on pause. The Commands handler shows dialogs on the main looper
 * and holds the interaction open until a button answers. The legacy handler answers at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using Google.Android.Material.Snackbar;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.RxUI;

using Microsoft.Maui.ApplicationModel;


namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// Deriving from DialogFragment lets one page type be hosted in a container or shown as a
    /// dialog; OnCreate copies IsDialog into ShowsDialog, so IsDialog must be set before the
    /// fragment is created.
    /// </summary>
    public class ReactiveFragmentBase : AndroidX.Fragment.App.DialogFragment
    {
        /// <summary>
        /// Backing fields for the two title setters, which also copy each value into
        /// NavigationBarTitle.
        /// </summary>
        private string navigationBarTitleText;
        private Java.Lang.ICharSequence navigationBarTextFormatted;
        /// <summary>
        /// Incremented on every OnStart and never reset here, so it counts starts over the
        /// fragment's whole life.
        /// </summary>
        protected int startCount = 0;
        /// <summary>
        /// Incremented on every OnResume but reset to zero in OnViewCreated, so it counts resumes
        /// since the view was last created.
        /// </summary>
        protected int resumeCount = 0;
        /// <summary>
        /// Null until a SetSoftInput method runs; while null, OnStart applies AdjustPan.
        /// </summary>
        private SoftInput? _softInput = null;
        /// <summary>
        /// The tab fragment ShowTabBarFragment last made visible; it is hidden and paused when
        /// another tab is shown.
        /// </summary>
        protected AndroidX.Fragment.App.Fragment _currentTabBarFragment;

        /// <summary>
        /// Set to a new Guid, formatted by ToStringWithTicks, in the generic subclass's
        /// constructor.
        /// </summary>
        public string ID { get; set; }

        public AlreTor.BLL.CurrentPlatform.Navigation.NavigationController NavigationController { get; set; }

        /// <summary>
        /// Created lazily by either title setter, so it may be null until one of them runs.
        /// </summary>
        public AlreTor.BLL.CurrentPlatform.Navigation.BarTitleItem NavigationBarTitle { get; internal set; }

        public string NavigationBarTitleText
        {
            get
            {
                return navigationBarTitleText;
            }
            set
            {
                // Both setters share the same item, so setting the plain text leaves any formatted
                // text in place and the reverse.
                if (NavigationBarTitle == null)
                    NavigationBarTitle = new Navigation.BarTitleItem();

                // The chained assignment stores the value in the backing field and in the title
                // item in one step.
                NavigationBarTitle.Text = navigationBarTitleText = value;
            }
        }

        public Java.Lang.ICharSequence NavigationBarTitleTextFormatted
        {
            get
            {
                return navigationBarTextFormatted;
            }
            set
            {
                if (NavigationBarTitle == null)
                    NavigationBarTitle = new Navigation.BarTitleItem();

                NavigationBarTitle.TextFormatted = navigationBarTextFormatted = value;
            }
        }

        public Navigation.BarButtonItem[] NavigationBarRightButtons { get; set; }

        public bool IsAttached { get; internal set; }

        /// <summary>
        /// The overlay view returned by the most recent ShowLoadingActivity call;
        /// HideLoadingActivity reaches the host through its parent.
        /// </summary>
        Android.Views.ViewGroup _loadingActivity;

        /// <summary>
        /// Strips an ordinal, case-sensitive "Fragment" suffix from the runtime type name, so
        /// LoginFragment gives Login, a class named only Fragment stays Fragment because of the
        /// length check, and Loginfragment is unchanged.
        /// </summary>
        public virtual string AnalyticsPageName
        {
            get
            {
                string name = GetType().Name;
                string analyticsPageName = name;
                string fragment = "Fragment";

                if ( name.EndsWith(fragment,StringComparison.Ordinal) && name.Length>fragment.Length )
                {
                    analyticsPageName = name.Substring(0, name.Length-fragment.Length);
                }

                return analyticsPageName;
            }
        }

        /// <summary>
        /// Runtime type name without its namespace, so subclasses report their own name.
        /// </summary>
        public virtual string TypeName  {
            get
            {
                return GetType().Name;
            }
        }

        public bool IsDialog { get; set; }

        public string DeepLinkID { get; set; }

        public string DynamicButtonsIdentifier { get; set; }

        /// <summary>
        /// OnCreate restores state only when this is true and the bundle passes
        /// IsSavedInstanceState; the result is kept in IsFromSavedInstanceState.
        /// </summary>
        protected bool RecoverFromSavedInstanceState { get; private set; }
        protected bool IsFromSavedInstanceState { get; private set; }

        /// <summary>
        /// The MediaPicker interaction clears this and RequestedMediaPickerImage before each
        /// request, then polls them. Setting either one ends the wait with Data.
        /// </summary>
        public string RequestedMediaPickerImageData { get; set; }
        public AlreTor.BLL.Media.MediaPickerImage RequestedMediaPickerImage { get; set; }
        /// <summary>
        /// A value of Delete ends a MediaPicker wait with Delete when no image data or image has
        /// arrived.
        /// </summary>
        public RxInteraction.Command.RecoveryOption RequestedMediaPickerRecoveryOption { get; set; }
        public Action<AlreTor.BLL.Media.MediaPickerImage> OnRequestedMediaPickerImage { get; set; }
        public Action OnRequestMediaPickerImageDeletion { get; set; }
        /// <summary>
        /// When true, a MediaPicker wait ends with Abort, and the loop resets this to null so the
        /// next request is not aborted at once.
        /// </summary>
        public bool? AbortAwaitedRxInteraction { get; set; }

        /// <summary>
        /// Subscriptions from the Hud interactions and from subclasses. They stay alive until
        /// OnDestroy or OnDismiss, not just until pause.
        /// </summary>
        protected List<IDisposable> valueObservables = new List<IDisposable>();
        protected List<IDisposable> ValueObservables
        {
            get
            {
                return valueObservables;
            }
        }

        /// <summary>
        /// NextControlId increments before returning, so the first call gives 31001.
        /// PreviousControlId then gives 31000, one below the last issued id, without changing the
        /// counter.
        /// </summary>
        protected int controlId = 31000;

        public event EventHandler ViewLoaded;

        /// <summary>
        /// ShowsDialog is assigned here because the dialog is built after OnCreate. A later change
        /// to IsDialog has no effect on a created fragment.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState) 
        {
            base.OnCreate(savedInstanceState);

            ShowsDialog = IsDialog;

            IsFromSavedInstanceState = RecoverFromSavedInstanceState && savedInstanceState.IsSavedInstanceState();

            if ( IsFromSavedInstanceState )
            {
                RestoreSavedInstanceState(savedInstanceState);
            }
        }

        public int ChildIndex { get; set; }

        /// <summary>
        /// The window belongs to the activity and is shared by every fragment in it, so each start
        /// reapplies this page's mode in case another page changed it.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();

            startCount++;

            if ( !_softInput.HasValue )
            {
                Activity.Window.SetSoftInputMode(SoftInput.AdjustPan);
            }
            else
            {
                Activity.Window.SetSoftInputMode(_softInput.Value);
            }
        }

        public override void OnResume()
        {
            base.OnResume();

            resumeCount++;
        }

        /// <summary>
        /// ViewLoaded is raised only after the base class has finished, so handlers can reach the
        /// created view.
        /// </summary>
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            resumeCount = 0;

            ViewLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Disposes every collected subscription after the base destroy has run.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();

            UnsubscribeValueObservables();
        }

        public event EventHandler OnDialogDismissed;
        /// <summary>
        /// Subscriptions are disposed before OnDialogDismissed is raised, so its handlers see an
        /// empty list.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            base.OnDismiss(dialog);

            UnsubscribeValueObservables();

            OnDialogDismissed?.Invoke(this, EventArgs.Empty);
        }

        protected int NextControlId()
        {
            controlId++;
            return controlId;
        }

        protected int PreviousControlId()
        {
            return controlId - 1;
        }

        public bool UnsubscribeValueObservablesOnDisappear { get; set; } = true;

        /// <summary>
        /// Disposes each subscription and then empties the list, so a second call, as when both
        /// dismiss and destroy run, does nothing more.
        /// </summary>
        public void UnsubscribeValueObservables()
        {
            valueObservables.ForEachIfNotNull(x => x.Dispose());
            valueObservables.ClearIfNotNull();
        }

        /// <summary>
        /// Returns default(SoftInput) when no mode was set, not the AdjustPan that OnStart applies
        /// in that case.
        /// </summary>
        protected SoftInput GetSoftInputMode()
        {
            return _softInput ?? default(SoftInput);
        }

        /// <summary>
        /// The mode is stored so OnStart reapplies it. It takes effect at once only when an
        /// activity window exists, and otherwise on the next start.
        /// </summary>
        protected void SetSoftInput(SoftInput softInput)
        {
            _softInput = softInput;

            if ( Activity != null && Activity.Window != null )
            {
                Activity.Window.SetSoftInputMode(_softInput.Value);
            }
        }

        /// <summary>
        /// Same as SetSoftInput with AdjustResize: stored for OnStart and applied now if a window
        /// exists.
        /// </summary>
        protected void SetSoftInputAdjustResize()
        {
            _softInput = SoftInput.AdjustResize;

            if ( Activity != null && Activity.Window != null )
            {
                Activity.Window.SetSoftInputMode(_softInput.Value);
            }
        }

        /// <summary>
        /// Same as SetSoftInput with AdjustPan, the mode OnStart uses when none was chosen.
        /// </summary>
        protected void SetSoftInputAdjustPan()
        {
            _softInput = SoftInput.AdjustPan;

            if ( Activity != null && Activity.Window != null )
            {
                Activity.Window.SetSoftInputMode(_softInput.Value);
            }
        }

        /// <summary>
        /// Same as SetSoftInput with AdjustNothing.
        /// </summary>
        protected void SetSoftInputAdjustNothing()
        {
            _softInput = SoftInput.AdjustNothing;

            if ( Activity != null && Activity.Window != null )
            {
                Activity.Window.SetSoftInputMode(_softInput.Value);
            }
        }

        /// <summary>
        /// Each overload defaults to gray and center alignment where not given. Each call
        /// overwrites the stored overlay, so only the latest one can be hidden through
        /// HideLoadingActivity.
        /// </summary>
        protected void ShowLoadingActivity(ViewGroup inView)
        {
            _loadingActivity = inView.ShowLoadingActivity(Android.Graphics.Color.Gray, Alignment.Center);
        }

        protected void ShowLoadingActivity(ViewGroup inView, Android.Graphics.Color color)
        {
            _loadingActivity = inView.ShowLoadingActivity(color, Alignment.Center);
        }

        /// <summary>
        /// The alpha overloads go to the extension's four-argument form with false; the other
        /// overloads use its two-argument form.
        /// </summary>
        protected void ShowLoadingActivity(ViewGroup inView, Android.Graphics.Color color, float alpha)
        {
            _loadingActivity = inView.ShowLoadingActivity(color, alpha, false, Alignment.Center);
        }

        protected void ShowLoadingActivity(ViewGroup inView, Alignment alignment)
        {
            _loadingActivity = inView.ShowLoadingActivity(Android.Graphics.Color.Gray, alignment);
        }

        protected void ShowLoadingActivity(ViewGroup inView, Android.Graphics.Color color, Alignment alignment)
        {
            _loadingActivity = inView.ShowLoadingActivity(color, alignment);
        }

        protected void ShowLoadingActivity(ViewGroup inView, Android.Graphics.Color color, float alpha, Alignment alignment)
        {
            _loadingActivity = inView.ShowLoadingActivity(color, alpha, false, alignment);
        }

        /// <summary>
        /// The reference is cleared only when the overlay still has a ViewGroup parent. A detached
        /// overlay stays stored and later calls do nothing.
        /// </summary>
        protected void HideLoadingActivity()
        {
            if ( _loadingActivity != null )
            {
                if ( _loadingActivity.Parent is ViewGroup viewGroup )
                {
                    viewGroup.HideLoadingActivity();
                    _loadingActivity = null;
                }
            }
        }

        /// <summary>
        /// Runs as one reordering-allowed transaction. Hiding a fragment does not pause it, so the
        /// old tab's OnPause is called by hand to unregister its interactions. The new tab gets
        /// OnShow only if it was already added; a first-time tab gets its lifecycle callbacks from
        /// the add. The tag is the full type name. CommitAllowingStateLoss lets the switch happen
        /// after state was saved, at the cost of losing it from that saved state.
        /// </summary>
        protected void ShowTabBarFragment(ReactiveFragmentBase fragment, int _tabBarFragmentContainerResId)
        {
            FragmentTransaction transaction = Activity.SupportFragmentManager.BeginTransaction();
            transaction.SetReorderingAllowed(true);

            if ( _currentTabBarFragment != null )
            {
                transaction.Hide(_currentTabBarFragment);
                _currentTabBarFragment.OnPause();
            }
            if ( fragment.IsAdded )
            {
                transaction.Show(fragment);
                fragment.OnShow();
            }
            else
            {
                var name = fragment.GetType().FullName;
                transaction.Add(_tabBarFragmentContainerResId, fragment, name);
            }
            transaction.CommitAllowingStateLoss();

            _currentTabBarFragment = fragment;
        }

        /// <summary>
        /// Passes an empty button title; what DialogUtils does with it is up to that helper.
        /// </summary>
        protected void ShowAlertDialog(string message)
        {
            DialogUtils.ShowAlert(Context, message, "");
        }

        protected void ShowAlertDialog(string message, string buttonTitle)
        {
            DialogUtils.ShowAlert(Context, message, buttonTitle);
        }

        protected void ShowAlertDialog(string message, string caption, string buttonTitle)
        {
            DialogUtils.ShowAlert(Context, message, caption, buttonTitle);
        }

        protected void ShowConfirmationDialog(string caption, string message, SSAction okAction, SSAction cancelAction)
        {
            DialogUtils.ShowConfirmation(Context, caption, message, okAction, cancelAction);
        }

        protected void ShowConfirmationDialog(string caption, string message, SSAction action1, SSAction action2, SSAction action3)
        {
            DialogUtils.ShowConfirmation(Context, caption, message, action1, action2, action3);
        }

        protected void ShowToast(string message)
        {
            Toast.MakeText(Context, message, ToastLength.Short).Show();
        }
        /// <summary>
        /// Shows the toast only when Global.IsDevDebug is set, and does nothing otherwise.
        /// </summary>
        protected void ShowDebugToast(string message)
        {
            if (Global.IsDevDebug)
                ShowToast(message);
        }

        /// <summary>
        /// HUD helpers act on this fragment's Context, which is null while the fragment is
        /// detached.
        /// </summary>
        protected void ShowHudSpinner()
        {
            DialogUtils.Hud.ShowSpinner(Context);
        }

        protected void ShowHudSpinner(string message)
        {
            DialogUtils.Hud.ShowSpinner(Context, message);
        }

        protected void DismissHud()
        {
            DialogUtils.Hud.Dismiss(Context);
        }

        // Use this to trigger any UI update to be performed when the 
        // ViewController first becomes visible. 
        public virtual void OnShow()
        {
        }

        /// <summary>
        /// Empty hook for subclasses to refresh their views.
        /// </summary>
        public virtual void UpdateView()
        {
        }

        protected virtual void SetupRXBindings()
        {
        }

        protected virtual void SetupRXValueObservables()
        {
        }

        /// <summary>
        /// Bindings are set up before value observables. This class never calls it, so subclasses
        /// choose when.
        /// </summary>
        protected void SetupRX()
        {
            SetupRXBindings();
            SetupRXValueObservables();
        }

        /// <summary>
        /// Invoked at the end of OnAttach, after NavigationController is created and IsAttached is
        /// true.
        /// </summary>
        public Action Attached { get; set; }

        public virtual void CleanUpPage()
        {
        }

        /// <summary>
        /// Called from OnCreate only when IsFromSavedInstanceState is true.
        /// </summary>
        protected virtual void RestoreSavedInstanceState(Bundle savedInstanceState)
        {
        }

        public virtual void PagerWillClose()
        {
        }

        /// <summary>
        /// Called by the MediaPicker interaction with Command.InputPayload. An override should
        /// start the picker and later set RequestedMediaPickerImageData, RequestedMediaPickerImage,
        /// RequestedMediaPickerRecoveryOption or AbortAwaitedRxInteraction, since the wait ends
        /// only on one of these.
        /// </summary>
        protected virtual void RequestImageDataFromMediaPicker(object options)
        {
        }

        /// <summary>
        /// The Commands handler awaits this for Descriptor interactions and sets its result as the
        /// output; the base answers None.
        /// </summary>
        protected virtual async Task<RxInteraction.Command.RecoveryOption> OnAwaitRxInteraction(ReactiveUI.IInteractionContext<RxInteraction.Command, RxInteraction.Command.RecoveryOption> interaction)
        {
            await Task.Delay(0);
            return RxInteraction.Command.RecoveryOption.None;
        }

        /// <summary>
        /// The legacy handler posts Descriptor interactions here on the main looper and sets no
        /// output for them, so an override has to call SetOutput.
        /// </summary>
        protected virtual void OnStartRxInteraction(ReactiveUI.IInteractionContext<RxInteraction.Command, RxInteraction.Command.RecoveryOption> interaction)
        {
        }

        /// <summary>
        /// The base reports false for every deep link.
        /// </summary>
        public virtual bool UpdateFromDeepLink(AlreTor.BLL.Notification.SSDeepLink deepLink)
        {
            return false;
        }

        /// <summary>
        /// The base returns true; subclasses override to return their own answer.
        /// </summary>
        public virtual bool OnBackNavigation()
        {
            return true;
        }
    }

    /// <summary>
    /// TContentLayout is the type ContentLayout is cast to.
    /// </summary>
    public class ReactiveFragmentBase<TContentLayout> : ReactiveFragmentBase where TContentLayout : View
    {
        /// <summary>
        /// Read by the SnackBar message, which is skipped while this is null; cleared by
        /// ReleaseLayoutReferences.
        /// </summary>
        protected View rootLayout;
        private View contentLayout;
        protected RelativeLayout subHeaderBar;
        /// <summary>
        /// Child fragment slot for subclasses; not touched in this class.
        /// </summary>
        protected AndroidX.Fragment.App.Fragment currentChildFragment;
        protected int contentLayoutResourceId;
        /// <summary>
        /// Handler registrations for the Commands and LegacyUserMessages interactions. Null means
        /// not registered. The waiting loops treat a null interactionHandler as leaving the page.
        /// </summary>
        IDisposable interactionHandler;
        IDisposable legacyUserMessageHandler;
        /// <summary>
        /// Gates registration in OnShow and OnResume and unregistration in OnPause.
        /// </summary>
        bool reactiveInteractionEnabled = true;

        /// <summary>
        /// Pages built this way answer interactions whenever they are resumed or shown.
        /// </summary>
        public ReactiveFragmentBase() : this(true)
        {
        }

        public ReactiveFragmentBase(bool reactiveInteractionEnabled)
        {
            this.reactiveInteractionEnabled = reactiveInteractionEnabled;

            // A fresh ID per instance, so two pages of the same type differ.
            ID = Guid.NewGuid().ToStringWithTicks();
        }

        // The purpose of this is to enable interactions without activating the rest of the page
        protected bool ReactiveInteractionEnabled
        {
            // Setter only. Turning it off after registering leaves the handlers in place, because
            // OnPause then skips unregistration; UnregisterInteractions must be called directly to
            // remove them.
            set
            {
                reactiveInteractionEnabled = value;
            }
        }

        /// <summary>
        /// True between OnShow or OnResume and the next OnPause.
        /// </summary>
        protected bool IsRunning { get; set; }

        /// <summary>
        /// RegisterInteractions skips handlers that already exist, so OnShow and OnResume both
        /// running still register each handler once.
        /// </summary>
        public override void OnShow() // OnShow is called when "tab" or page is brought to foreground. A page can be loaded and not shown.
        {
            base.OnShow();
            IsRunning = true;

            if ( reactiveInteractionEnabled )
                RegisterInteractions();

            NavigationController?.Resume();
        }

        public override void OnResume() // OnResume is called when the application resumes or lightweight view of page.
        {
            base.OnResume();
            IsRunning = true;

            // Handlers exist only between OnResume (or OnShow) and OnPause, so only resumed or
            // shown pages answer interactions.
            if ( reactiveInteractionEnabled )
                RegisterInteractions();

            NavigationController?.Resume();
        }

        /// <summary>
        /// Also called by ShowTabBarFragment when this page is hidden as a tab, so hidden tabs stop
        /// answering interactions.
        /// </summary>
        public override void OnPause() 
        {
            base.OnPause();
            IsRunning = false;

            // Unregistering sets interactionHandler to null, which ends any open dialog wait with
            // None.
            if ( reactiveInteractionEnabled )
                UnregisterInteractions();

            NavigationController?.Pause();
        }

        /// <summary>
        /// References are dropped first; the base OnDestroy then disposes the value subscriptions.
        /// </summary>
        public override void OnDestroy()
        {
            ReleaseLayoutReferences();
            base.OnDestroy();
        }

        /// <summary>
        /// A new NavigationController is built for the host activity on each attach, replacing any
        /// earlier one.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            NavigationController = new Navigation.NavigationController(Activity);
            IsAttached = true;
            Attached?.Invoke();
        }

		/// <summary>
		/// Clears the view references so the destroyed page's views can be released.
		/// </summary>
		private void ReleaseLayoutReferences()
		{
            rootLayout = null;
            contentLayout = null;
            subHeaderBar = null;
        }

        /// <summary>
        /// The setter takes only TContentLayout, so values set here cast back; a null field gives
        /// null.
        /// </summary>
        protected TContentLayout ContentLayout
        {
            get
            {
                return (TContentLayout)contentLayout;
            }

            set
            {
                contentLayout = value;
            }
        }

        /// <summary>
        /// ReactiveUI runs handlers from the most recently registered first, and an unanswered
        /// handler passes the interaction on. The latest registered running page therefore answers
        /// first. Interaction types the Commands switch does not list, such as Toast, fall through
        /// to earlier handlers.
        /// </summary>
        void RegisterInteractions()
        {
            if ( legacyUserMessageHandler == null )
            {
                legacyUserMessageHandler = RxInteraction.Interactions.LegacyUserMessages.RegisterHandler(HandleLegacyUserMessages);
            }

            if ( interactionHandler == null) // Should never be null but just in case we guard against it
            {
                interactionHandler = RxInteraction.Interactions.Commands.RegisterHandler(async interaction =>
                {
                    // Shared with the dialog callbacks and the waiting loop; the interaction stays
                    // pending while it is true.
                    bool waiting;
                    var command = interaction.Input;

                    switch (command.InteractionType)
                    {
                        case RxInteraction.Command.InteractionTypes.AlertDialog:
                            {
                                waiting = true;

                                RxInteraction.Command.RecoveryOption recoveryOption = RxInteraction.Command.RecoveryOption.None;
                                AlertDialog alertDialog = null;

                                // The wait runs off the main thread so the dialog, posted to the
                                // main looper, can show and run its callbacks.
                                await Task.Run(() =>
                                {
                                    var handler = new Android.OS.Handler(Looper.MainLooper);

                                    handler.Post( () =>
                                    {
                                        // Null message and caption become empty strings. The OK
                                        // action only clears waiting, so an alert always answers
                                        // None.
                                        alertDialog = DialogUtils.ShowAlert(Activity, command.Message.EmptyIfNull(), command.Caption.EmptyIfNull(), command.AlertButtonTitle, cancelable: command.AlertIsCancelable, onOkAction: () =>
                                        {
                                            waiting = false;
                                        });
                                    });

                                    // The loop holds the interaction pending until the alert goes
                                    // away (OK, back or a touch outside) or the page is left.
                                    while ( waiting )
                                    {
                                        // A null interactionHandler means UnregisterInteractions
                                        // ran. The alertDialog check keeps the wait going until
                                        // the posted dialog exists, so the dialog is always
                                        // created before the wait ends.
                                        if ( interactionHandler == null && alertDialog != null )
                                        {
                                            // Cancel if leaving page
                                            recoveryOption = RxInteraction.Command.RecoveryOption.None;
                                            waiting = false;
                                        }
                                    }
                                });

                                // Set only after the wait, so the caller's await finishes when the
                                // alert is answered or the page is left.
                                interaction.SetOutput( recoveryOption );
                            }
                            break;
                        case RxInteraction.Command.InteractionTypes.ConfirmationDialog:
                            {
                                waiting = true;

                                RxInteraction.Command.RecoveryOption recoveryOption = RxInteraction.Command.RecoveryOption.None;
                                AlertDialog alertDialog = null;

                                await Task.Run(() =>
                                {
                                    // A third command chooses the three-button form, else two
                                    // buttons. RecoveryCommand1 and RecoveryCommand2 are used in
                                    // both forms, so they must be set.
                                    if ( command.RecoveryCommand3 != null )
                                    {
                                        var handler = new Android.OS.Handler(Looper.MainLooper);

                                        handler.Post(() =>
                                        {
                                            alertDialog = DialogUtils.ShowConfirmation(Activity, command.Caption, command.Message,
                                                command.AlertIsCancelable, 
                                                command.RecoveryCommand1.CommandName, 
                                                command.RecoveryCommand2.CommandName, 
                                                command.RecoveryCommand3.CommandName, 
                                                (dialog) =>
                                                {
                                                    // Each button records its own command's recovery
                                                    // option. The final dismiss action only ends the
                                                    // wait, leaving None if no button was pressed.
                                                    recoveryOption = command.RecoveryCommand1.CommandRecoveryOption;
                                                    waiting = false;
                                                }, 
                                                (dialog) =>
                                                {
                                                    recoveryOption = command.RecoveryCommand2.CommandRecoveryOption;
                                                    waiting = false;
                                                }, 
                                                (dialog) =>
                                                {
                                                    recoveryOption = command.RecoveryCommand3.CommandRecoveryOption;
                                                    waiting = false;
                                                }, 
                                                () =>
                                                {
                                                    waiting = false;
                                                });
                                        });
                                    }
                                    else
                                    {
                                        var handler = new Android.OS.Handler(Looper.MainLooper);

                                        handler.Post( () =>
                                        {
                                            alertDialog = DialogUtils.ShowConfirmation(Activity, command.Caption, command.Message,
                                                command.AlertIsCancelable, command.RecoveryCommand1.CommandName, command.RecoveryCommand2.CommandName,
                                                button1Action: (dialog) =>
                                                {
                                                    recoveryOption = command.RecoveryCommand1.CommandRecoveryOption;
                                                    waiting = false;
                                                },
                                                button2Action: (dialog) =>
                                                {
                                                    recoveryOption = command.RecoveryCommand2.CommandRecoveryOption;
                                                    waiting = false;
                                                }, dismissedAction: () =>
                                                {
                                                    waiting = false;
                                                });
                                        });
                                    }

                                    // Same wait as the alert: a button or dismiss callback clears
                                    // waiting, or leaving the page forces None once the dialog
                                    // exists.
                                    while ( waiting )
                                    {
                                        if ( interactionHandler == null && alertDialog != null )
                                        {
                                            // Cancel if leaving page
                                            recoveryOption = RxInteraction.Command.RecoveryOption.None;
                                            waiting = false;
                                        }
                                    }
                                });

                                interaction.SetOutput( recoveryOption );
                            };
                            break;
                        // Answers None at once so the caller goes on while the HUD follows the
                        // view model. The subscriptions go into valueObservables, so they outlive
                        // pause and end only on destroy or dismiss.
                        case RxInteraction.Command.InteractionTypes.Hud:
                            valueObservables.Add(
                                    command.HudMessageViewModel.WhenAnyValue(vm => vm.Message).SkipWhile(x => x == null).Subscribe(x =>
                                    {
                                        MainThread.BeginInvokeOnMainThread(() =>
                                        {
                                            DialogUtils.Hud.DismissHard(Activity);
                                            DialogUtils.Hud.ShowSpinner(Activity, message: x);
                                        });
                                    }));

                            valueObservables.Add(
                                    command.HudMessageViewModel.WhenAnyValue(vm => vm.RequestDismissal).Subscribe(x =>
                                    {
                                        // Only a true value dismisses the HUD; the initial or any
                                        // later false is ignored.
                                        if ( x )
                                        {
                                            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
                                            {
                                                DialogUtils.Hud.Dismiss(Activity);
                                            });
                                        }
                                    }));

                            interaction.SetOutput(RxInteraction.Command.RecoveryOption.None);
                            break;
                        case RxInteraction.Command.InteractionTypes.MediaPicker:
                            {
                                waiting = true;

                                // Results from an earlier request are cleared first, so stale data
                                // cannot end this wait at once.
                                RequestedMediaPickerImageData = null;
                                RequestedMediaPickerImage = null;
                                RequestImageDataFromMediaPicker(RxInteraction.Command.InputPayload);

                                RxInteraction.Command.RecoveryOption recoveryOption = RxInteraction.Command.RecoveryOption.None;

                                await Task.Run(() =>
                                {
                                    // Checks every
                                    // GetUIInteractionWaitingLoopThreadSleepDurationMS
                                    // milliseconds. An abort wins first, then image data, then an
                                    // image object, then Delete; each ending condition sets the
                                    // static OutputPayload or the result option.
                                    while ( waiting )
                                    {
                                        System.Threading.Thread.Sleep(SSLib.AppResources.GetUIInteractionWaitingLoopThreadSleepDurationMS());

                                        if ( AbortAwaitedRxInteraction.IsTrue() )
                                        {
                                            waiting = false;
                                            recoveryOption = RxInteraction.Command.RecoveryOption.Abort;
                                            AbortAwaitedRxInteraction = null;
                                        }
                                        else if ( RequestedMediaPickerImageData != null )
                                        {
                                            recoveryOption = RxInteraction.Command.RecoveryOption.Data;
                                            RxInteraction.Command.OutputPayload = RequestedMediaPickerImageData;
                                            waiting = false;
                                        }
                                        else if ( RequestedMediaPickerImage != null )
                                        {
                                            recoveryOption = RxInteraction.Command.RecoveryOption.Data;
                                            RxInteraction.Command.OutputPayload = RequestedMediaPickerImage;
                                            waiting = false;
                                        }
                                        else if ( RequestedMediaPickerRecoveryOption == RxInteraction.Command.RecoveryOption.Delete )
                                        {
                                            recoveryOption = RxInteraction.Command.RecoveryOption.Delete;
                                            waiting = false;
                                        }
                                    }
                                });

                                interaction.SetOutput(recoveryOption);
                            };
                            break;
                        case RxInteraction.Command.InteractionTypes.Descriptor:
                            {
                                // Awaited on the handler's own flow; the subclass decides the
                                // answer.
                                var output = await OnAwaitRxInteraction(interaction);
                                interaction.SetOutput(output);
                            }
                            break;
                    }
                });
            }
        }

        /// <summary>
        /// Removes the handlers but leaves reactiveInteractionEnabled unchanged, so the next OnShow
        /// or OnResume registers them again.
        /// </summary>
        public void UnregisterInteractions()
        {
            UnregisterInteractions(false);
        }

        /// <summary>
        /// Passing true also turns off reactiveInteractionEnabled, so later OnShow and OnResume
        /// calls do not register again.
        /// </summary>
        public void UnregisterInteractions(bool disableReactiveInteraction)
        {
            if ( interactionHandler != null)
            {
                interactionHandler.Dispose();
                interactionHandler = null;
            }

            if ( legacyUserMessageHandler != null )
            {
                legacyUserMessageHandler.Dispose();
                legacyUserMessageHandler = null;
            }

            if ( disableReactiveInteraction )
                reactiveInteractionEnabled = false;
        }

        /// <summary>
        /// Shows messages without waiting for the user. Dialogs and toasts are queued on the main
        /// thread, and the output is set before they appear.
        /// </summary>
        void HandleLegacyUserMessages(ReactiveUI.IInteractionContext<RxInteraction.Command, RxInteraction.Command.RecoveryOption> interaction)
        {
            var command = interaction.Input;

            switch (command.InteractionType)
            {
                case RxInteraction.Command.InteractionTypes.AlertDialog:
                    var handler = new Android.OS.Handler(Looper.MainLooper);

                    handler.Post( () =>
                    {
                        // Unlike the Commands alert, message and caption go through unchanged
                        // here, nulls included.
                        DialogUtils.ShowAlert(Activity, command.Message, command.Caption, command.AlertIsCancelable);
                    });
                    break;
                case RxInteraction.Command.InteractionTypes.ConfirmationDialog:
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Each button runs its command's own CommandAction instead of returning a
                        // recovery option.
                        DialogUtils.ShowConfirmation(Activity,
                            command.Caption, command.Message, command.AlertIsCancelable,
                            command.RecoveryCommand1.CommandName, command.RecoveryCommand2.CommandName,
                            command.RecoveryCommand1.CommandAction, command.RecoveryCommand2.CommandAction);
                    });
                    break;
                case RxInteraction.Command.InteractionTypes.Toast:
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        // Durations above 2000 ms show a long toast, so 3000 gives Long and
                        // exactly 2000 gives Short.
                        var duration = command.DisplayDuration > 2000 ? ToastLength.Long : ToastLength.Short;
                        var g = Toast.MakeText(Activity, command.Message, duration);
                        g.SetGravity(GravityFlags.Center, 0, 0);
                        g.Show();
                    });
                    break;
                case RxInteraction.Command.InteractionTypes.SnackBar:
                    // Skipped when no root layout is set, for example after OnDestroy has cleared
                    // it.
                    if ( rootLayout != null )
                    {
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            Snackbar.Make(rootLayout, command.Message, Snackbar.LengthLong).Show();
                        });
                    }
                    break;
                case RxInteraction.Command.InteractionTypes.Hud:
                    // As in the Commands Hud case, the subscriptions live in valueObservables
                    // until destroy or dismiss.
                    valueObservables.Add(
                            command.HudMessageViewModel.WhenAnyValue(vm => vm.Message).SkipWhile(x => x == null).Subscribe(x =>
                            {
                                MainThread.BeginInvokeOnMainThread(() =>
                                {
                                    // NOTE: Keeping this here because we were using this for a little while and wondering why starting and stopping quickly does not stop the spinner
                                    if ( !command.HudMessageViewModel.IsUpdate )
                                    {
                                        DialogUtils.Hud.DismissHard(Activity);
                                    }

                                    DialogUtils.Hud.ShowSpinner(Activity, command.HudMessageViewModel);
                                });
                            }));

                    valueObservables.Add(
                            command.HudMessageViewModel.WhenAnyValue(vm => vm.RequestDismissal).Subscribe(x =>
                            {
                                if ( x )
                                {
                                    MainThread.BeginInvokeOnMainThread(() =>
                                    {
                                        DialogUtils.Hud.Dismiss(Activity);
                                    });
                                }
                            }));
                    break;
                case RxInteraction.Command.InteractionTypes.Descriptor:
                    // Reuses the handler variable declared in the AlertDialog case, since switch
                    // sections share one scope.
                    handler = new Handler(Looper.MainLooper);

                    handler.Post(() =>
                    {
                        OnStartRxInteraction(interaction);
                    });
                    break;
                // These types are ignored here but still get None below.
                case RxInteraction.Command.InteractionTypes.SpinnerHud:
                case RxInteraction.Command.InteractionTypes.SuccessHud:
                case RxInteraction.Command.InteractionTypes.DismissHud:
                    break;
            }

            // Every type but Descriptor gets None right away; for Descriptor, OnStartRxInteraction
            // must set the output.
            if ( command.InteractionType != RxInteraction.Command.InteractionTypes.Descriptor )
            {
                interaction.SetOutput(RxInteraction.Command.RecoveryOption.None);
            }
        }
    }
}
