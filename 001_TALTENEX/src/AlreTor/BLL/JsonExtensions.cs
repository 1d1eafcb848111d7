using System;
using Newtonsoft.Json;

namespace AlreTor.BLL
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The object as JSON text (indented when prettyPrint is set). A null object throws.
        /// </summary>
        public static string ToJson<T>(this T obj, bool prettyPrint = false)
        {
            ArgumentNullException.ThrowIfNull(obj);
            return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None);
        }

        /// <summary>
        /// A new T read from the JSON text; the instance it is called on only names the type.
        /// </summary>
        public static T FromJson<T>(this T obj, string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
