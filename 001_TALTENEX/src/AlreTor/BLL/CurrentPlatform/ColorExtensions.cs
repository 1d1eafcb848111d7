/*
 * Converts Android colors. Brightness is the mean of the red, green and blue channels scaled to
 * 0..1 and split at 0.5 into light and dark. Colors can also become a ColorStateList or a
 * ColorInfo whose alpha is a fraction.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using AlreTor.BLL.Drawing;
using Exception = System.Exception;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class ColorExtensions
    {
        public static float AverageColor(this Color color)
        {
            var r = color.R;
            var g = color.G;
            var b = color.B;

            // Alpha is ignored; (255, 128, 0) gives 383 / 3 / 255 ≈ 0.5007, which counts as light.
            return (r + b + g) / 3f / 255f;
        }

        public static bool AverageColorIsLight(this Color color)
        {
            return color.AverageColor() >= .5f;
        }

        public static bool AverageColorIsDark(this Color color)
        {
            return color.AverageColor() < .5f;
        }

        public static ColorStateList ToColorStateList(this Color color)
        {
            return ColorStateList.ValueOf(color);
        }

        public static ColorInfo ToColorInfo(this Color color)
        {
            // An alpha of 128 becomes about 0.502.
            var alpha = color.A / 255f;
            return new ColorInfo(color.R, color.G, color.B, alpha);
        }
    }
}
