using System;
using System.Numerics;

namespace AlreTor.BLL
{
    /// <summary>
    /// Checks and fallbacks for numbers where 0 (or null) means "not set".
    /// </summary>
    public static class NumberValueExtensions
    {
        /// <summary>True where the value is above 0.</summary>
        public static bool HasPositiveValue<T>(this T value) where T : INumber<T> => value > T.Zero;

        /// <summary>True where the value is set and above 0.</summary>
        public static bool HasPositiveValue<T>(this T? value) where T : struct, INumber<T> => value.HasValue && value.Value > T.Zero;

        /// <summary>The value, or 0 where it is null.</summary>
        public static T GetValueOrZero<T>(this T? value) where T : struct, INumber<T> => value ?? T.Zero;

        /// <summary>The value as invariant text, or "" where it is 0.</summary>
        public static string EmptyIfZero<T>(this T value) where T : INumber<T> =>
            T.IsZero(value) ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>The value as invariant text, or "" where it is null or 0.</summary>
        public static string EmptyIfZero<T>(this T? value) where T : struct, INumber<T> =>
            value.HasValue ? value.Value.EmptyIfZero() : string.Empty;

        /// <summary>The value, or fallback where the value is 0.</summary>
        public static T ValueIfZero<T>(this T value, T fallback) where T : INumber<T> => T.IsZero(value) ? fallback : value;

        /// <summary>The value, or null where it is 0.</summary>
        public static T? NullIfZero<T>(this T value) where T : struct, INumber<T> => T.IsZero(value) ? null : value;

        /// <summary>True where the value is null or the type's default (0).</summary>
        public static bool IsNullOrDefault<T>(this T? value) where T : struct => !value.HasValue || value.Value.Equals(default(T));

        /// <summary>True where the value is the type's default (0).</summary>
        public static bool IsNullOrDefault<T>(this T value) where T : struct => value.Equals(default(T));

        /// <summary>True where the value is set and equals expected.</summary>
        public static bool HasValueOf<T>(this T? value, T expected) where T : struct => value.HasValue && value.Value.Equals(expected);

        /// <summary>value / divisor, rounded down.</summary>
        public static int DivideToFloor(this int value, float divisor) => (int)MathF.Floor(value / divisor);

        /// <summary>value / divisor, rounded down.</summary>
        public static int DivideToFloor(this float value, float divisor) => (int)MathF.Floor(value / divisor);

        /// <summary>The value rounded up to a whole number.</summary>
        public static double Ceilinged(this double value) => Math.Ceiling(value);

        /// <summary>The value rounded up to a whole number.</summary>
        public static float Ceilinged(this float value) => MathF.Ceiling(value);

        /// <summary>True where the value is not 0 (a stored 0/1 flag read as a bool).</summary>
        public static bool ToBoolean(this int value) => value != 0;

        /// <summary>True where min &lt;= value &lt;= max.</summary>
        public static bool IsBetween<T>(this T value, T min, T max) where T : INumber<T> => value >= min && value <= max;
    }
}
