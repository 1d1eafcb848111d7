/*
 * Takes a one-time picture of device memory through the Android ActivityManager, all in the
 * constructor. It records overall available memory, the low-memory flag and the threshold, and can
 * also record per-process memory figures for each process listed by RunningAppProcesses. Any
 * exception during collection is caught, written to the console and kept in SnapshotException, and
 * HasData stays false. ToString then turns the captured values into a text report framed by a
 * header and footer, or returns a fixed message when no data was collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace AlreTor.BLL.CurrentPlatform.Diagnostics
{
    public class MemorySnapshot
    {
        #region Properties
        public long AvailMem { get; private set; }
        public bool LowMemory { get; private set; }
        public long Threshold { get; private set; }
        public List<AppProcessMemoryInfo> AppProcesses { get; private set; }

        /// <summary>
        /// Set only as the last step of the try block, so a capture that throws partway stays false
        /// even when some properties were already filled.
        /// </summary>
        public bool HasData { get; private set; }
        #endregion

        /// <summary>
        /// Holds the exception caught during collection, or null when the constructor finished
        /// without one.
        /// </summary>
        public Exception SnapshotException { get; private set; }

        #region Constructor
        /// <summary>
        /// Passing false skips the per-process step, which leaves AppProcesses empty while HasData
        /// still becomes true.
        /// </summary>
        public MemorySnapshot(Context context, bool readRunningAppProcesses = true)
        {
            try
            {
                // Created before anything that can throw, so AppProcesses is never null after
                // construction, even when collection fails.
                AppProcesses = new List<AppProcessMemoryInfo>();
                ActivityManager activityManager = (ActivityManager)context.GetSystemService(Context.ActivityService);

                //Gets MemoryInfo (available memory, etc)
                ActivityManager.MemoryInfo memoryInfo = new ActivityManager.MemoryInfo();
                // GetMemoryInfo fills the passed object in place, and its three values are then
                // copied into this snapshot's properties.
                activityManager.GetMemoryInfo(memoryInfo);
                this.AvailMem = memoryInfo.AvailMem;
                this.LowMemory = memoryInfo.LowMemory;
                this.Threshold = memoryInfo.Threshold;


                //Gets allocated memory info for each process of the running app
                if (readRunningAppProcesses)
                {
                    // Keyed by pid, so a repeated pid would make Add throw; the outer catch would
                    // then log it and leave HasData false.
                    Dictionary<int, string> dictProcesses = new Dictionary<int, string>();

                    foreach (ActivityManager.RunningAppProcessInfo processInfo in activityManager.RunningAppProcesses)
                    {
                        dictProcesses.Add(processInfo.Pid, processInfo.ProcessName);
                    }

                    foreach (var pid in dictProcesses.Keys)
                    {
                        // Each call passes a one-element pid array, and each returned MemoryInfo
                        // is appended without its pid or process name, so entries can only be told
                        // apart by their position in the list.
                        foreach (Android.OS.Debug.MemoryInfo pMemI in activityManager.GetProcessMemoryInfo(new int[] { pid }))
                        {
                            // Copies all twelve fields into a managed object, so the snapshot
                            // keeps plain integers rather than the platform MemoryInfo instance.
                            this.AppProcesses.Add(new AppProcessMemoryInfo
                            {
                                DalvikPss = pMemI.DalvikPss,
                                DalvikPrivateDirty = pMemI.DalvikPrivateDirty,
                                DalvikSharedDirty = pMemI.DalvikSharedDirty,
                                NativePss = pMemI.NativePss,
                                NativePrivateDirty = pMemI.NativePrivateDirty,
                                NativeSharedDirty = pMemI.NativeSharedDirty,
                                OtherPss = pMemI.OtherPss,
                                OtherPrivateDirty = pMemI.OtherPrivateDirty,
                                OtherSharedDirty = pMemI.OtherSharedDirty,
                                TotalPss = pMemI.TotalPss,
                                TotalPrivateDirty = pMemI.TotalPrivateDirty,
                                TotalSharedDirty = pMemI.TotalSharedDirty
                            });
                        }



                    }

                }

                //We were able to collect data successfully
                HasData = true;
            }
            catch (Exception ex)
            {
                // Only the message is logged here; the full exception, with its stack trace, stays
                // available through SnapshotException.
                Console.WriteLine("Exception in MemorySnapshot ctor while collecting memory info: {0}", ex.Message);
                SnapshotException = ex;
            }
        }
        #endregion


        #region Nested Types
        /// <summary>
        /// Plain data holder that mirrors the Debug.MemoryInfo fields, with one instance added per
        /// returned MemoryInfo.
        /// </summary>
        public class AppProcessMemoryInfo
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
        #endregion


        #region Methods

        /// <summary>
        /// Builds the report by string concatenation. The layout is a header, three summary lines,
        /// a blank line, an optional process section, then the footer with no newline after it.
        /// </summary>
        public override string ToString()
        {
            string strMemInfo;

            // Reached only when the constructor caught an exception, even if some values had been
            // set before it threw.
            if (!HasData)
            {
                strMemInfo = "No memory info available";
            }
            else
            {

                string strHeader = "------------------------[ MEMORY INFO ]------------------------";
                string strFooter = "---------------------------------------------------------------";

                strMemInfo = strHeader + Environment.NewLine;

                strMemInfo += String.Format("AvailMem: {0}{1}", AvailMem, Environment.NewLine);
                strMemInfo += String.Format("LowMemory: {0}{1}", LowMemory ? "Yes" : "No", Environment.NewLine);
                strMemInfo += String.Format("Threshold: {0}{1}", Threshold, Environment.NewLine);
                strMemInfo += Environment.NewLine;

                // The whole section, including its label, is left out when the list is empty, for
                // example when readRunningAppProcesses was false.
                if (AppProcesses.Any())
                {
                    strMemInfo += String.Format("AppProcesses: {0}", Environment.NewLine);
                    // Each process becomes twelve tab-indented lines followed by a blank line, in
                    // the order the constructor added them.
                    foreach (AppProcessMemoryInfo currInfo in AppProcesses)
                    {
                        strMemInfo += String.Format("\t> DalvikPss: {0}{1}", currInfo.DalvikPss, Environment.NewLine);
                        strMemInfo += String.Format("\t> DalvikPrivateDirty: {0}{1}", currInfo.DalvikPrivateDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> DalvikSharedDirty: {0}{1}", currInfo.DalvikSharedDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> NativePss: {0}{1}", currInfo.NativePss, Environment.NewLine);
                        strMemInfo += String.Format("\t> NativePrivateDirty: {0}{1}", currInfo.NativePrivateDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> NativeSharedDirty: {0}{1}", currInfo.NativeSharedDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> OtherPss: {0}{1}", currInfo.OtherPss, Environment.NewLine);
                        strMemInfo += String.Format("\t> OtherPrivateDirty: {0}{1}", currInfo.OtherPrivateDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> OtherSharedDirty: {0}{1}", currInfo.OtherSharedDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> TotalPss: {0}{1}", currInfo.TotalPss, Environment.NewLine);
                        strMemInfo += String.Format("\t> TotalPrivateDirty: {0}{1}", currInfo.TotalPrivateDirty, Environment.NewLine);
                        strMemInfo += String.Format("\t> TotalSharedDirty: {0}{1}", currInfo.TotalSharedDirty, Environment.NewLine);
                        strMemInfo += Environment.NewLine;
                    }
                }

                strMemInfo += strFooter;
            }
            return strMemInfo;

        }
        #endregion
    }
}
