// Plain Android stand-in (stubs/): the activity manager reports this process only, with the .NET
// runtime's memory figures.
using System.Collections.Generic;

namespace Android.App
{
    public partial class ActivityManager : Java.Lang.Object
    {
        public void GetMemoryInfo(MemoryInfo outInfo)
        {
            // Figures here describe this process as the .NET garbage collector sees it, not the
            // device's RAM as on Android: with 4 GB available to the GC and a 1 GB load, AvailMem
            // is 3 GB.
            var gc = System.GC.GetGCMemoryInfo();
            outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
            outInfo.AvailMem = System.Math.Max(0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
            outInfo.Threshold = gc.HighMemoryLoadThresholdBytes > 0 ? gc.TotalAvailableMemoryBytes - gc.HighMemoryLoadThresholdBytes : 0;
            outInfo.LowMemory = outInfo.AvailMem <= outInfo.Threshold;
        }

        public IList<RunningAppProcessInfo> RunningAppProcesses
        {
            get
            {
                var process = System.Diagnostics.Process.GetCurrentProcess();
                return new List<RunningAppProcessInfo> { new RunningAppProcessInfo { Pid = process.Id, ProcessName = Application.Context.PackageName } };
            }
        }

        /// <summary>The figures of this process (in kB), for each pid asked.</summary>
        public Android.OS.Debug.MemoryInfo[] GetProcessMemoryInfo(int[] pids)
        {
            var result = new Android.OS.Debug.MemoryInfo[pids.Length];
            for (int i = 0; i < pids.Length; i++)
            {
                // The pids are not looked up: every entry describes the current process.
                var managed = (int)(System.GC.GetTotalMemory(false) / 1024);
                var total = (int)(System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / 1024);
                result[i] = new Android.OS.Debug.MemoryInfo
                {
                    DalvikPss = managed,
                    DalvikPrivateDirty = managed,
                    NativePss = System.Math.Max(0, total - managed),
                    NativePrivateDirty = System.Math.Max(0, total - managed),
                    TotalPss = total,
                    TotalPrivateDirty = total,
                };
            }
            return result;
        }

        public partial class MemoryInfo : Java.Lang.Object
        {
            public long AvailMem { get; set; }

            public long TotalMem { get; set; }

            public long Threshold { get; set; }

            public bool LowMemory { get; set; }
        }

        public partial class RunningAppProcessInfo : Java.Lang.Object
        {
            public int Pid { get; set; }

            public string ProcessName { get; set; }
        }
    }
}

namespace Android.OS
{
    public sealed partial class Debug
    {
        /// <summary>The native heap in use: this process's unmanaged memory is not counted here.</summary>
        public static long NativeHeapAllocatedSize => 0;

        public partial class MemoryInfo : Java.Lang.Object
        {
            public int DalvikPss { get; set; }
            public int DalvikPrivateDirty { get; set; }
            public int DalvikSharedDirty { get; set; }
            public int NativePss { get; set; }
            public int NativePrivateDirty { get; set; }
            public int NativeSharedDirty { get; set; }
            public int OtherPss { get; set; }
            public int OtherPrivateDirty { get; set; }
            public int OtherSharedDirty { get; set; }
            public int TotalPss { get; set; }
            public int TotalPrivateDirty { get; set; }
            public int TotalSharedDirty { get; set; }
        }
    }
}
