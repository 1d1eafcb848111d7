// Plain stand-in (stubs/) for AndroidX: an activity that hosts fragments; its lifecycle steps move
// its fragments along (see FragmentManager). As on Android, starting runs the transactions that
// are still pending, and the fragments are resumed after the activity's own OnResume (OnPostResume).
namespace AndroidX.Fragment.App
{
    public partial class FragmentActivity : Android.App.Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentActivity() { }

        protected FragmentActivity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => supportFragmentManager ??= new FragmentManager(this);

        internal FragmentManager.State FragmentState { get; private set; }

        void MoveFragments(FragmentManager.State state)
        {
            FragmentState = state;
            SupportFragmentManager.DispatchState();
        }

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            MoveFragments(FragmentManager.State.ViewCreated);
        }

        protected override void OnStart()
        {
            base.OnStart();
            MoveFragments(FragmentManager.State.Started);
            SupportFragmentManager.ExecutePendingTransactions();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            MoveFragments(FragmentManager.State.Resumed);
        }

        protected override void OnPause()
        {
            MoveFragments(FragmentManager.State.Started);
            base.OnPause();
        }

        protected override void OnStop()
        {
            MoveFragments(FragmentManager.State.ViewCreated);
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            MoveFragments(FragmentManager.State.None);
            SupportFragmentManager.IsDestroyed = true;
            base.OnDestroy();
        }

        AndroidX.Activity.OnBackPressedDispatcher onBackPressedDispatcher;

        /// <summary>Back goes to the latest enabled callback; with none, the default below.</summary>
        public AndroidX.Activity.OnBackPressedDispatcher OnBackPressedDispatcher
            => onBackPressedDispatcher ??= new AndroidX.Activity.OnBackPressedDispatcher(DefaultBack);

        /// <summary>Back pops the fragment back stack first; with nothing to pop the activity finishes.</summary>
        void DefaultBack()
        {
            if (!SupportFragmentManager.PopBackStackImmediate())
                base.OnBackPressed();
        }

        public override void OnBackPressed() => OnBackPressedDispatcher.OnBackPressed();

        public AndroidX.Activity.Result.ActivityResultLauncher RegisterForActivityResult(AndroidX.Activity.Result.Contract.ActivityResultContract contract, AndroidX.Activity.Result.IActivityResultCallback callback)
            => new AndroidX.Activity.Result.ActivityResultLauncher.Registered(contract, callback);
    }
}
