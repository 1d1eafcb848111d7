// Plain stand-in (stubs/) for the task library's AppLinkResolver interface, which no part holds
// (part 005 holds its invoker, part 004 an implementation): resolves a link to an app link task.
using Android.Runtime;

namespace Com.Facebook.Bolts
{
    public partial interface IAppLinkResolver : IJavaObject
    {
        Task GetAppLinkFromUrlInBackground(Android.Net.Uri url);
    }
}
