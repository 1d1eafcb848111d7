// Plain Android stand-in (stubs/): AndroidX's MotionEventCompat.
namespace AndroidX.Core.View
{
    public partial class MotionEventCompat
    {
        public static int GetActionMasked(Android.Views.MotionEvent e) => (int)e.ActionMasked;
    }
}
