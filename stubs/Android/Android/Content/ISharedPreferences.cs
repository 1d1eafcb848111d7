// Plain Android stand-in (stubs/): shared preferences, named key-value stores kept in memory for the life of the process.
using System.Collections.Generic;

namespace Android.Content
{
    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        bool Contains(string key);
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        IDictionary<string, object> All { get; }
        ISharedPreferencesEditor Edit();
    }

    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    /// <summary>The store behind <see cref="ISharedPreferences"/>: an editor's changes land on Apply or Commit.</summary>
    public partial class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        /// <summary>
        /// Stores live only in memory for the process; Android writes them to files.
        /// </summary>
        static readonly Dictionary<string, SharedPreferences> stores = new Dictionary<string, SharedPreferences>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static SharedPreferences Get(string name)
        {
            lock (stores)
            {
                if (!stores.TryGetValue(name ?? "", out var s))
                    stores[name ?? ""] = s = new SharedPreferences();
                return s;
            }
        }

        T Read<T>(string key, T defValue)
        {
            // A stored value of another type gives the default here, whereas Android throws a
            // ClassCastException.
            lock (values)
                return key != null && values.TryGetValue(key, out var v) && v is T t ? t : defValue;
        }

        public bool Contains(string key) { lock (values) return key != null && values.ContainsKey(key); }
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public float GetFloat(string key, float defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public long GetLong(string key, long defValue) => Read(key, defValue);
        public string GetString(string key, string defValue) => Read(key, defValue);
        public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object>(values); } }
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences store;
            readonly Dictionary<string, object> puts = new Dictionary<string, object>();
            readonly List<string> removes = new List<string>();
            bool clear;

            public Editor(SharedPreferences store) { this.store = store; }

            ISharedPreferencesEditor Put(string key, object value) { puts[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutLong(string key, long value) => Put(key, value);
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { removes.Add(key); return this; }
            public ISharedPreferencesEditor Clear() { clear = true; return this; }

            /// <summary>
            /// Puts, removes and the clear flag stay in the editor after a commit, so committing it
            /// again reapplies them; Android's editor empties them.
            /// </summary>
            public bool Commit()
            {
                lock (store.values)
                {
                    if (clear)
                        store.values.Clear();
                    // Removes go before puts, so PutString(a) then Remove(a) on one editor keeps
                    // a, whereas on Android the later remove wins.
                    foreach (var k in removes)
                        store.values.Remove(k);
                    foreach (var kv in puts)
                        if (kv.Value == null)
                            store.values.Remove(kv.Key);
                        else
                            store.values[kv.Key] = kv.Value;
                }
                return true;
            }

            public void Apply() => Commit();
        }
    }
}
