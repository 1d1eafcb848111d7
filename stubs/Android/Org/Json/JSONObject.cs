// Plain Android stand-in (stubs/): org.json.JSONObject, named by the bindings as a parameter.
namespace Org.Json
{
    public partial class JSONObject : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public JSONObject() { }

        /// <summary>A map's entries, keyed by their keys' text.</summary>
        public JSONObject(System.Collections.IDictionary map)
        {
            foreach (System.Collections.DictionaryEntry e in map)
                values[e.Key.ToString()] = e.Value;
        }

        public object Opt(string name) => values.TryGetValue(name, out var v) ? v : null;

    }
}
