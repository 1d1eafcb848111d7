// Plain Android stand-in (stubs/): java.lang.Exception.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class Exception : Throwable
    {
        public Exception(string message, Throwable cause) : base(message, cause) { }

        public Exception() { }

        public Exception(string message) : base(message) { }

        /// <summary>
        /// Unlike .NET Android, this keeps no handle.
        /// </summary>
        public Exception(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
