/*
 * Hosts one page fragment in its own activity, using the flexible page template. A caller stores
 * the fragment in the static PendingFragment through Start, which launches this activity. OnCreate
 * then sets the title and mounts that fragment. Touches pass through an optional gesture detector,
 * whose swipe, drag and tap events are forwarded to the app's current page fragment. Back presses
 * go through a dispatcher callback that either sends the task to the background, asks the page
 * whether it may close, or finishes the activity.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Notification;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Notification;
using System.Runtime.CompilerServices;
using AndroidX.Activity;
using AndroidX.AppCompat.App;

#nullable disable

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    /// <summary>
    /// Because these configuration changes are declared, Android does not recreate the activity on
    /// rotation or keyboard changes. It calls OnConfigurationChanged instead.
    /// </summary>
    [Android.App.Activity(
        Label = "HoldenDK Fodbold",
        Name = "taltenex.dhf.fodboldApp.FragmentHostActivity",
        WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateHidden,
        ConfigurationChanges = ConfigChanges.Touchscreen | ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class FragmentHostActivity : ActivityBase<FrameLayout>
    {
        private GestureDetector                           _gestureDetector;
        private SSGestureDetector                         _screenGestureDetector;

        private BackPressedCallback _backPressedCallback;

        #region PresentedPageFragmentType


        public static bool DidHandleSavedInstanceState { get; set; } = false;

        /// <summary>
        /// This is static, so it is shared by all instances. Start sets it before launching, and
        /// OnCreate reads it without clearing it, so a later creation picks up whatever value it
        /// holds then.
        /// </summary>
        public static DialogFragment PendingFragment { get; set; }

        #endregion

        public static void Start(DialogFragment fragment)
        {
            PendingFragment = fragment;
            Intent intent = new Intent(SSApplication.CurrentActivity, typeof(FragmentHostActivity));
            SSApplication.CurrentActivity.StartActivity(intent);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Mode, layout and title are set before base.OnCreate so they are in place when the
            // base builds the page. A ReactiveFragmentBase supplies an accessible page name, and
            // any other fragment gets a fixed title.
            Mode = PageMode.FlexibleController;
            LayoutResId = Resource.Layout.taltenex_ui_page_flexible_template;

            if (PendingFragment is ReactiveFragmentBase swiftFragment)
            {
                Title = AccessibilityUtils.VoiceOver.GetPageName(swiftFragment.AnalyticsPageName);
            }
            else
            {
                Title = "TALTENEX Fodbold app";
            }
            base.OnCreate(savedInstanceState);
            

            if (PendingFragment is not null)
            {
                InitPageFragment(PendingFragment);
            }

            InitBackPressedHandling();
        }

        protected override void OnDestroy()
        {
            // Every handler is detached, whichever ones were attached. The back callback's
            // reference to this activity is cleared before disposal, so a late back press does
            // nothing.
            base.OnDestroy();
            
            if (_screenGestureDetector is not null)
            {
                _screenGestureDetector.OnSwipeLeft -= HandleOnSwipeLeft;
                _screenGestureDetector.OnSwipeRight -= HandleOnSwipeRight;
                _screenGestureDetector.OnSwipeUp -= HandleOnSwipeUp;
                _screenGestureDetector.OnSwipeDown -= HandleOnSwipeDown;
                _screenGestureDetector.OnDragStarted -= HandleOnDragStarted;
                _screenGestureDetector.OnSingleTap -= HandleOnSingleTap;
            }
            if (_gestureDetector is not null)
            {
                _gestureDetector.Dispose();
                _gestureDetector = null;
            }
            if (_backPressedCallback is not null)
            {
                _backPressedCallback.CleanUp();
                _backPressedCallback.Dispose();
                _backPressedCallback = null;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            SSNotificationCenter.Current.Delegate.DequeueNotificationResponseActionIfNeeded();
        }

        #region This

        #region Gestures

        /// <summary>
        /// Handlers are subscribed only for the flags requested. The Android GestureDetector wraps
        /// the listener, and DispatchTouchEvent feeds it every touch.
        /// </summary>
        public void InitGestureDetector(SSGestureDetector.GestureType gestures)
        {
            _screenGestureDetector = new SSGestureDetector(gestures);
            if (gestures.HasFlag(SSGestureDetector.GestureType.Swipe))
            {
                _screenGestureDetector.OnSwipeLeft += HandleOnSwipeLeft;
                _screenGestureDetector.OnSwipeRight += HandleOnSwipeRight;
                _screenGestureDetector.OnSwipeUp += HandleOnSwipeUp;
                _screenGestureDetector.OnSwipeDown += HandleOnSwipeDown;
            }

            if (gestures.HasFlag(SSGestureDetector.GestureType.Drag))
            {
                _screenGestureDetector.OnDragStarted += HandleOnDragStarted;
            }

            if (gestures.HasFlag(SSGestureDetector.GestureType.SingleTap))
            {
                _screenGestureDetector.OnSingleTap += HandleOnSingleTap;
            }
            
            _gestureDetector = new GestureDetector(this, _screenGestureDetector);
        }

        private void HandleOnSwipeLeft()
        {
            App.CurrentPageFragment.OnScreenSwiped(SSGestureDetector.GestureDirection.Left);
        }
        private void HandleOnSwipeRight()
        {
            App.CurrentPageFragment.OnScreenSwiped(SSGestureDetector.GestureDirection.Right);
        }
        private void HandleOnSwipeUp()
        {
            App.CurrentPageFragment.OnScreenSwiped(SSGestureDetector.GestureDirection.Up);
        }
        private void HandleOnSwipeDown()
        {
            App.CurrentPageFragment.OnScreenSwiped(SSGestureDetector.GestureDirection.Down);
        }
        /// <summary>
        /// The page always gets the raw drag direction. Only pages that opt into global scroll
        /// updates also get a scroll-start event, with left and right drags mapped to Undefined.
        /// </summary>
        private void HandleOnDragStarted(SSGestureDetector.GestureDirection direction)
        {
            App.CurrentPageFragment.OnScreenDragStarted(direction);
            if (App.CurrentPageFragment.ReceiveGlobalScrollUpdates)
            {
                FragmentBase page = App.CurrentPageFragment;
                Direction eventDirection;
                switch (direction)
                {
                    case SSGestureDetector.GestureDirection.Up :
                        eventDirection = Direction.Up;
                        break;
                    case SSGestureDetector.GestureDirection.Down :
                        eventDirection = Direction.Down;
                        break;
                    default:
                        eventDirection = Direction.Undefined;
                        break;
                }
                page.OnGlobalScrollStarted(eventDirection);
            }
        }
        private void HandleOnSingleTap()
        {
            App.CurrentPageFragment.OnScreenTapped();
        }
        #endregion

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // The detector only watches touches. Its result is ignored, so normal dispatch always
            // goes ahead and no touch is consumed here.
            _gestureDetector?.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }

        #region Control Generation

        public new int NextControlId()
        {
            return base.NextControlId();
        }

        #endregion
        #endregion

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);
        }

        #region BackNavigation

        private void InitBackPressedHandling()
        {
            _backPressedCallback = new BackPressedCallback(this);
            OnBackPressedDispatcher.AddCallback(this, _backPressedCallback);
        }

        /// <summary>
        /// A root activity is moved to the background rather than finished, so the task stays
        /// alive. A ReactiveFragmentBase page can veto closing by returning false from
        /// OnBackNavigation. Any other page finishes at once with a backward transition.
        /// </summary>
        private void HandleBackNavigation()
        {
            void Run()
            {
                Finish();
                App.SetActivityTransitions(this, NavigationDirection.Backward, true);
            }
            SSLogger.Log("BACK");
            if (IsTaskRoot)
            {
                MoveTaskToBack(false);

                return;
            }
            var currentPageFragment = SupportFragmentManager.FindFragmentByTag(PageFragmentTag);
            if (currentPageFragment is FragmentBase fragmentBase && fragmentBase.IsPresented)
            {
                SSLogger.Log(""); 
            }
            if (currentPageFragment is ReactiveFragmentBase swiftFragment)
            {
                if (swiftFragment.OnBackNavigation())
                {
                    Run();
                }
            }
            else
            {
                Run();
            }
        }
        #endregion

        private class BackPressedCallback : OnBackPressedCallback
        {
            private FragmentHostActivity _hostActivity;

            /// <summary>
            /// Passing true registers the callback as enabled, so every back press reaches
            /// HandleBackNavigation while it is registered.
            /// </summary>
            public BackPressedCallback(FragmentHostActivity hostActivity) : base(true)
            {
                _hostActivity = hostActivity;
            }
            public override void HandleOnBackPressed()
            {
                _hostActivity?.HandleBackNavigation();
            }

            public void CleanUp()
            {
                _hostActivity = null;
            }
        }
    }
}
