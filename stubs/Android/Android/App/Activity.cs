// Plain Android stand-in (stubs/): an activity, a screen of the app. Its lifecycle steps tell the
// application's lifecycle listeners, as Android's do; RunOnUiThread runs the work on the main thread.
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
        public string Title { get; set; }

        /// <summary>Whether this activity is the first of its task (the bottom of the activity stack, or started by the host outside it).</summary>
        public bool IsTaskRoot
        {
            get
            {
                var activities = ActivityStack.Activities;
                return activities.Count == 0 || activities[0] == this || !System.Linq.Enumerable.Contains(activities, this);
            }
        }

        /// <summary>The task goes behind other apps: on the stand-in device nothing else shows, so it stays as it is.</summary>
        public bool MoveTaskToBack(bool nonRoot) => nonRoot || IsTaskRoot;

        public bool HasWindowFocus => !IsFinishing && ActivityStack.Top is var top && (top == null || top == this);

        public int ThemeResId { get; private set; }

        public virtual void SetTheme(int resid) => ThemeResId = resid;

        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; } = Android.Content.PM.ScreenOrientation.Unspecified;

        /// <summary>The enter and exit animations asked for the last screen change (nothing animates).</summary>
        public (int Enter, int Exit) PendingTransition { get; private set; }

        public void OverridePendingTransition(int enterAnim, int exitAnim) => PendingTransition = (enterAnim, exitAnim);

        /// <summary>A touch goes to the content views first; if none takes it, to the activity.</summary>
        public virtual bool DispatchTouchEvent(Android.Views.MotionEvent ev)
            => ContentParent.DispatchTouchEvent(ev) || OnTouchEvent(ev);

        public virtual bool OnTouchEvent(Android.Views.MotionEvent e) => false;

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

        public virtual void OnAttachedToWindow() { }

        public virtual void OnDetachedFromWindow() { }

        /// <summary>Finishes this activity and those below it in its task: here, this one.</summary>
        public void FinishAffinity() => Finish();

        public Activity() { }

        protected Activity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application => Android.App.Application.Context as Application;

        public Android.Content.Intent Intent { get; set; } = new Android.Content.Intent();

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; private set; }

        public void RunOnUiThread(System.Action action)
        {
            if (Android.OS.Looper.MainLooper.IsCurrentThread)
                action();
            else
                Android.OS.Looper.MainLooper.Enqueue(action, 0);
        }

        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityStack.Finished(this);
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

        protected virtual void OnRestoreInstanceState(Android.OS.Bundle savedInstanceState) { }

        protected virtual void OnNewIntent(Android.Content.Intent intent) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Android.Content.Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus) { }

        Android.Views.ViewGroup contentParent;

        /// <summary>The window's content frame (android.R.id.content), which holds the content view.</summary>
        public Android.Views.ViewGroup ContentParent => contentParent ??= new Android.Widget.FrameLayout(this) { Id = Android.Resource.Id.Content };

        public virtual void SetContentView(Android.Views.View view)
        {
            ContentParent.RemoveAllViews();
            ContentParent.AddView(view);
            if (!ContentParent.IsAttachedToWindow)
            {
                ContentParent.DispatchAttachedToWindow();
                OnAttachedToWindow();
            }
        }

        /// <summary>No layout files are read here: the layout is a plain frame layout.</summary>
        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public Android.Views.View FindViewById(int id) => ContentParent.FindViewById(id);

        public T FindViewById<T>(int id) where T : Android.Views.View => FindViewById(id) as T;

        public Android.Views.LayoutInflater LayoutInflater => Android.Views.LayoutInflater.From(this);

        public Android.Views.View CurrentFocus { get; internal set; }

        public Result ResultCode { get; private set; } = Result.Canceled;

        public void SetResult(Result resultCode) => ResultCode = resultCode;

        public void SetResult(Result resultCode, Android.Content.Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void StartActivityForResult(Android.Content.Intent intent, int requestCode) => ActivityStack.Start(intent, requestCode);
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }
}
