using Newtonsoft.Json;

namespace AlreTor.BLL
{
    public static class JsonExtensions
    {
        /// <summary>The object as JSON text.</summary>
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// A T read from the JSON text (called on an instance of T: <c>new T().FromJson&lt;T&gt;(json)</c>).
        /// </summary>
        public static T FromJson<T>(this T obj, string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
