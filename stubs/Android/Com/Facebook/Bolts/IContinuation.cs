// Plain stand-in (stubs/) for the task library's Continuation interface, which no part holds (part
// 005 holds its invoker): what runs when a task completes.
using Android.Runtime;

namespace Com.Facebook.Bolts
{
    public partial interface IContinuation : IJavaObject
    {
        Java.Lang.Object Then(Task task);
    }
}
