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

    public partial class JavaDictionary<K, V> : JavaDictionary
    {
        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary) => IntPtr.Zero;
    }
}
