// Plain Android stand-in (stubs/): a bundle keeps the values put into it, by key.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed partial class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public ICollection<string> KeySet() => values.Keys;

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value as string : null;
    }
}
