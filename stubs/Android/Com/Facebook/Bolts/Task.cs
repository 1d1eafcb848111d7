// Plain stand-in (stubs/) for the task library's Task (com/facebook/bolts/Task), which no part
// holds: a Java-side task, named by the bindings only as a parameter or result.
namespace Com.Facebook.Bolts
{
    public partial class Task : Java.Lang.Object
    {
    }
}
