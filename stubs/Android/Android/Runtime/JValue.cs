// Plain Android stand-in (stubs/): one argument of a raw JNI call, kept as its bits (a Java
// reference as its handle, which is zero here).
using System;

namespace Android.Runtime
{
    public readonly partial struct JValue
    {
        readonly long value;

        public JValue(bool value) { this.value = value ? 1 : 0; }
        public JValue(int value) { this.value = value; }
        public JValue(long value) { this.value = value; }
        public JValue(float value) { this.value = BitConverter.SingleToInt32Bits(value); }
        public JValue(double value) { this.value = BitConverter.DoubleToInt64Bits(value); }
        public JValue(IntPtr value) { this.value = value; }
        public JValue(IJavaObject value) { this.value = value == null ? 0 : value.Handle; }
    }
}
