using System.Collections.Generic;
using API = Android.Runtime;

namespace AlreTor.BLL.CurrentPlatform
{
    public static class JavaDictionaryExtensions
    {
        /// <summary>
        /// Converts a generic JavaDictionary to a generic Dictionary
        /// </summary>
        /// <typeparam name="TKey">Return Dictionary Key-type</typeparam>
        /// <typeparam name="TValue">Return Dictionary Value-type</typeparam>
        /// <param name="d">JavaDictionary to Convert</param>
        /// <returns>Converted Dictionary</returns>
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this API.JavaDictionary<TKey, TValue> d)
        {
            // The entries are copied into a new Dictionary, so later changes to the Java map do
            // not show up in the result.
            return new Dictionary<TKey, TValue>(d);
        }
    }
}
