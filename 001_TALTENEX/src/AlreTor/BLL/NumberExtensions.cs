using System;
using System.Globalization;

namespace AlreTor.BLL
{
    /// <summary>
    /// Rounding, clamping and percentages of numbers, platform-neutral (the pixel conversions are
    /// in CurrentPlatform.NumberExtensions).
    /// </summary>
    public static class NumberExtensions
    {
        /// <summary>Null for 0, else the value (an id of 0 stands for none).</summary>
        public static int? NullIfZero(this int value) => value == 0 ? null : value;

        /// <summary>Rounded to the nearest whole number, halves away from zero (2.5 gives 3).</summary>
        public static int RoundedInt(this float value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);

        public static int RoundedInt(this double value) => (int)Math.Round(value, MidpointRounding.AwayFromZero);

        /// <summary>Rounded to the nearest whole value, halves away from zero, keeping the type.</summary>
        public static float Rounded(this float value) => MathF.Round(value, MidpointRounding.AwayFromZero);

        public static double Rounded(this double value) => Math.Round(value, MidpointRounding.AwayFromZero);

        /// <summary>The whole part (the fraction is cut off: 2.7 gives 2).</summary>
        public static int ToInt(this float value) => (int)value;

        public static int ToInt(this double value) => (int)value;

        public static int ToInt(this long value) => (int)value;

        /// <summary>The smallest whole number not below the value (1.2 gives 2).</summary>
        public static int CeilingedInt(this float value) => (int)Math.Ceiling(value);

        public static int CeilingedInt(this double value) => (int)Math.Ceiling(value);

        /// <summary>The largest whole number not above the value (1.8 gives 1.0).</summary>
        public static double Floored(this double value) => Math.Floor(value);

        public static double ToDouble(this int value) => value;

        public static long ToLong(this int value) => value;

        public static bool IsOdd(this int value) => value % 2 != 0;

        /// <summary>The value, moved into [min, max] when it lies outside.</summary>
        public static T Clamp<T>(this T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
                return min;
            if (value.CompareTo(max) > 0)
                return max;
            return value;
        }

        /// <summary>The value, or min when it is below min.</summary>
        public static T Clamp<T>(this T value, T min) where T : IComparable<T>
        {
            return value.CompareTo(min) < 0 ? min : value;
        }

        /// <summary>The given percent of the value, rounded to a whole number.</summary>
        public static int Percent(this int value, int percent) => (value * percent / 100f).RoundedInt();

        public static int Percent(this int value, float percent) => (value * percent / 100f).RoundedInt();

        public static float Percent(this float value, float percent) => value * percent / 100f;

        /// <summary>The enum member with the given number.</summary>
        public static T ToEnum<T>(this int value) where T : Enum => (T)Enum.ToObject(typeof(T), value);

        /// <summary>
        /// A size given in device-independent units as the platform's view unit: pixels on
        /// Android (CurrentPlatform's Px), so 10 is the same physical size at any screen density.
        /// </summary>
        public static int UIDimension(this int value) => CurrentPlatform.NumberExtensions.Px(value);

        public static float UIDimension(this float value) => CurrentPlatform.NumberExtensions.Px(value);

        /// <summary>
        /// A byte count as text in the largest unit that keeps it at 1 or more, with at most two
        /// decimals: 512 gives "512 B", 1536 gives "1.5 KB".
        /// </summary>
        public static string ToReadableFileSize(this long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            var unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString("0.##", CultureInfo.InvariantCulture) + " " + units[unit];
        }
    }
}
