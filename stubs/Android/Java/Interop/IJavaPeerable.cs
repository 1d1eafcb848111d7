// Plain Android stand-in (stubs/): a C# object that stands for a Java object (its peer).
namespace Java.Interop
{
    public partial interface IJavaPeerable : System.IDisposable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }
}
