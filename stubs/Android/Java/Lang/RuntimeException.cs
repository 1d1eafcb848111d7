// Plain Android stand-in (stubs/): java.lang.RuntimeException.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public partial class RuntimeException : Exception
    {
        public RuntimeException(string message, Throwable cause) : base(message, cause) { }

        public RuntimeException() { }

        public RuntimeException(string message) : base(message) { }

        /// <summary>
        /// Unlike .NET Android, this keeps no handle.
        /// </summary>
        public RuntimeException(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
