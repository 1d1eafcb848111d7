/*
 * Formats a date for news list items as unpadded day and month split by a slash, then the year,
 * then 24-hour time. The quoted slash stays literal under any culture.
 */
using System;

namespace TALTENEX.Fodbold.BLL
{
    public static class DateTimeExtensions
    {
        #region Methods

        public static string GetNewsListItemDateString(this DateTime dt)
        {
            var formatStr = "d'/'M yyyy, HH:mm";
            return dt.ToString(formatStr);
        }

        #endregion
    }
}
