// Plain stand-in (stubs/) for Essentials' share (its net10.0 build only throws off the device): the device's share sheet is
// the host's; each request is kept in order so that the host can show what was shared.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    public abstract partial class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public partial class ShareTextRequest : ShareRequestBase
    {
        public string Text { get; set; }
    }

    public static partial class Share
    {
        public static List<ShareRequestBase> Requests { get; } = new List<ShareRequestBase>();

        public static Task RequestAsync(ShareTextRequest request)
        {
            lock (Requests)
                Requests.Add(request);
            return Task.CompletedTask;
        }
    }
}
