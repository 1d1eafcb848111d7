using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreTor.BLL
{
    /// <summary>
    /// Null-safe tests and loops over sequences (strings, arrays, lists).
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>A random element of the list; throws when the list is empty.</summary>
        public static T PickRandom<T>(this IList<T> source)
        {
            if (source == null || source.Count == 0)
                throw new InvalidOperationException("There is no element to pick");
            return source[Random.Shared.Next(source.Count)];
        }

        /// <summary>True when the sequence is null or has no element.</summary>
        public static bool NullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        /// <summary>True when the sequence is not null and has an element.</summary>
        public static bool NotNullAndAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        /// <summary>True when the sequence is not null and has an element that matches.</summary>
        public static bool NotNullAndAny<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source != null && source.Any(predicate);
        }

        /// <summary>True when the sequence has no element.</summary>
        public static bool Empty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        /// <summary>True when the sequence is not null and holds the item.</summary>
        public static bool NotNullAndContains<T>(this IEnumerable<T> source, T item)
        {
            return source != null && source.Contains(item);
        }

        /// <summary>Runs the action on each element in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        /// <summary>Runs the action on each element in order; a null sequence runs nothing.</summary>
        public static void ForEachIfNotNull<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (source != null)
                source.ForEach(action);
        }

        /// <summary>The elements of all inner sequences in one list, in order.</summary>
        public static List<T> Flatten<T>(this IEnumerable<IEnumerable<T>> source)
        {
            return source.SelectMany(x => x ?? Enumerable.Empty<T>()).ToList();
        }

        /// <summary>
        /// Moves one element in place and returns the same list, or null if an index is out of
        /// range.
        /// </summary>
        public static List<T> MoveItem<T>(this List<T> list, int sourceIndex, int destinationIndex)
        {
            if (sourceIndex < 0 || sourceIndex >= list.Count || destinationIndex < 0 || destinationIndex >= list.Count)
            {
                return null;
            }
            T item = list[sourceIndex];
            list.RemoveAt(sourceIndex);
            list.Insert(destinationIndex, item);
            return list;
        }
    }
}
