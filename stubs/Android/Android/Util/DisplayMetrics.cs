// Plain Android stand-in (stubs/): the stand-in device's display: 1080 x 2400 px at density 2.625
// (420 dpi), as DeviceDisplay has it.
namespace Android.Util
{
    public partial class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// On Android a new DisplayMetrics holds zeros until it is filled; here every new one
        /// already has the values below.
        /// </summary>
        public float Density { get; set; } = 2.625f;

        public DisplayMetricsDensity DensityDpi { get; set; } = (DisplayMetricsDensity)420;

        public float ScaledDensity { get; set; } = 2.625f;

        public int WidthPixels { get; set; } = 1080;

        public int HeightPixels { get; set; } = 2400;

        public float Xdpi { get; set; } = 420f;

        public float Ydpi { get; set; } = 420f;
    }

    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, High = 240, Xhigh = 320, Xxhigh = 480, Xxxhigh = 640
    }

    public enum ComplexUnitType
    {
        Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5
    }

    /// <summary>Unit conversion as Android does it.</summary>
    public partial class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }
}
