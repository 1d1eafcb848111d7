/*
 * Base Android activity that hosts a page fragment and turns a view model's request properties
 * into UI actions, such as presenting pages, invoking static UI methods, showing help overlays,
 * reloading lists and closing or popping navigation. OnCreate inflates the layout named by
 * LayoutResId into RootLayout, or restarts the app when created from saved state. The first or
 * restored OnResume then takes FragmentHostActivity.PendingFragment, styles the drawer menu and
 * status bar, and attaches the fragment through InitPageFragment. SetupRXValueObservables
 * subscribes to BaseViewModel properties, keeps each subscription in valueObservables and runs
 * handlers on the synchronization context current at setup time. CleanUpPage, run from OnDestroy,
 * notifies the view model, unregisters interactions and subscriptions for pages that are neither
 * sidebar nor pager children, releases media picker files and drops all view references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Linq.Expressions;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Media;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Social;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Drawing;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    /// <summary>
    /// TContentLayout is the type that RootLayout is fetched as in OnCreate, from the view with id
    /// activity_root.
    /// </summary>
    [Activity(Label = "ActivityBase")]
    public class ActivityBase<TContentLayout> : CurrentPlatform.Views.ReactiveAppCompatActivityBase<TContentLayout>
    where TContentLayout : View
    {
        #region Types

        /// <summary>
        /// InitPageFragment adds the page fragment under this tag and looks it up by the same tag,
        /// so a fragment already added under it is not added a second time.
        /// </summary>
        public const string PageFragmentTag = "_PageFragment_";

        #endregion

        #region Members

        protected bool DidFillView;

        /// <summary>
        /// Selects which optional list subscriptions SetupRXValueObservables creates; when null,
        /// none of the SectionedListView, FlatListView or ContextMenu subscriptions are made.
        /// </summary>
        protected UIFeature[] UIFeatures;

        protected CurrentPlatform.Views.SSMenuControl FloatingMenu;
        protected FrameLayout FloatingMenuContainer;
        protected int FloatingMenuIconSize;

        #endregion

        #region Private members

        private bool _didInitPageFragment;

        private FrameLayout _bottomGapFillerView;
        private Color _bottomGapFillerViewColor;
        /// <summary>
        /// Set as soon as the fade-in starts, so RevealPageTopBackgroundImageIfNeeded runs the fade
        /// at most once per activity.
        /// </summary>
        private bool _pageTopBackgroundImageRevealed;
        /// <summary>
        /// Gate for the reveal: while this is false, RevealPageTopBackgroundImageIfNeeded returns
        /// without touching the image.
        /// </summary>
        private bool _pageTopBackgroundImageLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// Alias for the base class ContentLayout. OnCreate fills it from the view with id
        /// activity_root, and CleanUpPage resets it to default.
        /// </summary>
        protected TContentLayout RootLayout
        {
            get => ContentLayout;
            set => ContentLayout = value;
        }

        /// <summary>
        /// Layout resource for OnCreate to inflate. It must be set before OnCreate runs; zero or a
        /// negative value skips inflation, and RootLayout then stays unset.
        /// </summary>
        protected int LayoutResId { get; set; }

        /// <summary>
        /// SetupRXValueObservables subscribes to this view model and makes no subscriptions when it
        /// is null, so it has to be assigned before subscriptions are set up.
        /// </summary>
        public virtual ViewModelBase BaseViewModel { get; protected set; }
        public ImageReference PageTopBackgroundImageReference { get; set; }
        protected ImageView PageTopBackgroundImage { get; set; }
        public PageMode Mode { get; set; }
        protected LinearLayout PageHeaderElementsContainer { get; set; }
        protected LinearLayout PageFooterElementsContainer { get; set; }
        protected CurrentPlatform.Views.SSConstraintLayout PageHeaderView { get; set; }
        protected CurrentPlatform.Views.SSConstraintLayout ContentHeaderView { get; set; }
        protected CurrentPlatform.Views.SSConstraintLayout ContentContainerView { get; set; }

        /// <summary>
        /// Assigned by InitPageFragment only when the added fragment is a FragmentBase, and cleared
        /// by CleanUpPage.
        /// </summary>
        public FragmentBase PageFragment { get; set; }
        protected bool AdjustNavigationBarOnListViewScrolled { get; set; }
        protected CurrentPlatform.Views.SSMenuControl TabBar { get; set; }
        protected CurrentPlatform.Views.SSMenuControl SegmentedControl { get; set; }
        protected RecyclerViewExtended RecyclerView { get; set; }
        protected ScrollViewExtended ScrollView { get; set; }
        protected bool DelayNavigationBarLogo { get; set; }
        protected int InitialTabIndex { get; set; }
        /// <summary>
        /// The setter always stores the color but applies it right away only when the filler view
        /// exists; otherwise the value just waits in the field.
        /// </summary>
        protected Color BottomGapFillerViewColor
        {
            get => _bottomGapFillerViewColor;
            set
            {
                _bottomGapFillerViewColor = value;

                _bottomGapFillerView?.SetBackgroundColor(_bottomGapFillerViewColor);
            }
        }

        public bool IsPushed { get; set; }
        public bool IsPresented { get; set; }
        public Action OnRequestChildViewControllerRemoval { get; set; }

        #endregion

        #region Interface

        /// <summary>
        /// The app lifecycle hooks in this region do nothing by default; subclasses override the
        /// ones they need.
        /// </summary>
        public virtual void OnAppWillMoveToForeground()
        {

        }

        public virtual void OnAppMovedToBackground()
        {

        }

        public virtual void OnAppDidActivate()
        {

        }

        public virtual void OnAppWillDeactivate()
        {

        }

        #endregion

        #region Virtual

        /// <summary>
        /// Called from the PageHeaderItems subscription on the captured UI context each time a
        /// non-null value is set. The base version does nothing.
        /// </summary>
        protected virtual void OnPageHeaderItemsWasSet()
        {

        }

        #endregion

        #region Permissions

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            // Required by MAUI Essentials
            Microsoft.Maui.ApplicationModel.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Forward permission response handling to AlreTor
            PermissionHelper.Instance.HandleOnRequestPermissionsResult(AlreTor.BLL.CurrentPlatform.SSApplication.CurrentActivity, requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        #endregion

        #region Overridden methods

        protected override void OnCreate(Bundle savedInstanceState)
        {

            // Set before either base.OnCreate call, so the flag is already on when the base class
            // runs its creation in both the restore path and the normal path.
            SavedInstanceStateEnabled = true;

            // When recreated from saved state the activity does not rebuild its page. It still
            // calls base.OnCreate, which Android requires before OnCreate returns, then restarts
            // the app and skips layout inflation.
            if (savedInstanceState.IsSavedInstanceState())
            {
                base.OnCreate(savedInstanceState);

                RestartApp(true);

                return;
            }

            base.OnCreate(savedInstanceState);

            // Inflate content layout if layoutResId is set
            if (LayoutResId > 0)
            {
                // The inflated layout must contain a view with id activity_root. That view becomes
                // RootLayout and also serves as the page fragment container in InitPageFragment.
                SetContentView(LayoutResId);

                RootLayout = FindViewById<TContentLayout>(Resource.Id.activity_root);
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // While the app is restarting, for example after the restore path in OnCreate, resume
            // does no page setup at all.
            if (App.IsRestarting)
            {
                return;
            }

            // Pending fragment handling runs only on the first resume or after recreation from
            // saved state, so coming back to the activity later does not attach the fragment
            // again.
            if (resumeCount == 1 || IsFromSavedInstanceState)
            {
                if (FragmentHostActivity.PendingFragment != null)
                {
                    if (FragmentHostActivity.PendingFragment is FragmentBase pendingFragment)
                    {
                        // Must run before PendingFragment is cleared, because ConfigureMainMenu
                        // reads its drawer target from FragmentHostActivity.PendingFragment
                        // itself.
                        ConfigureMainMenu();

                        var pageBackgroundColor = pendingFragment.GetPageBackgroundColor();
                        // The status bar style follows the page's background. For example, a white
                        // page background averages as light and gives VisualAppearance.Light; a
                        // dark one gives VisualAppearance.Dark.
                        SetStatusBarsAppearance(pageBackgroundColor.AverageColorIsLight() ? VisualAppearance.Light : VisualAppearance.Dark);

                        // Passing restored as false means the fragment is added unless it is
                        // already the one registered under PageFragmentTag.
                        InitPageFragment(FragmentHostActivity.PendingFragment, false);

                        // Cleared only after attaching, so a later pass does not attach the same
                        // fragment again. A pending fragment that is not a FragmentBase is neither
                        // attached nor cleared here.
                        FragmentHostActivity.PendingFragment = null;
                    }
                }

                // The transparent status bar is applied on every qualifying resume, even when no
                // fragment was pending.
                StatusBarColor = StyleManager.AppColor.Transparent.Color;

                ColorizeStatusBar();
            }
        }

        public override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();

             var hasWindowFocus = HasWindowFocus;
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Lets the view model react to the page leaving the foreground; nothing happens when
            // no view model is set.
            BaseViewModel?.OnAssociatedViewPause();
        }

        protected override void OnDestroy()
        {
            // Cleanup runs before base.OnDestroy, while the views and view model are still
            // referenced.
            CleanUpPage();

            base.OnDestroy();
        }

        #endregion

        #region Clean up

        public override void CleanUpPage()
        {
            // Unsubscribe from observables
            if (Mode != PageMode.Sidebar && Mode != PageMode.PagerChild)
            {
                // Resets the global sticky focus id so it is not left pointing at a control of
                // this page.
                AlreTor.BLL.Global.StickyFocusControlID = null;

                // A subclass can set CallBaseViewModelOnAssociatedViewFinish to false so the view
                // model is not told that its view finished.
                if (CallBaseViewModelOnAssociatedViewFinish)
                {
                    BaseViewModel?.OnAssociatedViewFinish();
                }

                // Sidebar and pager-child pages skip this block, so their interactions and value
                // subscriptions stay registered after this cleanup.
                UnregisterInteractions();
                UnsubscribeValueObservables();
            }


            // Release MediaPicker files
            CurrentPlatform.Media.SSMediaPicker.Release(this);

            // Dropping the view references releases the activity's hold on its view tree. Getters
            // such as GetPageHeaderView and GetFloatingMenu return null afterwards.
            RootLayout = default(TContentLayout);
            PageTopBackgroundImage = null;
            PageHeaderElementsContainer = null;
            PageFooterElementsContainer = null;
            PageHeaderView = null;
            ContentHeaderView = null;
            ContentContainerView = null;
            PageFragment = null;
            TabBar = null;
            SegmentedControl = null;
            RecyclerView = null;
            ScrollView = null;
            FloatingMenu = null;
            FloatingMenuContainer = null;
        }

        #endregion

        #region ActivityResult

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Base handling always runs first. Only the matching request code is forwarded, and
            // any exception from the forwarded handler is discarded, so it never leaves
            // OnActivityResult.
            base.OnActivityResult(requestCode, resultCode, data);

            try
            {
                // Facebook activity request code
                if (requestCode == 64206)
                {
                    FacebookManager.Instance.HandleOnActivityResult(requestCode, resultCode, data);
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #region Observables

        protected override void SetupRXValueObservables()
        {
            // Without a view model no subscriptions are made at all, not even the busy indicator.
            if (BaseViewModel == null)
            {
                // No more observables - return now
                return;
            }

            // ActivityIndicator
            valueObservables.Add(
                UiUtils.DefaultViewModelIsBusyDisposable(this, RootLayout)
            );

            // In each subscription below, WhenAnyValue emits the property's current value on
            // subscribe and Where drops nulls. ObserveOn posts handlers to the
            // SynchronizationContext.Current captured when this method runs, so this method has to
            // be called from the UI thread for handlers that touch views.
            if (UIFeatures != null)
            {
                // SectionedListView
                if (UIFeatures.Contains(UIFeature.SectionedListView))
                {
                    // Each subscription is appended to valueObservables, next to the busy
                    // indicator subscription added above.
                    valueObservables.Add(
                        BaseViewModel
                            .WhenAnyValue(vm => vm.SectionedListItems)
                            .Where(x => x != null)
                            .ObserveOn(SynchronizationContext.Current)
                            .Subscribe(x =>
                            {

                                // Hack to fix that the background image doesn't appear when the listview is empty
                                if (RecyclerView != null)
                                {
                                    // Only the fact that a list was assigned matters here, not its
                                    // contents. The reveal is still subject to the loaded and
                                    // already-revealed guards.
                                    RevealPageTopBackgroundImageIfNeeded();
                                }
                            })
                    );
                }

                // FlatListView
                if (UIFeatures.Contains(UIFeature.FlatListView))
                {
                    valueObservables.Add(
                        BaseViewModel
                            .WhenAnyValue(vm => vm.FlatListItems)
                            .Where(x => x != null)
                            .ObserveOn(SynchronizationContext.Current)
                            .Subscribe(x =>
                            {
                                // Hack to fix that the background image doesn't appear when the listview is empty
                                if (RecyclerView != null)
                                {
                                    // Same reveal as for the sectioned list, triggered by the flat
                                    // list property instead.
                                    RevealPageTopBackgroundImageIfNeeded();
                                }
                            })
                    );
                }

                // ContextMenu
                if (UIFeatures.Contains(UIFeature.ContextMenu))
                {
                    valueObservables.Add(
                        BaseViewModel
                            .WhenAnyValue(vm => vm.ContextMenuItems)
                            .Where(x => x != null)
                            .ObserveOn(SynchronizationContext.Current)
                            .Subscribe(x =>
                            {
                            })
                    );
                }
            }

            // PageHeaderItems
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.PageHeaderItems)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // Runs for every non-null PageHeaderItems assignment, including a value
                        // already present when the subscription starts.
                        OnPageHeaderItemsWasSet();
                    })
            );

            // PresentPage
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.PageRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // True only for types derived from PageRequest, not for PageRequest
                        // itself; this decides which constructor is tried first.
                        var isSubclassRequest = x.GetType().IsSubclassOf(typeof(AppPageManager.PageRequest));
                        // A page name the manager does not know gives null, which leaves
                        // pageOpened false.
                        var pageType = AppPageManager.SharedInstance.GetPageType(x.PageName);
                        var pageOpened = false;
                        if (pageType != null)
                        {
                            // Only Present builds a fragment here; it is presented as a dialog
                            // fragment and pageOpened is set once it is shown.
                            if (x.PresentationMode == PagePresentationMode.Present)
                            {
                                // Determine wich kind of constructor we're calling depending on PageRequest subclass or not
                                FragmentBase pageFragment = null;
                                // A derived request uses only the constructor that takes the
                                // request, so a page type without one throws out of this handler.
                                if (isSubclassRequest)
                                {
                                    pageFragment = (FragmentBase)Activator.CreateInstance(pageType, new object[] { x });
                                }
                                else
                                {
                                    // Activityresult compatibility - Try to call default contructor and try where request is the parameter instead
                                    Exception defaultConstructorException = null;
                                    // The two slots record separately whether a constructor was
                                    // missing or whether a constructor existed but failed, across
                                    // both attempts below.
                                    MissingMethodException requestConstructorException = null;
                                    FragmentBase finalFragment = null;

                                    try
                                    {
                                        // An exception thrown inside a constructor arrives wrapped
                                        // in TargetInvocationException, so it goes to
                                        // defaultConstructorException rather than to the
                                        // MissingMethodException slot.
                                        finalFragment = (FragmentBase)Activator.CreateInstance(pageType);
                                    }
                                    catch (Exception exc)
                                    {
                                        if (exc is MissingMethodException missingMethodException)
                                        {
                                            requestConstructorException = missingMethodException;
                                        }
                                        else
                                        {
                                            defaultConstructorException = exc;
                                        }
                                    }

                                    // The request constructor is tried only when the parameterless
                                    // attempt produced nothing, and success clears both recorded
                                    // errors. For example, a page with only a (PageRequest)
                                    // constructor fails the first call with MissingMethodException
                                    // and is then created here.
                                    if (finalFragment == null)
                                    {
                                        try
                                        {
                                            finalFragment = (FragmentBase)Activator.CreateInstance(pageType, new object[] { x });
                                            requestConstructorException = null;
                                            defaultConstructorException = null;
                                        }
                                        catch (Exception exc)
                                        {
                                            if (exc is MissingMethodException missingMethodException)
                                            {
                                                requestConstructorException = missingMethodException;
                                            }
                                            else
                                            {
                                                defaultConstructorException = exc;
                                            }
                                        }
                                    }

                                    // The missing-constructor error is rethrown first. If the
                                    // parameterless constructor was missing and the request
                                    // constructor then threw inside its body, the first
                                    // MissingMethodException leaves the handler, because the
                                    // second catch fills only the other slot.
                                    if (requestConstructorException != null)
                                    {
                                        throw requestConstructorException;
                                    }

                                    if (defaultConstructorException != null)
                                    {
                                        throw defaultConstructorException;
                                    }

                                    pageFragment = finalFragment;
                                }

                                if (pageFragment != null)
                                {
                                    pageFragment.Present();
                                    // pageOpened is set only when Present returns without
                                    // throwing.
                                    pageOpened = true;
                                }
                            }
                            else
                            {
                                // Every mode other than Present opens pageType as a new activity,
                                // so for those modes the registered page type has to be an
                                // activity type.
                                pageOpened = true;

                                StartActivity(new Intent(this, pageType));
                            }
                        }

                        // Show error if not production
                        if (AlreTor.BLL.Global.IsDev && !pageOpened)
                        {
                            // In dev builds an unknown page name produces an alert instead of
                            // doing nothing; outside dev nothing is shown.
                            RxInteraction.Command.ShowAlertDialog("Sidetypen kunne ikke åbnes", TXT.Info, TXT.Ok);
                        }
                    })
            );

            // InvokeStaticMethods
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.InvokeUIMethodRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        try
                        {
                            //Deconstructing with pattern matching, requires data types
                            (string className, string methodName, object[] parameters) = x.Value;

                            //calls class invoke names
                            var methodNameString = AppLayerInteractionUtils.GetUIClassPath(className);
                            // Type.GetType returns null for a name it cannot resolve. The
                            // GetMethod call below then throws, and the catch shows the not-found
                            // alert.
                            var type = Type.GetType(methodNameString);

                            //find functions to invoke
                            var parameterTypes = parameters.NotNullAndAny() ? Type.GetTypeArray(parameters) : null;

                            // With no arguments the method is looked up by name only, which throws
                            // AmbiguousMatchException if the name is overloaded. With arguments,
                            // their runtime types select the overload, and a null element makes
                            // GetTypeArray throw. All of these land in the catch below.
                            var method = parameterTypes == null ? type.GetMethod(methodName) : type.GetMethod(methodName, parameterTypes);
                            if (method != null)
                            {
                                //Is Static Method Detection
                                if (method.IsStatic)
                                {
                                    //Static method
                                    method?.Invoke(null, parameters);
                                }
                                else
                                {
                                    // Instance methods are found but never invoked, because no
                                    // target object is available to call them on.
                                    DialogUtils.ShowAlert(this, "Only static methods supported in the current version", "");
                                }

                            }
                            else
                            {
                                DialogUtils.ShowAlert(this, "Method not found with the required name or signature", "");
                            }
                        }
                        catch (Exception exc)
                        {
                            // Exceptions raised by the invoked method itself also end up here,
                            // wrapped in TargetInvocationException. The console log keeps the
                            // detail, while the alert shows the same generic not-found text.
                            exc.WriteToConsole(false);
                            DialogUtils.ShowAlert(this, "Method not found with the required name or signature", "");
                        }
                    })
            );

            // ShowHelp
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.InvokeHelpPage)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // Each non-null InvokeHelpPage value opens a new overlay that shows it as
                        // help HTML; tapping the overlay or its negative button closes it.
                        FullScreenOverlayView.FullScreenOverlayView
                            .Create(this)
                            .With(o =>
                            {
                                o.SetContentType(FullScreenOverlayView.FullScreenOverlayView.ContentType.HelpContentHtml);
                                o.SetSource(x);
                                o.SetLayout(FullScreenOverlayView.FullScreenOverlayView.Layout.Default);
                                o.NegativeButtonClick += (sender, e) =>
                                {
                                    o.Close();
                                };
                                o.Click += (sender, e) =>
                                {
                                    o.Close();
                                };
                                o.Show();
                            });
                    })
            );

            // ListReloadRequest
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.ListReloadRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // RecyclerView and its Source must already be set when a reload is
                        // requested; the request object's content is not used.
                        RecyclerView.Source.NotifyDataSetChanged();
                    })
            );

            // ListEnableRequest
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.ListEnableRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // The flag is read through Value, so false disables and true enables the
                        // list; both calls are skipped when no RecyclerView exists.
                        if (!x.Value)
                        {
                            RecyclerView?.Disable();
                        }
                        else
                        {
                            RecyclerView?.Enable();
                        }
                    })
            );

            // CloseViewRequest
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.CloseViewRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        // A presented dialog fragment is dismissed in preference to popping
                        // navigation, and only one of the two happens.
                        if (AppGlobal.Instance.PresentedFragment != null)
                        {
                            AppGlobal.Instance.PresentedFragment.Dismiss(null);
                        }
                        else
                        {
                            NavigationUtils.Pop();
                        }

                        // Afterwards SSApplication.CurrentActivity is finished; this is the
                        // activity registered as current and not necessarily this instance.
                        AlreTor.BLL.CurrentPlatform.SSApplication.CurrentActivity.Finish();
                    })
            );

            // NavigateToRootRequest
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.NavigateToRootRequest)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                        if (AppGlobal.Instance.PresentedFragment != null)
                        {
                            // Popping to root waits for the dismissal callback, so the root page
                            // appears only after the presented fragment is gone.
                            AppGlobal.Instance.PresentedFragment.Dismiss(() =>
                            {
                                NavigationUtils.PopToRoot(this);
                            });
                        }
                        else
                        {
                            NavigationUtils.PopToRoot(this);
                        }
                    })
            );

            // ListViewEditing
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.ListViewEditing)
                    .SkipWhile(x => x == ListViewEditingMode.None)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                    })
            );

            // ListViewRefresh
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.ListRefreshUpdate)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {
                    })
            );

            // TabBarBadgeValueUpdate
            valueObservables.Add(
                BaseViewModel
                    .WhenAnyValue(vm => vm.TabBarBadgeValueUpdate)
                    .Where(x => x != null)
                    .ObserveOn(SynchronizationContext.Current)
                    .Subscribe(x =>
                    {

                    })
            );
        }

        #endregion

        #region InitPageFragment

        protected void InitPageFragment(DialogFragment fragment, bool restored = false)
        {
            // The page fragment goes into the activity_root view, the same view that RootLayout
            // was fetched from in OnCreate.
            const int pageFragmentContainerId = Resource.Id.activity_root;
            var existingFragment = SupportFragmentManager.FindFragmentByTag(PageFragmentTag);
            // A restored call, or a fragment that is already the one under PageFragmentTag, adds
            // nothing and leaves PageFragment and contentLayoutResourceId unchanged.
            if (!restored && fragment != existingFragment)
            {
                // Remember the page container layout in the case of inline pages
                // Used for rendering new fragments inline fragments (pages placed in a fragment container)
                contentLayoutResourceId = pageFragmentContainerId;

                // Remember pageFragment    
                if (fragment is FragmentBase baseFragment)
                {
                    // Fragments that are not FragmentBase are still added but are not remembered
                    // in PageFragment.
                    PageFragment = baseFragment;
                }

                // Add rather than Replace keeps whatever is already in the container. Commit only
                // schedules the transaction, so the fragment is attached after this method
                // returns, not during it.
                var transaction = SupportFragmentManager.BeginTransaction();
                transaction.Add(pageFragmentContainerId, fragment, PageFragmentTag);
                transaction.Commit();
            }
        }

        #endregion

        #region Background image

        private void RevealPageTopBackgroundImageIfNeeded()
        {
            RevealPageTopBackgroundImageIfNeeded(false);
        }

        /// <summary>
        /// The guards run in order: the image must be marked loaded, not yet revealed, present, and
        /// not fully opaque. The revealed flag is set only when a fade actually starts, so an image
        /// already at alpha 1 can still be faded later if its alpha drops.
        /// </summary>
        private void RevealPageTopBackgroundImageIfNeeded(bool delayed)
        {
            if (!_pageTopBackgroundImageLoaded)
            {
                return;
            }

            if (_pageTopBackgroundImageRevealed)
            {
                return;
            }

            if (PageTopBackgroundImage != null && PageTopBackgroundImage.Alpha < 1F)
            {
                _pageTopBackgroundImageRevealed = true;

                if (delayed)
                {
                    // The delayed path passes an extra 500 to FadeTo; both paths fade to full
                    // opacity with 250.
                    PageTopBackgroundImage.FadeTo(1F, 250, 500);
                }
                else
                {
                    PageTopBackgroundImage.FadeTo(1F, 250);
                }
            }
        }

        /// <summary>
        /// Returns null before a subclass assigns the image, and again after CleanUpPage.
        /// </summary>
        public ImageView GetPageTopBackgroundImage()
        {
            return PageTopBackgroundImage;
        }

        #endregion

        /// <summary>
        /// Returns null until a subclass sets PageHeaderView, and again after CleanUpPage.
        /// </summary>
        public CurrentPlatform.Views.SSConstraintLayout GetPageHeaderView()
        {
            return PageHeaderView;
        }

        #region Main menu

        /// <summary>
        /// Acts only when the pending fragment is a FragmentBase and the activity layout has an
        /// activity_drawer view. The drawer found is stored on the fragment, null included.
        /// </summary>
        private void ConfigureMainMenu()
        {
            if (FragmentHostActivity.PendingFragment is FragmentBase fragmentBase)
            {
                fragmentBase.Drawer = FindViewById<AndroidX.DrawerLayout.Widget.DrawerLayout>(Resource.Id.activity_drawer);

                if (fragmentBase.Drawer != null)
                {
                    var navigationView = fragmentBase.Drawer.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.MainMenuLayout);

                    var v = navigationView;
                    if (v != null)
                    {
                        // The menu panel is made 20.Px() narrower than the screen width.
                        v.SetWidth(AlreTor.BLL.CurrentPlatform.Screen.Width - 20.Px());
                    }

                    // Top padding clears the status bar plus 20.Px(), and bottom padding clears
                    // the system navigation bar, so the menu content stays out from under both.
                    navigationView?.SetPadding(0, DisplayHelper.SharedInstance.StatusBarHeight + 20.Px(), 0, DisplayHelper.SharedInstance.SystemNavigationBarHeight);

                    var lyContentContainer = navigationView.FindViewById<FrameLayout>(Resource.Id.lyContentContainer);
                    // The content area gets a rounded red background and the list area below a
                    // rounded white one, with different first corner values, 20.Px() and 10.Px().
                    lyContentContainer.SetRoundedBackground(StyleManager.AppColor.TaltenexRed.Color, 20.Px(), 0, 0, 0);

                    var bg = navigationView.FindViewById<FrameLayout>(Resource.Id.lyListContainer);
                    bg.SetRoundedBackground(StyleManager.AppColor.White.Color, 10.Px(), 0, 0, 0);

                    var logo = navigationView.FindViewById<FrameLayout>(Resource.Id.activity_main_menu);
                    logo.SetBackgroundColor(StyleManager.AppColor.White.Color);
                }
            }
        }


        #endregion

        #region Floating menu

        /// <summary>
        /// A second call returns early once the menu exists. FloatingMenuContainer must be set
        /// before the first call, since the factory adds the menu to it.
        /// </summary>
        protected virtual void InitFloatingMenu()
        {
            if (FloatingMenu != null)
            {
                return;
            }

            FloatingMenu = FloatingMenuFactory.Add(FloatingMenuContainer);

            // A single icon size, derived from the menu's item size with Percent(40), is shared by
            // all items.
            var iconSize = FloatingMenu.ItemSize.Percent(40);

            FloatingMenu.AddItem(new SSMenuControlItemModel()
                .SetIcon(new ImageReference(AppResourceUtils.ToDrawableId("menu-icon-chat"), ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(iconSize)
                .SetIdentifier("Rip")
                .SetItemClicked((item) =>
                {
                    DialogUtils.Toast.Show(this, item.Identifier);
                })
            );

            FloatingMenu.AddItem(new SSMenuControlItemModel()
                .SetIcon(new ImageReference(AppResourceUtils.ToDrawableId("menu-icon-chat"), ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(iconSize)
                .SetIdentifier("Rap")
                .SetItemClicked((item) =>
                {
                    DialogUtils.Toast.Show(this, item.Identifier);
                })
            );

            FloatingMenu.AddItem(new SSMenuControlItemModel()
                .SetIcon(new ImageReference(AppResourceUtils.ToDrawableId("menu-icon-chat"), ImageReference.ReferenceType.EmbeddedResource))
                .SetIconSize(iconSize)
                .SetIdentifier("Rup")
                .SetItemClicked((item) =>
                {
                    DialogUtils.Toast.Show(this, item.Identifier);
                })
            );

            // Animation is switched off while the menu is built and first shown, then switched
            // back on, so only later changes animate.
            FloatingMenu.AnimateChangesEnabled = false;
            FloatingMenu.Build();
            FloatingMenu.Show(true);
            FloatingMenu.AnimateChangesEnabled = true;
        }

        /// <summary>
        /// Null until InitFloatingMenu has run, and again after CleanUpPage.
        /// </summary>
        public CurrentPlatform.Views.SSMenuControl GetFloatingMenu()
        {
            return FloatingMenu;
        }

        #endregion

        #region Adjust UI on list view scrolled

        protected float AdjustUIOnListViewScrolledSensitivity { get; set; } = 1F;

        protected bool OpaqueNavigationBarOnListViewScrollLimitExceeded { get; set; } = true;

        #endregion

        #region AutoRevealPageTopBackgroundImage

        protected bool AutoRevealPageTopBackgroundImage { get; set; } = true;

        #endregion

        #region SetupRXOnPageViewWillAppearIfNeeded

        protected bool SetupRXOnPageViewWillAppearIfNeeded { get; set; } = true;

        #endregion

        /// <summary>
        /// The initial white is read from StyleManager when the activity object is constructed,
        /// before OnCreate.
        /// </summary>
        protected Color PageBackgroundColor { get; set; } = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color;

        protected Color BottomContentBackgroundColor { get; set; } = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color;

        protected VisualAppearance StatusBarStyle { get; set; } = VisualAppearance.Dark;

        public ColorInfo BusyActivitySpinnerColor { get; set; } = ColorInfo.White;

        public ColorInfo BusyActivitySpinnerBackgroundColor { get; set; } = ColorInfo.Black;

        /// <summary>
        /// CleanUpPage reads this flag to decide whether BaseViewModel.OnAssociatedViewFinish is
        /// called; it has no effect for sidebar or pager-child pages.
        /// </summary>
        public bool CallBaseViewModelOnAssociatedViewFinish { get; set; } = true;

        public List<SSMenuControlItemModel> FloatingMenuItems { get; protected set; } = new List<SSMenuControlItemModel>();
    }
}
