// Plain Android stand-in (stubs/): the source that completes a Play services task.
namespace Android.Gms.Tasks
{
    public partial class TaskCompletionSource : Java.Lang.Object
    {
        public Task Task { get; } = new SourceTask();

        public void SetResult(Java.Lang.Object result) => Task.Complete(result, null);

        public void SetException(Java.Lang.Exception e) => Task.Complete(null, e);

        sealed partial class SourceTask : Task
        {
        }
    }
}
