// Plain Android stand-in (stubs/): the Java-backed map of .NET Android, as the bindings use it to
// hand collections to and from Java. There is no Java here: a collection handed to Java becomes
// the zero handle, and the zero handle comes back as null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public partial class JavaDictionary : Java.Lang.Object
    {
        public static IntPtr ToLocalJniHandle(IDictionary dictionary) => IntPtr.Zero;
    }

    public partial class JavaDictionary<K, V> : JavaDictionary, IDictionary<K, V>
    {
        readonly Dictionary<K, V> entries = new Dictionary<K, V>();

        public JavaDictionary() { }

        public JavaDictionary(IDictionary<K, V> dictionary)
        {
            foreach (var entry in dictionary)
                entries[entry.Key] = entry.Value;
        }

        public V this[K key] { get => entries[key]; set => entries[key] = value; }
        public ICollection<K> Keys => entries.Keys;
        public ICollection<V> Values => entries.Values;
        public int Count => entries.Count;
        public bool IsReadOnly => false;
        public void Add(K key, V value) => entries.Add(key, value);
        public void Add(KeyValuePair<K, V> item) => entries.Add(item.Key, item.Value);
        public void Clear() => entries.Clear();
        public bool Contains(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)entries).Contains(item);
        public bool ContainsKey(K key) => entries.ContainsKey(key);
        public void CopyTo(KeyValuePair<K, V>[] array, int arrayIndex) => ((ICollection<KeyValuePair<K, V>>)entries).CopyTo(array, arrayIndex);
        public bool Remove(K key) => entries.Remove(key);
        public bool Remove(KeyValuePair<K, V> item) => ((ICollection<KeyValuePair<K, V>>)entries).Remove(item);
        public bool TryGetValue(K key, out V value) => entries.TryGetValue(key, out value);
        public IEnumerator<KeyValuePair<K, V>> GetEnumerator() => entries.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
    }
}
