// Plain stand-in (stubs/) for AndroidX: a fragment, a part of a screen. Its fragment manager
// moves it through its lifecycle (attach, create, create view, start, resume and back down).
namespace AndroidX.Fragment.App
{
    public partial class Fragment : Java.Lang.Object
    {
        public Fragment() { }

        protected Fragment(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        FragmentManager childFragmentManager;

        public FragmentActivity Activity { get; internal set; }

        public Android.Content.Context Context => Activity;

        public FragmentManager FragmentManager { get; internal set; }

        public FragmentManager ParentFragmentManager => FragmentManager ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not associated with a fragment manager.");

        public FragmentManager ChildFragmentManager => childFragmentManager ??= new FragmentManager(this);

        public Fragment ParentFragment { get; internal set; }

        public Android.Views.View View { get; internal set; }

        public Android.OS.Bundle Arguments { get; set; }

        public string Tag { get; internal set; }

        public int Id { get; internal set; }

        public bool IsAdded { get; internal set; }

        public bool IsHidden { get; internal set; }

        public bool IsResumed { get; internal set; }

        public bool IsRemoving { get; internal set; }

        public bool IsDetached { get; internal set; }

        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == Android.Views.ViewStates.Visible;

        public bool RetainInstance { get; set; }

        public bool UserVisibleHint { get; set; } = true;

        public Android.Content.Res.Resources Resources => RequireContext().Resources;

        public Android.Content.Context RequireContext() => Context ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to a context.");

        public FragmentActivity RequireActivity() => Activity ?? throw new Java.Lang.IllegalStateException($"Fragment {this} not attached to an activity.");

        public Android.Views.View RequireView() => View ?? throw new Java.Lang.IllegalStateException($"Fragment {this} did not return a View from onCreateView() or this was called before onCreateView().");

        public string GetString(int resId) => RequireContext().GetString(resId);

        public Android.Views.LayoutInflater LayoutInflater => Android.Views.LayoutInflater.From(Context);

        public virtual void OnAttach(Android.Content.Context context) { }

        public virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        public virtual Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState) { }

        public virtual void OnActivityCreated(Android.OS.Bundle savedInstanceState) { }

        public virtual void OnViewStateRestored(Android.OS.Bundle savedInstanceState) { }

        public virtual void OnStart() { }

        public virtual void OnResume() { }

        public virtual void OnPause() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }

        public virtual void OnDetach() { }

        public virtual void OnHiddenChanged(bool hidden) { }

        public virtual void OnSaveInstanceState(Android.OS.Bundle outState) { }

        public virtual void OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data) { }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }

        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

        public virtual void OnLowMemory() { }

        public void StartActivity(Android.Content.Intent intent) => RequireContext().StartActivity(intent);

        public void StartActivityForResult(Android.Content.Intent intent, int requestCode) => RequireActivity().StartActivityForResult(intent, requestCode);

        /// <summary>
        /// The options bundle is dropped; AndroidX passes it on with the intent.
        /// </summary>
        public void StartActivityForResult(Android.Content.Intent intent, int requestCode, Android.OS.Bundle options) => RequireActivity().StartActivityForResult(intent, requestCode);

        /// <summary>
        /// Does nothing, so OnRequestPermissionsResult is never called from here; AndroidX asks the
        /// system and reports the answer.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) { }

        /// <summary>
        /// Always false, whatever the permission; AndroidX asks the host activity.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;

        public AndroidX.Activity.Result.ActivityResultLauncher RegisterForActivityResult(AndroidX.Activity.Result.Contract.ActivityResultContract contract, AndroidX.Activity.Result.IActivityResultCallback callback)
            => new AndroidX.Activity.Result.ActivityResultLauncher.Registered(contract, callback);
    }
}
