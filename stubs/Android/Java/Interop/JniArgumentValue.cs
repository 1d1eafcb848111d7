// Plain Android stand-in (stubs/): one argument of a JNI call, kept as its bits (a Java reference
// as its handle, which is zero here).
using System;

namespace Java.Interop
{
    public readonly partial struct JniArgumentValue
    {
        readonly long value;

        public JniArgumentValue(bool value) { this.value = value ? 1 : 0; }
        public JniArgumentValue(int value) { this.value = value; }
        public JniArgumentValue(long value) { this.value = value; }
        public JniArgumentValue(float value) { this.value = BitConverter.SingleToInt32Bits(value); }
        public JniArgumentValue(double value) { this.value = BitConverter.DoubleToInt64Bits(value); }
        public JniArgumentValue(IntPtr value) { this.value = value; }
        public JniArgumentValue(JniObjectReference value) { this.value = value.Handle; }
        public JniArgumentValue(IJavaPeerable value) { this.value = value == null ? 0 : value.PeerReference.Handle; }
    }
}
