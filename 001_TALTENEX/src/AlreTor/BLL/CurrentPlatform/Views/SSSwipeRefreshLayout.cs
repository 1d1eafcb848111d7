/*
 * Adds one switch for pull-to-refresh: SetPullEnabled toggles the layout and sets how far a pull
 * must travel to trigger a refresh.
 */
namespace AlreTor.BLL.CurrentPlatform.Views
{
    using System;
    using Android.Content;
    using Android.Util;
    using AndroidX.SwipeRefreshLayout.Widget;
    using AlreTor.BLL;

    public class SSSwipeRefreshLayout : SwipeRefreshLayout
    {
        public SSSwipeRefreshLayout(Context context) : base(context)
        {
        }

        public SSSwipeRefreshLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SSSwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetPullEnabled(bool enabled)
        {
            this.Enabled = enabled;
            // Disabling sets the trigger distance to int.MaxValue, so no pull can reach it;
            // enabling uses 120.Px().
            SetDistanceToTriggerSync(enabled ? 120.Px() : int.MaxValue);
        }
    }
}
