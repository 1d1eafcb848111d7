// Plain Android stand-in (stubs/): a C# object with a Java handle (always zero here).
using System;

namespace Android.Runtime
{
    public partial interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }
}
