/*
 * Collects Android device helpers: shell commands run through su or top, build and file checks for
 * root, memory figures, signing-key hashes, a test-environment check and status bar styling. Most
 * helpers catch errors and log to the console, returning a fallback value. RebootDevice and
 * GetSystemInfo have no handler.
 */
using System;
using System.IO;

using Android.Content;
using Android.OS;
using Android.Provider;

using Java.Lang;
using AlreTor.BLL;

namespace AlreTor.BLL.CurrentPlatform.Utilities
{
    public static class SystemUtils
    {
        /// <summary>
        /// Runs a service call through su, blocks until it ends, and logs its exit code. Java
        /// exceptions are logged and swallowed.
        /// </summary>
        public static void HideToolBar()
        {
            try
            {
                Android.OS.Build.VERSION_CODES version_code = new Android.OS.Build.VERSION_CODES();
                Android.OS.Build.VERSION version = new Android.OS.Build.VERSION();

                string adbCommand = "42";

                int processOutput = Java.Lang.Runtime.GetRuntime().Exec(new string[] { "su", "-c", "service call activity " + adbCommand + " s16 com.android.systemui" }).WaitFor();
                Console.WriteLine("HideToolBar process output: {0}", processOutput);
            }
            catch (Java.Lang.Exception ex)
            {
                Console.WriteLine("Exception while trying to hide toolbar: {0}", ex.Message);
            }
        }   

        public static class Hardware
        {
            public static string HardwareString
            {
                get 
                {
                    // "0" is returned only if reading or formatting the build fields throws.
                    string ret = "0";

                    try
                    {
                        string manufacturer = Android.OS.Build.Manufacturer;
                        string hardware = Android.OS.Build.Hardware;
                        string model = Android.OS.Build.Model;

                        // Manufacturer, model and hardware are joined in that order with "_", and
                        // blank fields are skipped. For example, "ab c", "d,e" and blank give
                        // "abc_de". If all three are blank, the result is an empty string.
                        string hwString = "";

                        if (manufacturer.HasVisibleCharacters()){
                            hwString += manufacturer.RemoveSpacesAndCommasAndTrim() + "_";
                        }

                        if (model.HasVisibleCharacters()){
                            hwString += model.RemoveSpacesAndCommasAndTrim() + "_";
                        }

                        if (hardware.HasVisibleCharacters()){
                            hwString += hardware.RemoveSpacesAndCommasAndTrim() + "_";
                        }

                        ret = hwString.TrimEnd('_');
                    }
                    catch{
                    }

                    return ret;
                }
            }
        }

        /// <summary>
        /// Reports a rooted device if either check matches: test-keys build tags or the Superuser
        /// apk present.
        /// </summary>
        public static bool IsDeviceRooted()
        {
            if (HasTestKeysBuild()){
                return true;
            }

            if (HasSuperuserApk()){
                return true;
            }

            return false;
        }

        static bool HasTestKeysBuild()
        {
            string buildTags = Android.OS.Build.Tags;
            if (!string.IsNullOrEmpty(buildTags) && buildTags.Contains("test-keys"))
            {
                return true;
            }

            return false;
        }

        static bool HasSuperuserApk()
        {
            try
            {
                return File.Exists("/system/app/Superuser.apk");
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        public static void DumpCpuUsage()
        {
            // Runs on a new thread, so the caller does not wait for top.
            System.Threading.Thread topThread = new System.Threading.Thread (DumpCpuUsage_Worker);
            topThread.Start();
        }

        static void DumpCpuUsage_Worker()
        {
            Java.IO.BufferedReader reader = null;

            try
            {
                // Runs top once and collects every line of its output, then prints it as one
                // block. The reader is closed in finally even after an IOException.
                reader = new Java.IO.BufferedReader(new Java.IO.InputStreamReader(Java.Lang.Runtime.GetRuntime().Exec("top -n 1 -d 1").InputStream));

                string line="";
                string topLog="";////TOP-Log

                while ( (line = reader.ReadLine()) != null)
                {
                    topLog = topLog + line + "\n";
                }

                Console.WriteLine (topLog);
            }
            catch (Java.IO.IOException ex)
            {
                Console.WriteLine("IOException: {0}", ex.Message);
            }
            finally
            {
                if (reader != null)
                {
                    try
                    {
                        reader.Close();
                    }
                    catch (Java.IO.IOException e)
                    {
                        Console.WriteLine("IOException: {0}", e.Message);
                    }
                }
            }
        }

        public static void GetSystemInfo(out long totalMemory, out long allocated, out long heapSizeLimit, out long nativeAllocated)
        {
            totalMemory = Java.Lang.Runtime.GetRuntime().TotalMemory();
            // Heap in use is total memory minus free memory. All heap values are in bytes, from
            // the Java runtime.
            allocated = Java.Lang.Runtime.GetRuntime().TotalMemory() - Java.Lang.Runtime.GetRuntime().FreeMemory();
            heapSizeLimit = Java.Lang.Runtime.GetRuntime().MaxMemory();
            nativeAllocated =  Android.OS.Debug.NativeHeapAllocatedSize;
        }

        /// <summary>
        /// Acts only when IsDeviceRooted holds. It then blocks until the reboot command returns and
        /// reports true whatever its exit code.
        /// </summary>
        public static bool RebootDevice()
        {
            bool ret = false;

            if (SystemUtils.IsDeviceRooted())
            {
                Java.Lang.Runtime.GetRuntime().Exec(new string[] { "su", "-c", "reboot" }).WaitFor();
                ret = true;
            }

            return ret;
        }

        public static bool IsRunningInFirebaseTestLab(Android.Content.Context context)
        {
            try
            {
                // Only the exact string "true" counts. A missing setting or any exception gives
                // false.
                string value = Settings.System.GetString(context.ContentResolver, "firebase.test.lab");
                return value == "true";
            }
            catch
            {
                return false;
            }
        }


        public static class OS{
            public static int ApiLevel{
                get{
                    // Gives the same value as VersionUtils.AndroidSdk.Level.
                    return (int)Android.OS.Build.VERSION.SdkInt;
                }
            }
        }


        public static class AppSigning{
            public static string[] GetSignatureKeyHashes(Android.Content.Context context){
                try {
                    var hashes = new System.Collections.Generic.List<string>();
                    // Reads the signatures of the package named by
                    // Global.AppVersion.BundleIdentifier, which may differ from the context's own
                    // package.
                    var signatures = context.PackageManager.GetPackageInfo(Global.AppVersion.BundleIdentifier, Android.Content.PM.PackageInfoFlags.Signatures).Signatures;

                    // An app without signatures gets an empty array. Any exception gives null
                    // instead.
                    if (signatures == null) {
                        return hashes.ToArray();
                    }

                    signatures.ForEach(x => {
                        // "SHA" is SHA-1 in Java's naming. With the Default flag, each Base64
                        // string ends with a newline.
                        var md = Java.Security.MessageDigest.GetInstance("SHA");
                        md.Update(x.ToByteArray());
                        hashes.Add(Android.Util.Base64.EncodeToString(md.Digest(), Android.Util.Base64Flags.Default));
                    });

                    return hashes.ToArray();

                } catch (System.Exception ex) {
                    System.Console.WriteLine("Failed during GetSignatureKeyHashes: " + ex.Message);
                    return null;
                }
            }

            public static void PrintSignatureKeyHashes(Android.Content.Context context){
                try {
                    var keyHashes = GetSignatureKeyHashes(context);

                    if (keyHashes == null) {
                        return;
                    }

                    keyHashes.ForEach(x => System.Console.WriteLine("Signature KeyHash: " + x));
                } catch (System.Exception ex) {
                    System.Console.WriteLine("Failed during PrintSignatureKeyHashes: " + ex.Message);
                }
            }
        }


        public static class OSStatusBar
        {
            /// <summary>
            /// Returns true even when the version is below 5 and nothing changed. False means an
            /// exception was thrown.
            /// </summary>
            public static bool Colorize(Android.Views.Window window, Android.Graphics.Color color)
            {
                try
                {
                    if (AlreTor.BLL.Global.OSVersion != null){
                        // Status bar colouring needs Android 5 or later. Without Global.OSVersion,
                        // the version is parsed from the build release string.
                        if (AlreTor.BLL.Global.OSVersion.Major >= 5){
                            //bit 31 will be set, telling android to draw the system bar backgrounds
                            window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

                            window.SetStatusBarColor(color);
                        }
                    }
                    else{
                        if (new AlreTor.BLL.Sys.Version(Android.OS.Build.VERSION.Release, 0, "", false).Major >= 5){
                            //bit 31 will be set, telling android to draw the system bar backgrounds
                            window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);

                            window.SetStatusBarColor(color);
                        }
                    }

                    return true;

                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex.Message);
                    return false;
                }
            }


            public static void SetStatusBarsTint(VisualAppearance appearance, Android.Views.Window window)
            {
                // Status bar font color
                var and11Controller = new AndroidX.Core.View.WindowInsetsControllerCompat(window, window.DecorView);
                // A light status bar appearance means dark icons, so Dark gives dark icons and any
                // other value gives light ones.
                and11Controller.AppearanceLightStatusBars = (appearance == VisualAppearance.Dark);
            }

        }
    }
}
