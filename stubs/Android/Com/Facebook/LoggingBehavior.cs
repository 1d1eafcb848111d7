// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the SDK's logging behaviours (a Java enum), named by the bindings as a parameter.
using System;
using Android.Runtime;

namespace Com.Facebook
{
    public sealed partial class LoggingBehavior : Java.Lang.Enum
    {
        internal LoggingBehavior(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
