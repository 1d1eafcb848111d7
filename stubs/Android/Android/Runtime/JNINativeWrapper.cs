// Plain Android stand-in (stubs/): wraps a Java-to-C# callback delegate. No Java calls it here,
// so the delegate is handed back as it is.
using System;

namespace Android.Runtime
{
    public static partial class JNINativeWrapper
    {
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
