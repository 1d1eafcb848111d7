// Plain Android stand-in (stubs/): a Java list (java.util.ArrayList) of objects, kept in order. The
// bindings hand collections to and from Java with it; there is no Java here: a collection handed to
// Java becomes the zero handle, and the zero handle comes back as null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public partial class JavaList : Java.Lang.Object
    {
        readonly List<object> items = new List<object>();

        public JavaList() { }

        public JavaList(IEnumerable items)
        {
            foreach (var item in items)
                this.items.Add(item);
        }

        public int Count => items.Count;

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public int Add(object item)
        {
            items.Add(item);
            return items.Count - 1;
        }

        public int IndexOf(object item) => items.IndexOf(item);
        public void Insert(int index, object item) => items.Insert(index, item);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public bool Remove(object item) => items.Remove(item);
        public void Clear() => items.Clear();
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// Gives null for every handle, not just the zero one; the real binding wraps a nonzero
        /// handle in a list, and ToLocalJniHandle creates a Java list.
        /// </summary>
        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IList items) => IntPtr.Zero;
    }

    public partial class JavaList<T> : JavaList, IList<T>
    {
        public JavaList() { }

        public JavaList(IEnumerable<T> items) : base(items) { }

        public new T this[int index]
        {
            get => (T)base[index];
            set => base[index] = value;
        }

        void ICollection<T>.Add(T item) => Add(item);
        public int IndexOf(T item) => IndexOf((object)item);
        public void Insert(int index, T item) => Insert(index, (object)item);
        public bool Contains(T item) => IndexOf((object)item) >= 0;
        public bool Remove(T item) => Remove((object)item);
        public void CopyTo(T[] array, int arrayIndex) { foreach (var item in this) array[arrayIndex++] = item; }
        public bool IsReadOnly => false;
        public new IEnumerator<T> GetEnumerator() { for (int i = 0; i < Count; i++) yield return this[i]; }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// As in the base class, null comes back for any handle.
        /// </summary>
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
    }
}
