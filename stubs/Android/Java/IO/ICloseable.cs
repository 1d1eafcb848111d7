// Plain Android stand-in (stubs/): java.io.Closeable.
using Android.Runtime;

namespace Java.IO
{
    public partial interface ICloseable : IJavaObject
    {
        void Close();
    }
}
