// Plain Android stand-in (stubs/): the application's activity lifecycle listeners, told of each
// activity's lifecycle steps.
using System.Collections.Generic;

namespace Android.App
{
    public partial class Application
    {
        readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        protected Application(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            context ??= this;
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Add(callback);

        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => lifecycleCallbacks.Remove(callback);

        internal void DispatchActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState)
        {
            // Dispatch runs only when the host calls these internal methods, whereas on Android
            // the framework calls the callbacks itself; each one walks a copy of the list, so a
            // callback may unregister during it.
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityCreated(activity, savedInstanceState);
        }

        internal void DispatchActivityStarted(Activity activity)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityStarted(activity);
        }

        internal void DispatchActivityResumed(Activity activity)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityResumed(activity);
        }

        internal void DispatchActivityPaused(Activity activity)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityPaused(activity);
        }

        internal void DispatchActivityStopped(Activity activity)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityStopped(activity);
        }

        internal void DispatchActivityDestroyed(Activity activity)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivityDestroyed(activity);
        }

        internal void DispatchActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState)
        {
            foreach (var callback in lifecycleCallbacks.ToArray())
                callback.OnActivitySaveInstanceState(activity, outState);
        }

        public partial interface IActivityLifecycleCallbacks : Android.Runtime.IJavaObject
        {
            void OnActivityCreated(Activity activity, Android.OS.Bundle savedInstanceState);

            void OnActivityStarted(Activity activity);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityStopped(Activity activity);

            void OnActivityDestroyed(Activity activity);

            void OnActivitySaveInstanceState(Activity activity, Android.OS.Bundle outState);
        }
    }
}
