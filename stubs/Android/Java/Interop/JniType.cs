// Plain Android stand-in (stubs/): a Java class as seen from C#. There is no Java class behind it,
// so its reference is the invalid (zero) one.
namespace Java.Interop
{
    public sealed partial class JniType
    {
        public JniType(string classname) { Name = classname; }

        public string Name { get; }

        public JniObjectReference PeerReference => default;
    }
}
