using AlreTor.BLL.CurrentPlatform.Helpers;
using API = Android.Util;

namespace AlreTor.BLL.CurrentPlatform
{

    public static class NumberExtensions
    {
        /// <summary>
        /// Converts a dip dimension and returns an integer pixel value.
        /// </summary>
        /// <param name="dips">The dip value (ie 17, 13, 9, 6, etc.)</param>
        /// <returns>The calculated pixel value</returns>
        public static int Pixels(this int dips)
        {
            return DisplayHelper.SharedInstance.GetPixelsFromDips(dips);
        }

        /// <summary>
        /// Converts a dip dimension and returns an integer pixel value.
        /// </summary>
        /// <param name="dips">The dip value (ie 17, 13, 9, 6, etc.)</param>
        /// <returns>The calculated pixel value</returns>
        public static int Px(this int dips)
        {
            return dips.Pixels();
        }

        /// <summary>
        /// Converts a pixel value to a dip value based on the screen density.
        /// This will return the closest dip value that would fit the pixels on a specific screen.
        /// </summary>
        /// <param name="pixels">The pixel value</param>
        /// <returns>The calculated dip value</returns>
        public static int Dips(this int pixels)
        {
            // The result is rounded up, so any fraction of a dip counts as a whole one. Example:
            // 10 px at density 3 gives ceil(3.33) = 4.
            return (int)System.Math.Ceiling(
                pixels / System.Convert.ToDouble(DisplayHelper.SharedInstance.Metrics.Density)
            );
        }

        /// <summary>
        /// Converts a pixel value to a dip value based on the screen density.
        /// This will return the closest dip value that would fit the pixels on a specific screen.
        /// </summary>
        /// <param name="pixels">The pixel value</param>
        /// <returns>The calculated dip value</returns>
        public static int Dp(this int pixels)
        {
            return pixels.Dips();
        }


        /// <summary>
        /// Converts the raw text size to a sp (scale independant pixel)
        /// </summary>
        /// <param name="rawTextSize">Raw text size</param>
        /// <returns>Pixel measurement based on the raw text size</returns>
        public static float Sp(this int rawTextSize)
        {
            return ((float)rawTextSize).Sp();
        }

        /// <summary>
        /// Converts a dip dimension and returns an integer pixel value.
        /// </summary>
        /// <param name="dips">The dip value (ie 17, 13, 9, 6, etc.)</param>
        /// <returns>The calculated pixel value</returns>
        public static int Px(this float dips)
        {
            // Zero maps to zero; any other value is rounded and clamped to at least 1 dip, so
            // small or negative inputs become 1 dip.
            if (dips == 0.0f)
            {
                return 0;
            }
            return dips.RoundedInt().Clamp(1, int.MaxValue).Px();
        }

        /// <summary>
        /// Converts the raw text size to a sp (scale independant pixel)
        /// </summary>
        /// <param name="rawTextSize">Raw text size</param>
        /// <returns>Pixel measurement based on the raw text size</returns>
        public static float Sp(this float rawTextSize)
        {
            // Zero returns 0 without calling ApplyDimension.
            if (rawTextSize == 0)
            {
                return 0;
            }
            else
            {
                // Scales by density and the user's font scale, so the value changes with the
                // system font-size setting.
                return API.TypedValue.ApplyDimension(
                    API.ComplexUnitType.Sp, rawTextSize, DisplayHelper.SharedInstance.Metrics
                );
            }
        }

        /// <summary>
        /// The share of total that part of count parts makes, in whole units (100, 1, 4 gives 25).
        /// </summary>
        public static int Fractions(int total, int part, int count)
        {
            return count == 0 ? 0 : total * part / count;
        }
    }
}
