// Plain stand-in (stubs/) for Google's Material components: a chip, a checkable button that keeps its look.
namespace Google.Android.Material.Chip
{
    public partial class Chip : global::Android.Widget.CheckBox
    {
        /// <summary>
        /// The properties below are only stored and change nothing drawn, whereas Material's chip
        /// redraws itself when they are set.
        /// </summary>
        public Chip(global::Android.Content.Context context) : base(context) { }

        public bool Checkable { get; set; }

        public global::Android.Content.Res.ColorStateList RippleColor { get; set; }

        public bool EnsureMinTouchTargetSize { get; private set; } = true;

        public void SetEnsureMinTouchTargetSize(bool flag) => EnsureMinTouchTargetSize = flag;

        public bool CloseIconVisible { get; set; }

        public bool CheckedIconVisible { get; set; } = true;

        public float ChipCornerRadius { get; set; }

        public float ChipStrokeWidth { get; set; }

        public global::Android.Content.Res.ColorStateList ChipBackgroundColor { get; set; }

        public global::Android.Content.Res.ColorStateList ChipStrokeColor { get; set; }

        public float ChipMinHeight { get; set; }

        public float ChipStartPadding { get; set; }

        public float ChipEndPadding { get; set; }

        public float TextStartPadding { get; set; }

        public float TextEndPadding { get; set; }

        public global::Android.Graphics.Drawables.Drawable ChipIcon { get; set; }

        public bool ChipIconVisible { get; set; }
    }
}
