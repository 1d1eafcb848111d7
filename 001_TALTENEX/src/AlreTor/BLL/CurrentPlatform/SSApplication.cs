using System;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// The app's Application base: it follows the activities' lifecycles, keeps the activity the
    /// user is on (the last one resumed) and hands each step to the app, telling it whether an
    /// activity is the first one created in the process.
    /// </summary>
    public abstract partial class SSApplication : Android.App.Application, Android.App.Application.IActivityLifecycleCallbacks
    {
        bool hadActivity;

        /// <summary>The activity the user is on; null before the first one resumes.</summary>
        public static Activity CurrentActivity { get; private set; }

        /// <summary>The application's context.</summary>
        public static Android.Content.Context AppContext => Android.App.Application.Context;

        protected SSApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(this);
        }

        protected virtual void OnActivityLifecycleCallback_OnCreated(Activity activity, Bundle savedInstanceState, bool isFirstActivity)
        {
        }

        protected virtual void OnActivityLifecycleCallback_OnResumed(Activity activity)
        {
        }

        void IActivityLifecycleCallbacks.OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            var isFirstActivity = !hadActivity;
            hadActivity = true;
            // The first activity is current from its creation, so the app's start-up work can use it.
            if (isFirstActivity)
                CurrentActivity = activity;
            OnActivityLifecycleCallback_OnCreated(activity, savedInstanceState, isFirstActivity);
        }

        void IActivityLifecycleCallbacks.OnActivityResumed(Activity activity)
        {
            CurrentActivity = activity;
            OnActivityLifecycleCallback_OnResumed(activity);
        }

        void IActivityLifecycleCallbacks.OnActivityDestroyed(Activity activity)
        {
            if (CurrentActivity == activity)
                CurrentActivity = null;
        }

        void IActivityLifecycleCallbacks.OnActivityStarted(Activity activity) { }

        void IActivityLifecycleCallbacks.OnActivityPaused(Activity activity) { }

        void IActivityLifecycleCallbacks.OnActivityStopped(Activity activity) { }

        void IActivityLifecycleCallbacks.OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        /// <summary>Called when the window insets of an activity change.</summary>
        protected virtual void OnWindowInsetsChanged(Activity activity, AndroidX.Core.View.WindowInsetsCompat insets)
        {
        }
    }
}
