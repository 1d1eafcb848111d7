/*
 * Groups three static helpers for the Android app's local storage. SharedPreferences reads and
 * writes typed values in the default preference file, with Write<T> dispatching on T to the
 * private typed writers. Internal lists app directories as FileSystemItem trees and deletes files
 * or whole directories. Diagnostics builds a JSON report from the internal tree, lets the user
 * send it through the app service or as a mail attachment, and can later delete the saved report
 * files.
 */
using Android.Content;
using AndroidX.Preference;
using Java.IO;
using Newtonsoft.Json.Linq;
using AlreTor.BLL.CurrentPlatform.Utilities;
using System.IO;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Utilities;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class StorageUtils
{
    public static class SharedPreferences
    {
        private static ISharedPreferences DefaultPrefs => PreferenceManager.GetDefaultSharedPreferences(SSApplication.AppContext);

        /// <summary>
        /// Dispatches on the static type T, not the runtime value. Only bool, string, int, long and
        /// float are written; any other T is ignored. Example: Write&lt;double&gt;("k", 1.5) stores
        /// nothing.
        /// </summary>
        public static void Write<T>(string key, T value)
        {
            if(typeof(T) == typeof(bool))
                WriteBoolean(key, (bool)Convert.ChangeType(value, typeof(bool)));
            else if(typeof(T) == typeof(string))
                WriteString(key, (string)Convert.ChangeType(value, typeof(string))!);
            else if(typeof(T) == typeof(int))
                WriteInt(key, (int)Convert.ChangeType(value, typeof(int))!);
            else if(typeof(T) == typeof(long))
                WriteLong(key, (long)Convert.ChangeType(value, typeof(long)));
            else if(typeof(T) == typeof(float))
                WriteFloat(key, (float)Convert.ChangeType(value, typeof(float)));
        }

        #region Bool stuff

        /// <summary>
        /// A missing key reads as false, so false and absent cannot be told apart.
        /// </summary>
        public static bool ReadBoolean(string key)
        {
            return DefaultPrefs.GetBoolean(key, false);
        }

        private static void WriteBoolean(string key, bool value)
        {
            // Apply updates the in-memory preferences at once and writes to disk in the
            // background, so a read right afterwards sees the new value.
            DefaultPrefs.Edit().With(x =>
            {
                x.PutBoolean(key, value);
                x.Apply();
            });
        }

        #endregion

        #region String stuff

        public static string ReadString(string key)
        {
            // Returns null for a missing key.
            return DefaultPrefs.GetString(key, null);
        }

        private static void WriteString(string key, string value)
        {
            DefaultPrefs.Edit().With(x =>
            {
                x.PutString(key, value);
                x.Apply();
            });
        }

        #endregion

        #region Int stuff

        /// <summary>
        /// The same -1 default is used by ReadLong and ReadFloat. A stored -1 cannot be told from a
        /// missing key unless another default is passed.
        /// </summary>
        public static int ReadInt(string key, int defaultValue = -1)
        {
            return DefaultPrefs.GetInt(key, defaultValue);
        }

        private static void WriteInt(string key, int value)
        {
            DefaultPrefs.Edit().With(x =>
            {
                x.PutInt(key, value);
                x.Apply();
            });
        }

        #endregion

        #region Long stuff

        public static long ReadLong(string key, long defaultValue = -1)
        {
            return DefaultPrefs.GetLong(key, defaultValue);
        }

        private static void WriteLong(string key, long value)
        {
            DefaultPrefs.Edit().With(x =>
            {
                x.PutLong(key, value);
                x.Apply();
            });
        }

        #endregion

        #region Float stuff

        public static float ReadFloat(string key, float defaultValue = -1)
        {
            return DefaultPrefs.GetFloat(key, defaultValue);
        }

        private static void WriteFloat(string key, float value)
        {
            DefaultPrefs.Edit().With(x =>
            {
                x.PutFloat(key, value);
                x.Apply();
            });
        }

        #endregion

        #region Features

        // ---- Local user
        public static bool ReadLocalUserLoggedIn()
        {
            // The login flag lives under a fixed key and reads false until it is first written.
            return ReadBoolean("localuser_loggedin");
        }

        public static void WriteLocalUserLoggedIn(bool value)
        {
            WriteBoolean("localuser_loggedin", value);
        }

        #endregion
    }

    public static class Internal
    {
        /// <summary>
        /// Concatenates the MyDocuments tree with the cache directory tree. Any exception in either
        /// listing returns null rather than a partial array, so callers must check for null as well
        /// as empty.
        /// </summary>
        public static FileSystemItem[] GetInternalStorageInfo(Context context)
        {
            try
            {
                var filesDir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                var fileSysTreeFilesDir = FileSystemUtils.GetFileTree(filesDir);

                var fileSysTreeCacheDir = FileSystemUtils.GetFileTree(context.CacheDir.Path);
                var fileSysTreeTotal = fileSysTreeFilesDir.Concat(fileSysTreeCacheDir);

                return fileSysTreeTotal.ToArray();

            }
            catch(Exception)
            {
                return null;
            }
        }

        public static FileSystemItem[] GetExternalStorageInfo(Context context)
        {
            try
            {
                // Any failure, including a missing external files directory, yields null.
                return FileSystemUtils.GetFileTree(context.GetExternalFilesDir(null).AbsolutePath);
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Logs only when the whole cache directory, itself included, was deleted. Exceptions are
        /// written to the console and swallowed.
        /// </summary>
        public static void DeleteCache(Context context)
        {
            try
            {
                if(DeleteDir(context.CacheDir))
                    SSLogger.Log("Application cache deleted");
            }
            catch(Exception ex)
            {
                ex.WriteToConsole();
            }
        }

        /// <summary>
        /// Deletes depth-first: each child, recursively, before the directory itself. It stops at
        /// the first child that fails and returns false, and children already removed stay deleted.
        /// A null or non-existent path returns false. Example: in a directory holding files a and b
        /// where b cannot be deleted, a is deleted and the call returns false with the directory
        /// still present.
        /// </summary>
        public static bool DeleteDir(Java.IO.File dir)
        {
            if(dir is { IsDirectory: true })
            {
                var children = dir.List();
                for(var i = 0; i < children.Length; i++)
                {
                    if(!DeleteDir(new Java.IO.File(dir, children[i])))
                        return false;
                }

                return dir.Delete();
            }

            if(dir is { IsFile: true })
                return dir.Delete();

            return false;
        }

        /// <summary>
        /// Returns false when the file does not exist or deletion throws, and true only after a
        /// delete that did not throw.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            if(System.IO.File.Exists(path))
            {
                try
                {
                    System.IO.File.Delete(path);
                    return true;
                }
                catch(Exception)
                {
                    return false;
                }

            }
            return false;
        }
    }

    public static class Diagnostics
    {
        public static FileSystemItem[] CollectInternalStorageInfo(Context context)
        {
            return Internal.GetInternalStorageInfo(context);
        }

        public static FileSystemItem[] CollectExternalStorageInfo(Context context)
        {
            return Internal.GetExternalStorageInfo(context);
        }

        /// <summary>
        /// The send dialog is given the internal items. A null or empty internal result shows an
        /// info alert instead.
        /// </summary>
        public static void SendStorageInfo(Context context)
        {
            var internalStorageInfo = CollectInternalStorageInfo(context);
            var externalStorageInfo = internalStorageInfo?.Concat(CollectExternalStorageInfo(context) ?? []);
            var total = externalStorageInfo?.ToArray();

            if(internalStorageInfo.NotNullAndAny())
                SendStorageInfo(context, internalStorageInfo);
            else
                DialogUtils.ShowAlert(context, "Info kunne ikke udtrækkes! Prøv igen senere.", TXT.Info);
        }

        /// <summary>
        /// Builds one JSON object with device and app metadata and file counts, then asks the user
        /// how to send it. The dialog returns at once; sending happens later in ProceedSend when an
        /// action is chosen, and Cancel does nothing.
        /// </summary>
        private static void SendStorageInfo(Context context, FileSystemItem[] fileSystemItems)
        {
            var recipient = "diagnostics@example.com";
            var subject = "Fodbold App - StorageInfo";
            var totalBytesRecorded = (long)0;
            var filesCount = 0;
            var dirsCount = 0;

            // Directories are only counted, while each file adds its SizeKb to the total. Example:
            // two files of 10 and 5 plus one directory give files_count 2, dirs_count 1 and
            // kb_total 15.
            fileSystemItems?.ForEach(x =>
            {
                if(!x.IsDir)
                {
                    totalBytesRecorded += x.SizeKb;
                    filesCount++;
                }
                else
                {
                    dirsCount++;
                }
            });

            var j = new JObject
            {
                { "os", Global.AppPlatform.ToString() },
                { "os_version", Global.OSVersion.ToString() },
                { "app_version", Global.AppVersion.ToString() },
                { "device", CoreSettings.GetDeviceID() },
                { "pid", AuthorizationUtils.LocalPerson.ID },
                { "dtt", DateTime.Now.Ticks },
                { "files_count", filesCount },
                { "dirs_count", dirsCount }
            };

            // The size fields are left out entirely when no file size was recorded.
            if(totalBytesRecorded > 0)
            {
                j.Add("kb_total", totalBytesRecorded);
                j.Add("sz_readable", totalBytesRecorded.ToReadableFileSize());
            }

            // Both branches add sent_by and the files array to the shared JObject just before
            // serialising it.
            async void ProceedSend(bool useService)
            {
                await Task.Delay(400); // Delay a bit to let the dialog close and avoid a potential 'am is already active' crash

                if(useService)
                {
                    // Send via service
                    j.Add("sent_by", "service");
                    j.Add("files", fileSystemItems.ToJson(false));
                    var json = j.ToString();

                    DialogUtils.Hud.ShowSpinner(context, "Sender...");

                    // Small delay to ensure the Hud.ShowSpinner(..) will render in the UI
                    var throttle = Throttle.Initialize(2000);
                    var result = await ServiceAPI.Test.SendEmail(recipient, subject, json);
                    await throttle.Finalize();

                    DialogUtils.Hud.Dismiss(context);

                    // A null result and an unsuccessful one get different alerts (Code 2 and Code
                    // 1), and the spinner is already dismissed before either is shown.
                    if(result != null)
                    {
                        if(result.IsSuccess)
                            DialogUtils.ShowAlert(context, "Data blev indsendt! Tak for din hjælp.", TXT.Info);
                        else
                            DialogUtils.ShowAlert(context, $"Det ser ud til der skete en fejl ved indsendelse af dataene!{ControlChars.NewLines(2)}[Code 1]", TXT.Error);
                    }
                    else
                    {
                        DialogUtils.ShowAlert(context, $"Det ser ud til der skete en fejl ved indsendelse af dataene!{ControlChars.NewLines(2)}[Code 2]", TXT.Error);
                    }
                }
                else
                {
                    // Send as email
                    j.Add("sent_by", "mail client");
                    j.Add("files", fileSystemItems.ToJson(false));
                    var json = j.ToString();

                    // Send data as .txt attachment
                    var result = json.SaveToFile($"{Guid.NewGuid().ToStringWithTicks()}__isi");
                    var success = result.Item1;
                    var filePath = result.Item2;

                    // The saved file's name ends in __isi, the suffix
                    // DeleteAnyInternalStorageInfoFiles matches as __isi.txt. If saving fails, no
                    // mail is started and no alert is shown.
                    if(success && filePath != null)
                    {
                        var recipients = new List<string> { recipient };
                        var attachments = new List<string> { filePath };
                        MailSender.SendEmail(subject, "Info attached", recipients, attachments);
                    }
                }
            }

            DialogUtils.ShowConfirmation(context, "Indsend data", $"Du kan nu indsende data til udvikleren.{ControlChars.NewLines(2)}Indeholdt i dataene er information om intern dataforbrug på enheden som skal bruges til diagnostisering.{ControlChars.NewLines(2)}Vælg om dataene skal sendes som en e-mail fra telefonens mailprogram, eller overføres i baggrunden via TALTENEX's App Service.",
                [
                    new SSAction("E-mail", x => { ProceedSend(false); }),
                    new SSAction("App Service", x => { ProceedSend(true); }) { IsDestructive = true },
                    new SSAction(TXT.Cancel) { IsCancel = true }
                ]);
        }

        public static int DeleteAnyInternalStorageInfoFiles()
        {
            // Matches files directly in MyDocuments whose names end in __isi.txt, ignoring case;
            // subfolders are not searched.
            var deletables = Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)).Where(x => x.EndsWith("__isi.txt", StringComparison.OrdinalIgnoreCase))?.ToArray() ?? [];
            deletables.ForEach(x =>
            {
                if(Internal.DeleteFile(x))
                    SSLogger.Log($"File was deleted: {x}");
                else
                    SSLogger.Log($"File was NOT deleted: {x}");
            });

            // Returns how many files matched, not how many were deleted: three matches with one
            // failed delete still return 3.
            return deletables.Length;
        }
    }
}
