using System;
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL.DataSet;

namespace AlreTor.BLL
{
    /// <summary>
    /// Small helpers on lists: counting checks, picking items, and wrapping one item in a new list.
    /// </summary>
    public static class CollectionPickExtensions
    {
        private static readonly Random _random = new Random();

        /// <summary>True where the sequence is not null and has exactly one item.</summary>
        public static bool NotNullAndCount1<T>(this IEnumerable<T> source) => source.NotNullAndCount(1);

        /// <summary>True where the sequence is not null and has exactly count items.</summary>
        public static bool NotNullAndCount<T>(this IEnumerable<T> source, int count) => source != null && source.Count() == count;

        /// <summary>True where the sequence is not null and has more than count items.</summary>
        public static bool NotNullAndAnyGreaterThan<T>(this IEnumerable<T> source, int count) => source != null && source.Count() > count;

        /// <summary>The only item where the sequence has exactly one; else default (none, several or null).</summary>
        public static T FirstIfSingleElementOrDefault<T>(this IEnumerable<T> source) =>
            source != null && source.Count() == 1 ? source.First() : default;

        /// <summary>Takes the first item off the list and gives it (a queue's dequeue); default where it is empty.</summary>
        public static T PickFirst<T>(this IList<T> list)
        {
            if (list == null || list.Count == 0)
                return default;
            var first = list[0];
            list.RemoveAt(0);
            return first;
        }

        /// <summary>Every n-th item (the n-th, the 2n-th, ...).</summary>
        public static List<T> GetNth<T>(this IEnumerable<T> source, int n) => source.Where((_, i) => (i + 1) % n == 0).ToList();

        /// <summary>A new list with the items of source and then item; source is left as it is.</summary>
        public static List<T> Plus<T>(this IEnumerable<T> source, T item) => new List<T>(source) { item };

        /// <summary>A new array holding just the item.</summary>
        public static T[] ToNewArray<T>(this T item) => new[] { item };

        /// <summary>A new list holding just the item.</summary>
        public static List<T> ToNewList<T>(this T item) => new List<T> { item };

        /// <summary>A new sectioned list: one section holding just the item.</summary>
        public static List<List<T>> ToNewSectionedList<T>(this T item) => new List<List<T>> { new List<T> { item } };

        /// <summary>The item at indexPath's section and row.</summary>
        public static T FromIndexPath<T>(this IList<List<T>> sections, IndexPath indexPath) => sections[indexPath.Section][indexPath.Row];

        /// <summary>The item at indexPath's row (a flat list has one section).</summary>
        public static T FromIndexPath<T>(this IList<T> items, IndexPath indexPath) => items[indexPath.Row];

        /// <summary>Empties the collection where it is not null.</summary>
        public static void ClearIfNotNull<T>(this ICollection<T> collection) => collection?.Clear();

        /// <summary>Adds item where the collection does not hold it yet.</summary>
        public static void AddUnique<T>(this ICollection<T> collection, T item)
        {
            if (!collection.Contains(item))
                collection.Add(item);
        }

        /// <summary>Runs action on each item from the last to the first, so the action may remove the item.</summary>
        public static void ForEachReverse<T>(this IList<T> list, Action<T> action)
        {
            for (int i = list.Count - 1; i >= 0; i--)
                action(list[i]);
        }

        /// <summary>Replaces the list's items with items, in order.</summary>
        public static void ReplaceAll<T>(this IList<T> list, IEnumerable<T> items)
        {
            var copy = new List<T>(items);
            list.Clear();
            foreach (var item in copy)
                list.Add(item);
        }
    }
}
