// Plain Android stand-in (stubs/): a request a web view's page makes.
namespace Android.Webkit
{
    public partial interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }

        bool IsRedirect { get; }

        bool IsForMainFrame { get; }

        string Method { get; }

        /// <summary>
        /// The platform interface also has RequestHeaders, which this one leaves out.
        /// </summary>
        bool HasGesture { get; }
    }

    public abstract partial class WebResourceError : Java.Lang.Object
    {
        public abstract Java.Lang.ICharSequence Description { get; }

        public abstract ClientError ErrorCode { get; }
    }

    public enum ClientError
    {
        Unknown = -1,
        HostLookup = -2,
        Timeout = -8,
    }
}
