// Plain Android stand-in (stubs/): web view pieces: the attribute of methods a page's script may
// call, a resource answer, and an HTTP authentication request (nothing signs in: it is cancelled
// unless the caller proceeds).
using System;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed partial class JavascriptInterfaceAttribute : Attribute
    {
    }

    public partial class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(string mimeType, string encoding, System.IO.Stream data)
        {
            MimeType = mimeType;
            Encoding = encoding;
            Data = data;
        }

        public string MimeType { get; }

        public string Encoding { get; }

        public System.IO.Stream Data { get; }
    }

    public partial class HttpAuthHandler : Java.Lang.Object
    {
        public bool Proceeded { get; private set; }

        public string UserName { get; private set; }

        public void Proceed(string username, string password)
        {
            Proceeded = true;
            UserName = username;
        }

        public void Cancel() => Proceeded = false;
    }
}
