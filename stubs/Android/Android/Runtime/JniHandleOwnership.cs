// Plain Android stand-in (stubs/): who owns a JNI handle handed to a binding constructor.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
        DoNotRegister = 0x10,
    }
}
