/*
 * Base Android activity that ties a screen's lifecycle to app-wide services, typed by the view
 * class its content layout is cast to. OnCreate can rebuild Global's run mode and service settings
 * from a bundle written by OnSaveInstanceState, builds a NavigationController when that feature is
 * enabled, and colours the status bar. Between OnResume and OnPause it holds handlers on the
 * RxInteraction Commands and LegacyUserMessages interactions, which show alerts, confirmations,
 * toasts or a hud on the main looper and answer with a Command.RecoveryOption. Subscriptions
 * gathered in valueObservables live until OnDestroy disposes them. Helpers cover status bar
 * styling, the older fragment show/push/pop flow, navigation bar buttons, generated control ids
 * and restarting the app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Microsoft.Maui.ApplicationModel;

using Newtonsoft.Json;

using ReactiveUI;
using ReactiveUI.Fody.Helpers;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Animation;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.CurrentPlatform.Navigation;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL.DAL.Remote.Service;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    [Activity(Label = "ReactiveAppCompatActivityBase")]
    public class ReactiveAppCompatActivityBase<TContentLayout> : AppCompatActivity where TContentLayout : View
    {
        /// <summary>
        /// Static, so one colour is shared by every activity built on this base; OnCreate applies
        /// it only when it has a value.
        /// </summary>
        public static Color? StatusBarColor = null;
        public static FragmentTransitionInfo TransitionInfo;

        /// <summary>
        /// Counts OnResume calls over this instance's life, so it reads 1 during the first resume
        /// and more after returning from another screen.
        /// </summary>
        protected int resumeCount = 0;

        /// <summary>
        /// The fragment last shown by ShowFragment; the next ShowFragment hides it. Pops do not
        /// update it.
        /// </summary>
        protected Fragment currentFragment = null;
        protected Fragment currentTabBarFragment = null;
        /// <summary>
        /// Built in OnCreate only when Navigation.NavigationController.Enabled is set; otherwise it
        /// stays null.
        /// </summary>
        public NavigationController? NavigationController { get; set; } = null;
        protected Fragment hudMessageFragment = null;

        protected RelativeLayout topBar = null;
        protected TextView topBarTitleField = null;
        protected TextView topBarSubtitleField = null;

        protected View bottomBarLayout = null;

        /// <summary>
        /// Container view id into which ShowFragment adds fragments not yet added; a subclass has
        /// to set it before using ShowFragment or PushFragment.
        /// </summary>
        protected int contentLayoutResourceId = 0;

        /// <summary>
        /// Non-null only between RegisterInteractions and UnregisterInteractions; the dialog wait
        /// loops in RegisterInteractions read it to notice that the activity was paused.
        /// </summary>
        IDisposable interactionHandler = null;
        IDisposable legacyUserMessageHandler = null;

        protected List<IDisposable> ValueObservables => valueObservables;
        /// <summary>
        /// Holds subscriptions, such as the hud ones from HandleLegacyUserMessages, that last until
        /// UnsubscribeValueObservables disposes and clears them in OnDestroy rather than at pause.
        /// </summary>
        protected List<IDisposable> valueObservables = new List<IDisposable>();

        /// <summary>
        /// Seed for NextControlId, which pre-increments, so the first generated id is 30001.
        /// </summary>
        protected int controlId = 30000;

        /// <summary>
        /// Null until one of the two title text setters runs; both setters then write onto this
        /// same item.
        /// </summary>
        public BarTitleItem NavigationBarTitle { get; private set; }
        string navigationBarTitleText;
        public string NavigationBarTitleText
        {
            get => navigationBarTitleText;
            set
            {
                // Reuses an existing item, so formatted text set earlier stays on it; the value is
                // cached in the field and pushed to the item in one chained assignment.
                NavigationBarTitle = NavigationBarTitle ?? new BarTitleItem();
                NavigationBarTitle.Text = navigationBarTitleText = value;
            }
        }

        Java.Lang.ICharSequence navigationBarTextFormatted;
        public Java.Lang.ICharSequence NavigationBarTitleTextFormatted
        {
            get => navigationBarTextFormatted;
            set
            {
                NavigationBarTitle = NavigationBarTitle ?? new BarTitleItem();
                NavigationBarTitle.TextFormatted = navigationBarTextFormatted = value;
            }
        }

        public BarButtonItem[] NavigationBarRightButtons { get; set; } = null;

        protected View rootView = null;
        protected View contentLayout = null;
        /// <summary>
        /// View ids of the navigation bar button containers; the left and right button helpers do
        /// nothing while these stay 0.
        /// </summary>
        protected int leftNavigationBarButtonsContainerRes = 0;
        protected int rightNavigationBarButtonsContainerRes = 0;

        /// <summary>
        /// Read by OnCreate and OnSaveInstanceState, so a subclass has to set it before calling
        /// base.OnCreate for a restore to happen.
        /// </summary>
        protected bool SavedInstanceStateEnabled { get; set; } = false;
        /// <summary>
        /// True only when saving is enabled and the bundle passes IsSavedInstanceState, the check
        /// paired with MarkSavedInstanceState in OnSaveInstanceState.
        /// </summary>
        protected bool IsFromSavedInstanceState { get; private set; } = false;

        protected TContentLayout ContentLayout
        {
            // A hard cast: a view not of TContentLayout throws InvalidCastException, while null
            // passes through as null.
            get => (TContentLayout)contentLayout;
            set => contentLayout = value;
        }

        public virtual string AnalyticsPageName
        {
            get
            {
                // Uses the runtime type, so a subclass named LoginActivity yields "Login"; a class
                // named exactly "Activity" keeps its name because of the length check, and the
                // ordinal comparison leaves "Loginactivity" unchanged.
                var name = this.GetType().Name;
                var analyticsPageName = name;
                var suffix = "Activity";
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                {
                    analyticsPageName = name.Substring(0, name.Length - suffix.Length);
                }
                return analyticsPageName;
            }
        }

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            // Order matters: base first, then optional Essentials init, then state restore,
            // navigation setup and status bar colour, each of which may rely on the earlier steps.
            base.OnCreate(savedInstanceState);

            if (SSLib.Settings.InitXamarinEssentialsInBase)
            {
                Microsoft.Maui.ApplicationModel.Platform.Init(this, savedInstanceState);
            }

            if (SavedInstanceStateEnabled)
            {
                IsFromSavedInstanceState = savedInstanceState != null && savedInstanceState.IsSavedInstanceState();
                if (IsFromSavedInstanceState)
                {
                    // These keys must match the ones written in OnSaveInstanceState exactly;
                    // changing one side alone silently restores null. Passwords are not saved, so
                    // the services come back without them.
                    var savedProdURL = savedInstanceState.GetString("alretor_saved_serviceinfo_prod_url");
                    var savedProdUN = savedInstanceState.GetString("alretor_saved_serviceinfo_prod_un");
                    // Bundle.GetBoolean returns false for a missing key, so when no service
                    // existed at save time the URL and user name come back null and the flag
                    // false.
                    var savedProdIsWebApi = savedInstanceState.GetBoolean("alretor_saved_serviceinfo_prod_iswebapi");

                    var savedTestURL = savedInstanceState.GetString("alretor_saved_serviceinfo_test_url");
                    var savedTestUN = savedInstanceState.GetString("alretor_saved_serviceinfo_test_un");
                    var savedTestIsWebApi = savedInstanceState.GetBoolean("alretor_saved_serviceinfo_test_iswebapi");
                    
                    // The run mode was saved as the enum member's name and is parsed back here
                    // before Global is re-initialised with both the prod and test settings.
                    Global.InitIfNeeded(this, savedInstanceState.GetString("alretor_saved_application_runmode").ToEnum<AlreTor.BLL.Sys.Version.ApplicationRunmode>(true),
                                        savedProdURL,
                                        savedProdUN,
                                        null,
                                        savedProdIsWebApi,
                                        savedTestURL,
                                        savedTestUN,
                                        null,
                                        savedTestIsWebApi);
                    // Runs only after Global is rebuilt; OnRestoreInstanceState calls it again
                    // later in the same restore, so overrides have to tolerate two calls.
                    RestoreSavedInstanceState(savedInstanceState);
                }
            }

            if (Navigation.NavigationController.Enabled)
            {
                NavigationController = new Navigation.NavigationController(this);
                NavigationController.Configure(new BarButtonItem(Navigation.NavigationController.DefaultNavigationController_BackButtonIconRes, Navigation.NavigationController.DefaultNavigationController_BackButtonContainerID), Navigation.NavigationController.DefaultNavigationController_FragmentContainerID, SupportFragmentManager);
                NavigationController.RightBarButtonsContainerID = Navigation.NavigationController.DefaultNavigationController_RightButtonsContainerID;
                // FindViewById finds the title view only if the subclass set its content view
                // before calling base.OnCreate; otherwise the root title item wraps null.
                NavigationController.RootBarTitleItem = new BarTitleItem(FindViewById<TextView>(Navigation.NavigationController.DefaultNavigationController_BarTitleItemTextViewRes));

            }

            try
            {
                if (StatusBarColor.HasValue)
                {
                    ColorizeStatusBar();
                }
            }
            catch (Exception exc)
            {
                // Colouring failures are only logged, so they never stop activity creation.
                Console.WriteLine(exc.Message);
            }

        }

        protected override void OnStart()
        {
            base.OnStart();

            if (SSLib.Settings.HandlerSSMediaPickerRegistrationInBase)
            {
                // Initialised on every OnStart and released in OnDestroy when the same setting is
                // on.
                SSMediaPicker.Initialize(this);
            }

        }



        protected override void OnResume()
        {
            base.OnResume();

            resumeCount += 1;

            // AppFocusManager decides when the callback runs; when it does, true is sent on the
            // "AppActivationSplash" message bus contract.
            AlreTor.BLL.Application.AppFocusManager.Instance.Activate(() =>
            {
                MessageBus.Current.SendMessage(true, "AppActivationSplash");
            });

            // Handlers exist only while this activity is between OnResume and OnPause;
            // RegisterInteractions skips any handler that is still registered.
            RegisterInteractions();
        }

        protected override void OnPause()
        {
            base.OnPause();

            AlreTor.BLL.Application.AppFocusManager.Instance.Deactivate();

            // Clearing interactionHandler here is what lets an open dialog wait inside the
            // Commands handler end with None.
            UnregisterInteractions();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Disposes every collected subscription, such as hud subscriptions from
            // HandleLegacyUserMessages, which otherwise outlive the pause.
            UnsubscribeValueObservables();

            if (SSLib.Settings.HandlerSSMediaPickerRegistrationInBase)
            {
                SSMediaPicker.Release(this);
            }
        }


        protected override void OnSaveInstanceState(Android.OS.Bundle outState)
        {
            // A null DefaultService or DefaultTestService leaves its keys out, and null
            // Credentials leave out the user name; OnCreate then reads null or false for them.
            if (SavedInstanceStateEnabled)
            {
                outState.PutString("alretor_saved_application_runmode", Global.AppVersion.Runmode.ToString());
                if (ServiceInfo.DefaultService != null)
                {
                    outState.PutString("alretor_saved_serviceinfo_prod_url", ServiceInfo.DefaultService.Url);
                    if (ServiceInfo.DefaultService.Credentials != null)
                    {
                        outState.PutString("alretor_saved_serviceinfo_prod_un", ServiceInfo.DefaultService.Credentials.UserName);
                    }

                    outState.PutBoolean("alretor_saved_serviceinfo_prod_iswebapi", ServiceInfo.DefaultService.IsWebApi);
                }

                if (ServiceInfo.DefaultTestService != null)
                {
                    outState.PutString("alretor_saved_serviceinfo_test_url", ServiceInfo.DefaultTestService.Url);
                    if (ServiceInfo.DefaultTestService.Credentials != null)
                    {
                        outState.PutString("alretor_saved_serviceinfo_test_un", ServiceInfo.DefaultTestService.Credentials.UserName);
                    }

                    outState.PutBoolean("alretor_saved_serviceinfo_test_iswebapi", ServiceInfo.DefaultTestService.IsWebApi);
                }

                // Written last so OnCreate's IsSavedInstanceState check accepts only bundles that
                // went through this block.
                outState.MarkSavedInstanceState();
            }

            // Called after the keys are written, whether or not saving is enabled.
            base.OnSaveInstanceState(outState);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            // Runs on every restore, even when SavedInstanceStateEnabled is false and OnCreate
            // skipped its own restore.
            RestoreSavedInstanceState(savedInstanceState);
        }


        #region ACTIONBAR

        protected void InitActionBarCustomView(int layoutRes)
        {
            SupportActionBar.SetDisplayShowCustomEnabled(true);

            // Inflating with a null parent drops the layout root's own parameters; the MatchParent
            // parameters below take their place.
            View cView = LayoutInflater.Inflate(layoutRes, null);
            AndroidX.AppCompat.App.ActionBar.LayoutParams layoutParams = new AndroidX.AppCompat.App.ActionBar.LayoutParams(AndroidX.AppCompat.App.ActionBar.LayoutParams.MatchParent, AndroidX.AppCompat.App.ActionBar.LayoutParams.MatchParent);
            SupportActionBar.SetCustomView(cView, layoutParams);

            // Needs a theme with a support action bar, since SupportActionBar is null otherwise;
            // the background is a fixed RGB colour (6, 127, 71).
            SupportActionBar.SetBackgroundDrawable(new Android.Graphics.Drawables.ColorDrawable(new Color(6, 127, 71)));
        }

        protected void ColorizeStatusBar()
        {
            void ApplyColor()
            {
                Window
                  .With(w =>
                  {
                      // The status bar colour is only drawn once translucency is cleared and
                      // system bar backgrounds are enabled, so these two flags come before
                      // SetStatusBarColor.
                      w.ClearFlags(WindowManagerFlags.TranslucentStatus);
                      w.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                      w.SetStatusBarColor(StatusBarColor.Value);
                  });

            }


            // Guards callers outside OnCreate, since StatusBarColor.Value throws when the colour
            // is unset.
            if (!StatusBarColor.HasValue) return;

            try
            {

                // SetStatusBarColor exists from Android 5 on. The fallback runs when
                // Global.OSVersion is null or below 5 and parses Build.VERSION.Release, so a
                // release of "9" gives major 9 and the colour is applied; a parse failure lands in
                // the catch.
                if ((Global.OSVersion != null) && (Global.OSVersion.Major >= 5))
                {
                    ApplyColor();
                }
                else if (new AlreTor.BLL.Sys.Version(Android.OS.Build.VERSION.Release).Major >= 5)
                {
                    ApplyColor();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
        }

        /// <summary>
        /// Same version checks as the parameterless overload, with a caller-given bar colour and a
        /// tint colour that picks the icon contrast.
        /// </summary>
        public void ColorizeStatusBar(Color barColor, Color tintColor)
        {
            void ApplyColor()
            {
                Window
                  .With(w =>
                  {
                      w.ClearFlags(WindowManagerFlags.TranslucentStatus);
                      w.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                      w.SetStatusBarColor(barColor);
                      // When AverageColorIsDark reports tintColor as dark, sets LightStatusBar,
                      // which makes Android draw dark status bar icons; otherwise Visible clears
                      // it. The assignment replaces every other system UI flag on the decor view.
                      w.DecorView.SystemUiVisibility = tintColor.AverageColorIsDark() ? (StatusBarVisibility)SystemUiFlags.LightStatusBar : StatusBarVisibility.Visible;
                  });
            }


            try
            {
                if ((Global.OSVersion != null) && (Global.OSVersion.Major >= 5))
                {
                    ApplyColor();
                }
                else if (new AlreTor.BLL.Sys.Version(Android.OS.Build.VERSION.Release).Major >= 5)
                {
                    ApplyColor();
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
        }

        protected void SetEdgeToEdgeUI(bool edgeToEdge)
        {
            try
            {
                // Passing true for edgeToEdge makes the window draw behind the system bars,
                // leaving insets to the content; false restores fitting inside them.
                AndroidX.Core.View.WindowCompat.SetDecorFitsSystemWindows(Window, !edgeToEdge);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
        }

        protected void SetStatusBarsAppearance(VisualAppearance appearance)
        {
            var windowInsetsController = new AndroidX.Core.View.WindowInsetsControllerCompat(Window, Window.DecorView);
            // Only Light turns on light status bars, which gives dark icons; any other appearance
            // turns the setting off.
            windowInsetsController.AppearanceLightStatusBars = appearance == VisualAppearance.Light;
        }

        #endregion

        public void RegisterInteractions()
        {
            if (legacyUserMessageHandler == null)
            {
                // The legacy handler answers at once without waiting for the user; see
                // HandleLegacyUserMessages.
                legacyUserMessageHandler = AlreTor.BLL.RxUI.RxInteraction.Interactions.LegacyUserMessages.RegisterHandler(interaction =>
                {
                    HandleLegacyUserMessages(interaction);
                });
            }

            if (interactionHandler == null)
            {
                // Async handler whose output defaults to None; dialog cases wait for the user's
                // choice before answering.
                interactionHandler = AlreTor.BLL.RxUI.RxInteraction.Interactions.Commands.RegisterHandler(async interaction =>
                {
                    var cmd = interaction.Input;
                    var recoveryOption = Command.RecoveryOption.None;
                    var waiting = false;

                    AlertDialog alertDialog = null;

                    switch (cmd.InteractionType)
                    {
                        case Command.InteractionTypes.AlertDialog:
                            waiting = true;
                            // The wait runs on a pool thread while the dialog is created on the
                            // main looper through Handler.Post, because views may only be touched
                            // on the main thread; the await finishes only when waiting turns
                            // false.
                            await Task.Run(() =>
                            {
                                new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
                                {
                                    // Null message or caption is shown as empty text; the last
                                    // callback ends the wait on dismissal, and the result for an
                                    // alert is always None.
                                    alertDialog = DialogUtils.ShowAlert(
                                        this,
                                        cmd.Message.EmptyIfNull(),
                                        cmd.Caption.EmptyIfNull(),
                                        cmd.AlertButtonTitle, null,
                                        () => { waiting = false; });
                                }));

                                // Loops until the dismiss callback on the main thread or the pause
                                // check below clears waiting; unlike the confirmation case, the
                                // alert stays on screen.
                                while (waiting)
                                {
                                    // Once OnPause has cleared interactionHandler, leaving the
                                    // activity ends the wait with None; otherwise the dismiss
                                    // callback ends it.
                                    if ((interactionHandler == null) && (alertDialog != null))
                                    {
                                        recoveryOption = Command.RecoveryOption.None;
                                        waiting = false;
                                    }
                                }
                            });

                            break;
                        case Command.InteractionTypes.ConfirmationDialog:
                            waiting = true;
                            await Task.Run(() =>
                            {
                                new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
                                {
                                    // RecoveryCommand1 and RecoveryCommand2 are dereferenced on
                                    // the main thread, so both have to be set on a confirmation
                                    // command.
                                    alertDialog = DialogUtils.ShowConfirmation(this,
                                                     cmd.Caption,
                                                     cmd.Message,
                                                     cmd.RecoveryCommand1.CommandName,
                                                     cmd.RecoveryCommand2.CommandName,
                                                     (dialog) =>
                                                     {
                                                         // Tapping the first or second button returns that
                                                         // command's CommandRecoveryOption, for example
                                                         // RecoveryCommand2's option after the second button;
                                                         // the third callback ends the wait with None.
                                                         recoveryOption = cmd.RecoveryCommand1.CommandRecoveryOption;
                                                         waiting = false;
                                                     },
                                                     (dialog) =>
                                                     {
                                                         recoveryOption = cmd.RecoveryCommand2.CommandRecoveryOption;
                                                         waiting = false;
                                                     },
                                                     (dialog) =>
                                                     {
                                                         waiting = false;
                                                     });
                                }));

                                while (waiting)
                                {
                                    if ((interactionHandler == null) && (alertDialog != null))
                                    {
                                        // Here the open dialog is also dismissed, and the caller
                                        // gets None instead of a button's option.
                                        alertDialog.Dismiss();
                                        recoveryOption = Command.RecoveryOption.None;
                                        waiting = false;
                                    }
                                }
                            });

                            break;
                        case Command.InteractionTypes.Descriptor:
                            // Subclasses answer descriptor interactions through
                            // HandleRxInteraction; the output is set here and not again after
                            // the switch.
                            recoveryOption = await HandleRxInteraction(interaction);
                            interaction.SetOutput(recoveryOption);
                            break;
                        case Command.InteractionTypes.Toast:
                            break;
                        case Command.InteractionTypes.SnackBar:
                            break;
                        default:
                            break;
                    }


                    // ReactiveUI's SetOutput throws if output was already set, so the Descriptor
                    // case, which set it above, is skipped; Toast, SnackBar and unknown types are
                    // answered with None here.
                    if (!interaction.IsHandled)
                    {
                        interaction.SetOutput(recoveryOption);
                    }
                });
            }
        }

        public void UnregisterInteractions()
        {
            if (interactionHandler != null)
            {
                interactionHandler.Dispose();
                interactionHandler = null;
            }

            if (legacyUserMessageHandler != null)
            {
                legacyUserMessageHandler.Dispose();
                legacyUserMessageHandler = null;
            }
        }

        /// <summary>
        /// Fire-and-forget handling: dialogs and toasts are posted to the main looper, button
        /// actions run from the dialog callbacks, and the interaction is answered before the user
        /// responds.
        /// </summary>
        void HandleLegacyUserMessages(IInteractionContext<Command, Command.RecoveryOption> interaction)
        {
            var cmd = interaction.Input;
            switch (cmd.InteractionType)
            {
                case Command.InteractionTypes.AlertDialog:
                    new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
                    {
                        DialogUtils.ShowAlert(this, cmd.Message, cmd.Caption, cmd.AlertIsCancelable);
                    }));
                    break;
                case Command.InteractionTypes.ConfirmationDialog:
                    new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
                    {
                        DialogUtils.ShowConfirmation(this,
                             cmd.Caption,
                             cmd.Message,
                             cmd.AlertIsCancelable,
                             cmd.RecoveryCommand1.CommandName,
                             cmd.RecoveryCommand2.CommandName,
                             cmd.RecoveryCommand1.CommandAction,
                             cmd.RecoveryCommand2.CommandAction);
                    }));
                    break;
                case Command.InteractionTypes.Toast:
                    // Strictly greater, so a DisplayDuration of 3000 gives Long while 2000 gives
                    // Short.
                    var duration = cmd.DisplayDuration > 2000 ? ToastLength.Long : ToastLength.Short;

                    new Handler(Looper.MainLooper).Post(new Java.Lang.Runnable(() =>
                    {
                        Toast toast = Toast.MakeText(this, cmd.Message, duration);
                        toast.SetGravity(GravityFlags.CenterHorizontal | GravityFlags.CenterVertical, 0, 0);
                        toast.Show();
                    }));
                    break;
                case Command.InteractionTypes.Hud:
                    // These subscriptions go into valueObservables, so they last until OnDestroy.
                    // SkipWhile only drops leading nulls; each later message, null included,
                    // dismisses the hud and shows the spinner again with the new text.
                    valueObservables.Add(cmd.HudMessageViewModel.WhenAnyValue(vm => vm.Message)
                                                   .SkipWhile(x => x == null)
                                                   .Subscribe(x =>
                                                   {
                                                       DialogUtils.Hud.Dismiss(this);
                                                       DialogUtils.Hud.ShowSpinner(this, x);
                                                   }));
                    // WhenAnyValue emits the current value right away, so a false initial value
                    // does nothing and the hud is dismissed once RequestDismissal becomes true.
                    valueObservables.Add(cmd.HudMessageViewModel.WhenAnyValue(vm => vm.RequestDismissal)
                                                   .Subscribe(x =>
                                                   {
                                                       if (x)
                                                       {
                                                           DialogUtils.Hud.Dismiss(this);
                                                       }
                                                   }));
                    break;
            }


            // Descriptor inputs are left without output here; every other type is answered with
            // None.
            if (cmd.InteractionType != Command.InteractionTypes.Descriptor)
            {
                interaction.SetOutput(Command.RecoveryOption.None);
            }
        }

        public void UnsubscribeValueObservables()
        {
            // After disposing, the list is emptied, so later hud messages start a fresh set of
            // subscriptions.
            valueObservables.ForEachIfNotNull<IDisposable>(x =>
            {
                x.Dispose();
            });
            valueObservables.ClearIfNotNull<IDisposable>();
        }

        protected int NextControlId()
        {
            // Pre-increments, so successive calls return 30001, 30002 and so on.
            controlId += 1;
            return controlId;
        }

        protected int PreviousControlId()
        {
            // Does not change the counter; after two NextControlId calls it returns 30001, the id
            // issued before the latest.
            return controlId - 1;
        }


        #region FRAGMENT HANDLING

        [Obsolete("Migrate to NavigationController")]
        protected void ShowFragment(ReactiveFragmentBase fragment)
        {
            ShowFragment(fragment, false);
        }

        [Obsolete("Migrate to NavigationController")]
        public void PushFragment(ReactiveFragmentBase fragment, int enterAnim = 0, int exitAnim = 0, int popEnterAnim = 0, int popExitAnim = 0)
        {
            ShowFragment(fragment, true, enterAnim, exitAnim, popEnterAnim, popExitAnim);
        }

        /// <param name="enterAnim">animation while fragment shows in</param>
        /// <param name="exitAnim">animation while fragment hides out</param>
        /// <param name="popEnterAnim">animation while fragment gets removed from backstack _and_ shows in</param>
        /// <param name="popExitAnim">animation while fragment gets removed from backstack _and_ hides out</param>
        [Obsolete("Migrate to NavigationController")]
        private void ShowFragment(ReactiveFragmentBase fragment, bool addToBackStack, int enterAnim = 0, int exitAnim = 0, int popEnterAnim = 0, int popExitAnim = 0)
        {
            FragmentTransaction transaction;
            // With all four animations set, the standard open transition is used and none of the
            // four resources apply; with only enter and exit set, e.g. PushFragment(f, a, b),
            // SetCustomAnimations(a, b) is used. The pop animations are passed in no branch.
            if (enterAnim > 0 && exitAnim > 0 && popEnterAnim > 0 && popExitAnim > 0)
            {
                transaction = SupportFragmentManager.BeginTransaction()
                                .SetTransition(AndroidX.Fragment.App.FragmentTransaction.TransitFragmentOpen);
            }
            else if (enterAnim > 0 && exitAnim > 0)
            {
                transaction = SupportFragmentManager.BeginTransaction()
                                .SetCustomAnimations(enterAnim, exitAnim);
            }
            else
            {
                transaction = SupportFragmentManager.BeginTransaction();
            }

            // Lets the fragment manager reorder and merge the operations within this transaction.
            transaction.SetReorderingAllowed(true);

            if (currentFragment != null)
            {
                transaction.Hide(currentFragment);
                // Hide leaves the fragment resumed, so OnPause is called here by hand; OnShow
                // below is the counterpart for a fragment that is shown again.
                currentFragment.OnPause();
            }

            // A fragment already added is shown again rather than added twice; a new one is tagged
            // with its full type name, which all instances of that type share.
            if (fragment.IsAdded)
            {
                transaction.Show(fragment);
                fragment.OnShow();
            }
            else
            {
                var fragmentTag = fragment.GetType().FullName;
                transaction.Add(contentLayoutResourceId, fragment, fragmentTag);
            }

            if (addToBackStack)
            {
                // CommitAllowingStateLoss still commits after the state is saved, at the cost of
                // the change being missing after a restore; the back stack entry lets PopFragment
                // undo the transaction.
                transaction.AddToBackStack(null)
                           .CommitAllowingStateLoss();
            }
            else
            {
                transaction.CommitAllowingStateLoss();
            }

            // Set right away although the commit runs later on the main thread.
            currentFragment = fragment;

        }

        [Obsolete("Migrate to NavigationController")]
        protected void PopFragment()
        {
            SupportFragmentManager.PopBackStack();
        }

        void PopFragment(string name)
        {
            // Flag 0 pops the entries above the named one and keeps the named entry itself.
            SupportFragmentManager.PopBackStack(name, 0);
        }

        [Obsolete("Migrate to NavigationController")]
        protected void PopToRootFragment()
        {
            if (SupportFragmentManager.BackStackEntryCount > 1)
            {
                // With back stack [A, B, C] this pops B and C inclusively and keeps A; with a
                // single entry nothing happens.
                SupportFragmentManager.PopBackStack(SupportFragmentManager.GetBackStackEntryAt(1).Id, (int)PopBackStackFlags.Inclusive);
            }
        }

        [Obsolete("Migrate to NavigationController")]
        protected void ClearFragmentBackStack()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
            {
                var firstBackStackEntry = SupportFragmentManager.GetBackStackEntryAt(0);
                // Popping the first entry inclusively empties the whole back stack.
                SupportFragmentManager.PopBackStack(firstBackStackEntry.Id, (int)PopBackStackFlags.Inclusive);
            }
        }

        protected void RemoveAllFragments()
        {
            var fragmentManager = SupportFragmentManager;
            var lstFragments = fragmentManager.Fragments;
            if (lstFragments == null)
            {
                return;
            }
            lstFragments.ForEach(x =>
            {
                if (x != null)
                {
                    // Each fragment gets its own transaction using Commit, which throws
                    // IllegalStateException once the activity state has been saved; the back stack
                    // is left as it is.
                    SupportFragmentManager.BeginTransaction().Remove(x).Commit();
                }
            });
        }

        #endregion

        protected virtual void SetupRXBindings() { }
        protected virtual void SetupRXValueObservables() { }

        /// <summary>
        /// Nothing in this base calls SetupRX; subclasses call it, and an override that skips base
        /// loses both hooks.
        /// </summary>
        protected virtual void SetupRX()
        {
            SetupRXBindings();
            SetupRXValueObservables();
        }

        protected virtual async Task<Command.RecoveryOption> HandleRxInteraction(IInteractionContext<Command, Command.RecoveryOption> interaction)
        {
            // Task.Delay(0) is already complete, so this returns None at once; an override's
            // result becomes the output of Descriptor interactions.
            await Task.Delay(0);
            return Command.RecoveryOption.None;
        }

        /// <summary>
        /// Called from OnCreate when a marked bundle is restored and from OnRestoreInstanceState on
        /// every restore.
        /// </summary>
        protected virtual void RestoreSavedInstanceState(Bundle savedInstanceState) { }

        public virtual void CleanUpPage() { }

        #region NAVIGATION BAR LEFT BUTTON

        protected virtual RelativeLayout SetNavigationBarLeftButton(int iconRes, Action action)
        {
            if (leftNavigationBarButtonsContainerRes > 0)
            {
                // The container is emptied first, so it holds at most one button made by this
                // method.
                ClearNavigationBarLeftButton();

                RelativeLayout leftButtonsContainer = GetNavBarLeftButtonsContainer();
                if (leftButtonsContainer == null) return null;

                RelativeLayout buttonContainer = new RelativeLayout(this);
                // A 50 by 50 tappable container, sized with the Pixels extension, around a 25 by
                // 25 icon centred in it.
                buttonContainer.SetRelativeLayoutParameters(50.Pixels(), 50.Pixels());


                ImageView buttonContainerIcon = new ImageView(this);
                buttonContainerIcon.SetImageResource(iconRes);

                buttonContainer.AddView(buttonContainerIcon);

                buttonContainerIcon.SetRelativeLayoutParameters(25.Pixels(), 25.Pixels(), new LayoutRuleInfo(LayoutRules.CenterInParent));

                buttonContainer.Click += (sender, e) =>
                {
                    // A null action makes the tap do nothing; the returned container lets the
                    // caller adjust the button further.
                    action?.Invoke();
                };

                leftButtonsContainer.AddView(buttonContainer);

                return buttonContainer;
            }

            return null;
        }

        protected void ClearNavigationBarLeftButton()
        {
            if (leftNavigationBarButtonsContainerRes > 0)
            {
                RelativeLayout leftButtonsContainer = GetNavBarLeftButtonsContainer();
                if (leftButtonsContainer != null)
                {
                    leftButtonsContainer.RemoveAllViews();
                }
            }
        }

        RelativeLayout GetNavBarLeftButtonsContainer()
        {
            return FindViewById<RelativeLayout>(leftNavigationBarButtonsContainerRes);
        }

        #endregion

        #region NAVIGATION BAR RIGHT BUTTON

        protected void ClearNavigationBarRightButtons()
        {
            if (rightNavigationBarButtonsContainerRes > 0)
            {
                LinearLayout rightButtonsContainer = GetNavBarRightButtonsContainer();
                if (rightButtonsContainer != null)
                {
                    rightButtonsContainer.RemoveAllViews();
                }
            }
        }

        LinearLayout GetNavBarRightButtonsContainer()
        {
            return FindViewById<LinearLayout>(rightNavigationBarButtonsContainerRes);
        }

        #endregion

        protected void ClearNavigationBarButtons()
        {
            // Clears only the right-hand container; a left button set by
            // SetNavigationBarLeftButton stays.
            ClearNavigationBarRightButtons();
        }


        protected void RestartApp(bool gently = true)
        {
            // Set before launching so other code can tell that the app is restarting.
            Global.IsAppRestarting = true;

            var packageName = this.PackageName;
            // GetLaunchIntentForPackage returns null when the package has no launcher activity, so
            // the app has to declare one for this call chain to work.
            Intent restartIntent = PackageManager.GetLaunchIntentForPackage(packageName);
            restartIntent.AddFlags(ActivityFlags.NewTask);
            restartIntent.AddFlags(ActivityFlags.ClearTop);

            StartActivity(restartIntent);

            // Gentle mode finishes every activity in this task and keeps the process; otherwise
            // the process is killed right after the new task is started.
            if (gently)
            {
                FinishAffinity();
            }
            else
            {
                Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
            }

        }
    }
}
