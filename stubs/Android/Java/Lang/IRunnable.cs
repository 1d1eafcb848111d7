// Plain Android stand-in (stubs/): java.lang.Runnable, work to run.
namespace Java.Lang
{
    public partial interface IRunnable : Android.Runtime.IJavaObject
    {
        void Run();
    }

    public sealed partial class Runnable : Object, IRunnable
    {
        readonly System.Action handler;

        public Runnable(System.Action handler) { this.handler = handler; }

        public void Run() => handler?.Invoke();
    }
}
