// Plain Android stand-in (stubs/): java.net.URL (opening a connection reaches no network: its stream is null).
namespace Java.Net
{
    public partial class URL : Java.Lang.Object
    {
        readonly string spec;

        public URL(string spec)
        {
            this.spec = spec;
        }

        public override string ToString() => spec;

        public URLConnection OpenConnection() => new URLConnection();
    }

    public partial class URLConnection : Java.Lang.Object
    {
        public System.IO.Stream InputStream => null;
    }
}
