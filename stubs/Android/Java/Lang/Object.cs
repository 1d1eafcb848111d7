// Plain Android stand-in (stubs/): Java.Lang.Object, the base of every Java-backed type. There is
// no Java here: an object is an ordinary C# object and its handle is always zero.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public partial class Object : IDisposable, IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object() { }

        /// <summary>The binding constructor: wraps a Java object's handle (there is none here).</summary>
        public Object(IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle => IntPtr.Zero;

        public static explicit operator string(Object value) => value?.ToString();

        /// <summary>A .NET value passed where Java wants an object is boxed, as the bindings do.</summary>
        public static implicit operator Object(string value) => value == null ? null : new String(value);

        public static implicit operator Object(int value) => new Integer(value);

        public static implicit operator Object(bool value) => new Boolean(value);

        public static implicit operator Object(long value) => new Long(value);

        public static implicit operator Object(double value) => new Double(value);

        public static implicit operator Object(float value) => new Float(value);

        public static explicit operator int(Object value) => ((Integer)value).IntValue();

        public static explicit operator bool(Object value) => ((Boolean)value).BooleanValue();

        public static explicit operator long(Object value) => ((Long)value).LongValue();

        public static explicit operator float(Object value) => ((Float)value).FloatValue();
        public JniObjectReference PeerReference => default;

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => IntPtr.Zero;

        protected virtual Type ThresholdType => GetType();

        /// <summary>Binds the new Java object to this peer; there is no Java object, so nothing is kept.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) { }

        /// <summary>The C# peer of a Java handle: none, as there is no Java object behind a handle.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => null;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
