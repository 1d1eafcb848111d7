using System;
using Newtonsoft.Json;

namespace AlreTor.BLL
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The object as JSON (Newtonsoft.Json), indented where prettyPrint is true. A null object
        /// throws.
        /// </summary>
        public static string ToJson(this object obj, bool prettyPrint = false)
        {
            ArgumentNullException.ThrowIfNull(obj);
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// A new T read from json; obj only gives the type and is left as it is. JSON that does
        /// not parse throws.
        /// </summary>
        public static T FromJson<T>(this T obj, string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
