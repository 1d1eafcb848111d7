// Plain Android stand-in (stubs/): the Java-backed collection of .NET Android, as the bindings use it to
// hand collections to and from Java. There is no Java here: a collection handed to Java becomes
// the zero handle, and the zero handle comes back as null.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public partial class JavaCollection : Java.Lang.Object
    {
        public static IntPtr ToLocalJniHandle(ICollection items) => IntPtr.Zero;
    }

    public partial class JavaCollection<T> : JavaCollection
    {
        public static IntPtr ToLocalJniHandle(ICollection<T> items) => IntPtr.Zero;
    }
}
