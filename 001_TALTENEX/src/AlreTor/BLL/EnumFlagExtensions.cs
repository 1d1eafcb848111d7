using System;

namespace AlreTor.BLL
{
    public static class EnumFlagExtensions
    {
        /// <summary>True where every bit of flag is set in value.</summary>
        public static bool Has<T>(this T value, T flag) where T : struct, Enum => value.HasFlag(flag);

        /// <summary>True where no flag is set (the value is 0).</summary>
        public static bool IsZeroFlag<T>(this T value) where T : struct, Enum => Convert.ToInt64(value) == 0;

        /// <summary>The member's name in lower case ("Library" gives "library").</summary>
        public static string ToLowercaseString(this Enum value) => value.ToString().ToLowerInvariant();
    }
}
