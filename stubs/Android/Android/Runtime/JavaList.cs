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

        public static IList FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IList items) => IntPtr.Zero;
    }

    public partial class JavaList<T> : JavaList
    {
        public static new IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IList<T> items) => IntPtr.Zero;
    }
}
