/*
 * Groups values under keys in a dictionary of lists: a key's list is created with its first item,
 * and later items are appended to it.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    internal static class DictionaryListExtensions
    {
        public static void AddItem<TKey, TValue>(this Dictionary<TKey, List<TValue>> dict, TKey key, TValue item)
        {
            if (!dict.TryGetValue(key, out var list))
                dict[key] = list = new List<TValue>();
            list.Add(item);
        }
    }
}
