/*
 * String helpers for the local database code: one appends a suffix only when it is missing, the
 * other tests for null, empty or whitespace-only text.
 */
namespace AlreTor.LocalDB.SQLite
{
    using System;

    public static class StringExtensions
    {
        public static string LocalDB_EnsurePostfix(this String str, String postfix)
        {
            // Null or whitespace input is returned as is, so a postfix is never added to blank
            // text.
            if (str.LocalDB_IsNullEmptyOrWhiteSpace())
            {
                return str;
            }

            if (!str.EndsWith(postfix))
            {
                return string.Format("{0}{1}", str, postfix);
            }
            else
            {
                return str;
            }
        }

        public static bool LocalDB_IsNullEmptyOrWhiteSpace(this String str)
        {
            return String.IsNullOrEmpty(str) || String.IsNullOrWhiteSpace(str);
        }
    }
}
