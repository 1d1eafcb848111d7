// Plain Android stand-in (stubs/): java.lang.Runtime. The memory figures are this process's managed
// heap; the device has no shell here, so running a command fails as for a missing program.
namespace Java.Lang
{
    public partial class Runtime : Object
    {
        static readonly Runtime runtime = new Runtime();

        public static Runtime GetRuntime() => runtime;

        public long TotalMemory() => System.GC.GetGCMemoryInfo().TotalCommittedBytes;

        public long FreeMemory() => System.Math.Max(0, TotalMemory() - System.GC.GetTotalMemory(false));

        public long MaxMemory() => System.GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;

        public Process Exec(string command) => Exec(new[] { command });

        public Process Exec(string[] cmdarray) => throw new Java.IO.IOException("Cannot run program \"" + cmdarray[0] + "\": no shell on this device");
    }

    public abstract partial class Process : Object
    {
        public abstract System.IO.Stream InputStream { get; }

        public abstract int WaitFor();
    }
}
