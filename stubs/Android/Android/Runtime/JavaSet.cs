// Plain Android stand-in (stubs/): the Java-backed set of .NET Android, as the bindings use it to
// hand collections to and from Java. There is no Java here: a collection handed to Java becomes
// the zero handle, and the zero handle comes back as null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public partial class JavaSet : Java.Lang.Object
    {
    }

    public partial class JavaSet<T> : JavaSet
    {
        public static ICollection<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => null;
    }
}
