// Plain Android stand-in (stubs/): a progress bar keeps its progress and whether it spins.
namespace Android.Widget
{
    public partial class ProgressBar : Android.Views.View
    {
        public ProgressBar(Android.Content.Context context) : base(context) { }

        public ProgressBar(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context) { }

        public bool Indeterminate { get; set; }

        public int Progress { get; set; }

        public int Max { get; set; } = 100;

        public Android.Content.Res.ColorStateList IndeterminateTintList { get; set; }

        public Android.Content.Res.ColorStateList ProgressTintList { get; set; }
    }
}
