// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the in-app purchase helpers; its BillingClientVersion (a Java enum) is named as a parameter.
using System;
using Android.Runtime;

namespace Com.Facebook.Appevents.Iap
{
    public partial class InAppPurchaseUtils : Java.Lang.Object
    {
        public sealed partial class BillingClientVersion : Java.Lang.Enum
        {
            internal BillingClientVersion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        }
    }
}
