// Plain stand-in (stubs/) for the task library's CancellationToken, which no part holds: named by
// the bindings only as a result.
namespace Com.LanteTo
{
    public partial class CancellationToken : Java.Lang.Object
    {
    }
}
