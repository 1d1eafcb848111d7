using System;

namespace AlreTor.BLL
{
    public static class BooleanExtensions
    {
        /// <summary>
        /// A ref extension flips the caller's own variable, so it can only be called on an
        /// assignable variable, not on a value or property result.
        /// </summary>
        public static void Invert(this ref Boolean b)
        {
            b = !b;
        }

        public static Int32 ToInt(this Boolean b)
        {
            return (b ? 1 : 0);
        }

        /// <summary>
        /// True gives "1", false gives "0".
        /// </summary>
        public static string ToIntString(this Boolean b)
        {
            return b.ToInt().ToString();
        }

        [Obsolete("Consider using 'IsTrue' method")]
        public static bool HasTrue(this Boolean? b)
        {
            return b.HasValue && b.Value == true;
        }

        [Obsolete("Consider using 'IsFalse' method")]
        public static bool HasFalse(this Boolean? b)
        {
            return b.HasValue && b.Value == false;
        }

        /// <summary>
        /// Null gives false here and in IsFalse; only a held value of the matching kind passes.
        /// </summary>
        public static bool IsTrue(this Boolean? b)
        {
            return b.HasValue && b.Value == true;
        }

        public static bool IsFalse(this Boolean? b)
        {
            return b.HasValue && b.Value == false;
        }

        /// <summary>
        /// Unlike IsTrue, null passes: null and true give true, false gives false; NullOrFalse
        /// mirrors this with false.
        /// </summary>
        public static bool NullOrTrue(this Boolean? b)
        {
            return (!b.HasValue || b.Value == true);
        }

        public static bool NullOrFalse(this Boolean? b)
        {
            return (!b.HasValue || b.Value == false);
        }
    }
}
