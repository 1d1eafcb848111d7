// The colours a sheet's background gradient runs between.
using Android.Graphics;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool.SharePool
{
    public static class GradientShader
    {
        public class ColorScheme
        {
            public Color StartColor { get; set; }
            public Color EndColor { get; set; }
        }
    }
}
