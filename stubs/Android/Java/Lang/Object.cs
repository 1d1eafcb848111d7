// Plain Android stand-in (stubs/): Java.Lang.Object, the base of every Java-backed type. There is
// no Java here: an object is an ordinary C# object and its handle is always zero.
using System;

namespace Java.Lang
{
    public partial class Object : IDisposable
    {
        public Object() { }

        public IntPtr Handle => IntPtr.Zero;

        public static explicit operator string(Object value) => value?.ToString();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
