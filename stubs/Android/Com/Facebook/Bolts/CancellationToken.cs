// Plain stand-in (stubs/) for the task library's CancellationToken, which no part holds: named by
// the bindings only as a result.
namespace Com.Facebook.Bolts
{
    public partial class CancellationToken : Java.Lang.Object
    {
    }
}
