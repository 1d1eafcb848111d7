// Plain Android stand-in (stubs/): a request a web view's page makes.
namespace Android.Webkit
{
    public partial interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
    }
}
