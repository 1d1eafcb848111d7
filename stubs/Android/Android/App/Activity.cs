// Plain Android stand-in (stubs/): an activity, a screen of the app. Its lifecycle steps tell the
// application's lifecycle listeners, as Android's do; RunOnUiThread runs the work.
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
        public Activity() { }

        protected Activity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application => Android.App.Application.Context as Application;

        public Android.Content.Intent Intent { get; set; } = new Android.Content.Intent();

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        public void RunOnUiThread(System.Action action) => action();

        public virtual void Finish()
        {
            IsFinishing = true;
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState)
            => Application?.DispatchActivityCreated(this, savedInstanceState);

        protected virtual void OnStart() => Application?.DispatchActivityStarted(this);

        protected virtual void OnResume() => Application?.DispatchActivityResumed(this);

        protected virtual void OnPause() => Application?.DispatchActivityPaused(this);

        protected virtual void OnStop() => Application?.DispatchActivityStopped(this);

        protected virtual void OnDestroy()
        {
            IsDestroyed = true;
            Application?.DispatchActivityDestroyed(this);
        }

        protected virtual void OnSaveInstanceState(Android.OS.Bundle outState)
            => Application?.DispatchActivitySaveInstanceState(this, outState);
    }
}
