// Plain Android stand-in (stubs/): java.lang.Enum, the base of every bound Java enum.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public abstract partial class Enum : Object
    {
        protected Enum(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
