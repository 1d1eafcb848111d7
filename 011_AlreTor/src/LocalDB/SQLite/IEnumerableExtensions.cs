/*
 * Returns a sequence's only element, or default for null, empty or multi-element sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.LocalDB.SQLite
{
    public static class IEnumerableExtensions
    {
        public static T LocalDB_FirstIfSingleElementOrDefault<T>(this IEnumerable<T> e)
        {
            return e != null && e.Count() == 1 ? e.FirstOrDefault() : default;
        }
    }
}
