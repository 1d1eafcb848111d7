// Plain stand-in (stubs/) for the OkHttp client: a client keeps the protocols it was built with;
// nothing is sent through it here.
using System.Collections.Generic;

namespace Square.OkHttp3
{
    public partial class OkHttpClient : Java.Lang.Object
    {
        public IList<Protocol> Protocols { get; private set; } = new List<Protocol> { Protocol.Http2, Protocol.Http11 };

        public partial class Builder : Java.Lang.Object
        {
            readonly OkHttpClient client = new OkHttpClient();

            public Builder Protocols(IList<Protocol> protocols)
            {
                client.Protocols = protocols;
                return this;
            }

            public OkHttpClient Build() => client;
        }
    }

    public sealed partial class Protocol : Java.Lang.Enum
    {
        readonly string name;

        Protocol(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }

        public override string ToString() => name;

        public static Protocol Http10 { get; } = new Protocol("http/1.0");
        public static Protocol Http11 { get; } = new Protocol("http/1.1");
        public static Protocol Http2 { get; } = new Protocol("h2");
        public static Protocol Spdy3 { get; } = new Protocol("spdy/3.1");
    }
}
