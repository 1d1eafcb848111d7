using Android.App;

namespace AlreTor.BLL.CurrentPlatform
{
    public abstract partial class SSApplication
    {
        /// <summary>Called when the window insets of an activity change.</summary>
        protected virtual void OnWindowInsetsChanged(Activity activity, AndroidX.Core.View.WindowInsetsCompat insets)
        {
        }
    }
}
