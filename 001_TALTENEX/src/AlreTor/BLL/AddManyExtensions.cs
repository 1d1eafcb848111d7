/*
 * Appends items to a collection one by one in order, through one sequence loop that ignores null.
 */
using System.Collections.Generic;

namespace AlreTor.BLL
{
    public static partial class AddManyExtensions
    {
        /// <summary>
        /// Adds each item to the collection, in order.
        /// </summary>
        public static void AddMany<T>(this ICollection<T> collection, params T[] items)
        {
            // The cast picks the sequence overload; uncast, this call would bind to this method
            // again and recurse.
            collection.AddMany((IEnumerable<T>)items);
        }

        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (items == null)
                return;
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
