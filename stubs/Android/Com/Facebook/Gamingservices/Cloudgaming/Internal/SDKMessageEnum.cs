// Plain stand-in (stubs/) for the social network SDK's gaming services, a class that no binding part holds: the gaming SDK's message kinds (a Java enum), named by the bindings as a parameter.
using System;
using Android.Runtime;

namespace Com.Facebook.Gamingservices.Cloudgaming.Internal
{
    public sealed partial class SDKMessageEnum : Java.Lang.Enum
    {
        internal SDKMessageEnum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
