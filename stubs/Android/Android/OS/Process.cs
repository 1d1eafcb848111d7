// Plain Android stand-in (stubs/): android.os.Process.
namespace Android.OS
{
    /// <summary>The app's process: this one. Killing it ends this program, as it ends the app on a device.</summary>
    public partial class Process : Java.Lang.Object
    {
        public static int MyPid() => System.Environment.ProcessId;

        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
                System.Environment.Exit(0);
        }
    }
}
