/*
 * Android FrameLayout that implements IBaseView by storing an arbitrary Attachment object and a
 * settable intrinsic width and height.
 */
using Android.Content;
using AlreTor.BLL.UI;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class SSFrameLayout : Android.Widget.FrameLayout, IBaseView
    {
        public SSFrameLayout(Context context) : base(context) { }

        public object Attachment { get; set; }

        public int IntrinsicWidth { get; set; }

        public int IntrinsicHeight { get; set; }
    }
}
