// Plain stand-in (stubs/) for AndroidX: starts an activity for a result, named by the bindings as a parameter.
namespace AndroidX.Activity.Result
{
    public abstract partial class ActivityResultLauncher : Java.Lang.Object
    {
        public abstract void Launch(Java.Lang.Object input);

        public virtual void Unregister() { }

        /// <summary>
        /// A launcher registered by an activity or fragment. Nothing else runs on the stand-in
        /// device, so a launched activity comes back at once, cancelled and without data.
        /// </summary>
        internal sealed partial class Registered : ActivityResultLauncher
        {
            readonly Contract.ActivityResultContract contract;
            readonly IActivityResultCallback callback;

            public Registered(Contract.ActivityResultContract contract, IActivityResultCallback callback)
            {
                this.contract = contract;
                this.callback = callback;
            }

            public override void Launch(Java.Lang.Object input)
                => callback?.OnActivityResult(contract is Contract.ActivityResultContracts.StartActivityForResult ? new ActivityResult((int)Android.App.Result.Canceled, null) : null);
        }
    }

    public partial interface IActivityResultCallback : Android.Runtime.IJavaObject
    {
        void OnActivityResult(Java.Lang.Object result);
    }

    public sealed partial class ActivityResult : Java.Lang.Object
    {
        public ActivityResult(int resultCode, Android.Content.Intent data)
        {
            ResultCode = resultCode;
            Data = data;
        }

        public int ResultCode { get; }

        public Android.Content.Intent Data { get; }
    }
}
