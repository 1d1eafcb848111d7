using Android.Content;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.CustomViews
{
    /// <summary>
    /// A small spinning wheel shown in place of (or on top of) a view while work is in progress.
    /// The wheel's colour is one of a few presets, kept for the drawing.
    /// </summary>
    public class ProgressView : ProgressBar
    {
        public enum WheelColor
        {
            White,
            Black,
            Red,
            ToolBarColor,
        }

        public ProgressView(Context context, WheelColor wheelColor) : base(context)
        {
            Color = wheelColor;
            Indeterminate = true;
        }

        public WheelColor Color { get; }

        /// <summary>Set when the wheel sits in a relative layout, where it is centred on the view it replaces.</summary>
        public bool IsInRelativeParent { get; set; }

        public bool IsSpinning { get; private set; }

        public void Start()
        {
            IsSpinning = true;
            this.Visible();
        }

        public void Stop()
        {
            IsSpinning = false;
            this.Gone();
        }
    }
}
