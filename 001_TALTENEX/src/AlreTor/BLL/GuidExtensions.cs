using System;

namespace AlreTor.BLL
{
    public static class GuidExtensions
    {
        /// <summary>
        /// The guid's 32 digits followed by '-' and the current UTC ticks, an identifier that is
        /// also safe in file names.
        /// </summary>
        public static string ToStringWithTicks(this Guid guid)
        {
            return $"{guid:N}-{DateTime.UtcNow.Ticks}";
        }
    }
}
