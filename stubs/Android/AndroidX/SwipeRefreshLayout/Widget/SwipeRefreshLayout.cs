// Plain stand-in (stubs/) for AndroidX: pull to refresh. A pull (PerformRefresh) sets it
// refreshing and tells its refresh listeners; the app sets Refreshing back when done.
using System;

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public partial class SwipeRefreshLayout : Android.Views.ViewGroup
    {
        public int DistanceToTriggerSync { get; private set; } = 64;

        public void SetDistanceToTriggerSync(int distance) => DistanceToTriggerSync = distance;

        public SwipeRefreshLayout(Android.Content.Context context) : base(context) { }

        public SwipeRefreshLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        protected SwipeRefreshLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public bool Refreshing { get; set; }

        public event EventHandler Refresh;

        public int[] ColorSchemeColors { get; private set; }

        public void SetColorSchemeColors(params int[] colors) => ColorSchemeColors = colors;

        /// <summary>
        /// This stub drops the color, unlike AndroidX's SwipeRefreshLayout, which sets the
        /// background color of the progress spinner.
        /// </summary>
        public void SetProgressBackgroundColorSchemeColor(int color) { }

        public void SetProgressViewOffset(bool scale, int start, int end) { }

        public void PerformRefresh()
        {
            if (!Enabled || Refreshing)
                return;
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}
