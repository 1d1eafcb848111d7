using System.Collections.Generic;

namespace AlreTor.BLL
{
    public static partial class AddManyExtensions
    {
        /// <summary>
        /// Adds a run of items and then the single items after it, in order.
        /// </summary>
        public static void AddMany<T>(this ICollection<T> collection, IEnumerable<T> items, params T[] more)
        {
            collection.AddMany(items);
            collection.AddMany(more);
        }
    }
}
