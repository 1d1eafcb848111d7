using System.Collections.Generic;
using System.Collections.Specialized;

namespace AlreTor.BLL
{
    public static class NameValueCollectionExtensions
    {
        /// <summary>
        /// The named entries as a dictionary; a key given more than once keeps its values joined
        /// with ',' (as the collection gives them). Entries without a name are left out.
        /// </summary>
        public static Dictionary<string, string> ToDictionary(this NameValueCollection collection)
        {
            var result = new Dictionary<string, string>();
            foreach (var key in collection.AllKeys)
            {
                if (key != null)
                    result[key] = collection[key];
            }
            return result;
        }
    }
}
