/*
 * Renames or moves a file only when the source exists and the target does not, and reports success
 * as a bool. Any exception from the checks or the move yields false.
 */
using System;
using System.IO;

namespace AlreTor.BLL.Utilities
{
    public static class FileUtils
    {
        public static bool RenameFile(string pathFrom, string pathTo)
        {
            try
            {
                if (File.Exists(pathTo))
                {
                    return false;
                }

                if (!File.Exists(pathFrom))
                {
                    return false;
                }

                File.Move(pathFrom, pathTo);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
