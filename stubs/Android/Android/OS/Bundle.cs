// Plain Android stand-in (stubs/): a bundle keeps the values put into it, by key.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed partial class Bundle : Java.Lang.Object
    {
        /// <summary>
        /// A Dictionary holds the keys, so a null key throws ArgumentNullException here in every
        /// put, get and ContainsKey, unlike Android's bundle, which takes a null key.
        /// </summary>
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public ICollection<string> KeySet() => values.Keys;

        public bool ContainsKey(string key) => values.ContainsKey(key);

        public static Bundle Empty { get; } = new Bundle();

        public void PutParcelable(string key, IParcelable value) => values[key] = value;

        public Java.Lang.Object GetParcelable(string key) => values.TryGetValue(key, out var value) ? value as Java.Lang.Object : null;

        public void PutString(string key, string value) => values[key] = value;

        public string GetString(string key) => values.TryGetValue(key, out var value) ? value as string : null;

        public string GetString(string key, string defaultValue) => values.TryGetValue(key, out var value) && value is string s ? s : defaultValue;

        public object Get(string key) => values.TryGetValue(key, out var value) ? value : null;

        public void Remove(string key) => values.Remove(key);

        internal void Put(string key, object value) => values[key] = value;

        T GetValue<T>(string key, T defaultValue) => values.TryGetValue(key, out var value) && value is T t ? t : defaultValue;

        public void PutBoolean(string key, bool value) => values[key] = value;
        public bool GetBoolean(string key) => GetValue(key, false);
        public void PutInt(string key, int value) => values[key] = value;
        public int GetInt(string key) => GetValue(key, 0);
        public void PutLong(string key, long value) => values[key] = value;
        public long GetLong(string key) => GetValue(key, 0L);
        public void PutFloat(string key, float value) => values[key] = value;
        public float GetFloat(string key) => GetValue(key, 0f);
        public void PutDouble(string key, double value) => values[key] = value;
        public double GetDouble(string key) => GetValue(key, 0d);
        public void PutStringArray(string key, string[] value) => values[key] = value;
        public string[] GetStringArray(string key) => GetValue<string[]>(key, null);
    }
}
