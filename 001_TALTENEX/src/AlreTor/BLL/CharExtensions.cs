/*
 * Turns one character into a one-character upper- or lower-case string using the current culture.
 */
using System;

namespace AlreTor.BLL
{
    public static class CharExtensions
    {
        public static string ToUpperString(this Char c)
        {
            return c.ToString().ToUpper();
        }

        public static string ToLowerString(this Char c)
        {
            return c.ToString().ToLower();
        }
    }
}
