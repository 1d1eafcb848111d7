// Plain Android stand-in (stubs/): Java.Lang.Throwable, the base of every Java-backed exception;
// as in .NET Android it is a System.Exception. There is no Java here: its handle is always zero.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Throwable : System.Exception, IJavaObject, IJavaPeerable
    {
        public Throwable(string message, Throwable cause) : base(message, cause) { }

        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Throwable", typeof(Throwable));

        public Throwable() { }

        public Throwable(string message) : base(message) { }

        /// <summary>The binding constructor: wraps a Java object's handle (there is none here).</summary>
        public Throwable(IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle => IntPtr.Zero;

        public JniObjectReference PeerReference => default;

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
