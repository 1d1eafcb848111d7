/*
 * Saves downloaded bytes to a file in the user's Documents folder when the base download finishes.
 * It then raises a saved event, or marks the download failed if the write throws.
 */
using System;
using System.IO;
using System.Net.Http;

namespace AlreTor.BLL.Net
{
    public class FileDownloader : DataDownloader
    {

        public string LocalPath
        {
            get; private set;
        }

        public event EventHandler<EventArgs> OnLocalFileSaved;

        public FileDownloader(string url, string localFilename)
            : base(url)
        {
            string documentsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            LocalPath = Path.Combine(documentsFolderPath, localFilename);
        }

        protected override void DataDownloaded()
        {
            try
            {
                File.WriteAllBytes(this.LocalPath, this.data);
                OnLocalFileSaved.Raise(this);
            }
            catch (Exception ex)
            {
                // A write error turns a finished download into a failure, so listeners get the
                // failed notification instead of the saved one.
                error = ex;
                finished = false;
                failed = true;
                RaiseOnFailed();
            }
        }

    }
}
