/*
 * Moves a file only when the source exists and the target does not, and reports any refusal or
 * exception as false.
 */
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
                    return false;

                if (!File.Exists(pathFrom))
                    return false;

                File.Move(pathFrom, pathTo);

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }
    }
}
