// Plain Android stand-in (stubs/): java.util.concurrent.Executor, named by the bindings as a parameter.
namespace Java.Util.Concurrent
{
    public partial interface IExecutor : Android.Runtime.IJavaObject
    {
    }
}
