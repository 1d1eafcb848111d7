// The app's own files in the device's documents folder: club news drafts and saved search states.
using System;
using System.IO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.DAL.FileIO
{
    public static class AppFileAPI
    {
        /// <summary>
        /// Resolved again on every read rather than cached, and every file name below is combined
        /// with it.
        /// </summary>
        static string DocumentsFolder => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// Tells whether the special folder existed, and creates it when asked and missing.
        /// </summary>
        public static (string path, bool exists, Exception error) CheckSpecialFolder(Environment.SpecialFolder folder, bool createIfMissing)
        {
            // Declared outside the try so the catch can still report how far the check got; if
            // CreateDirectory throws, the tuple holds the resolved path, exists false and the
            // exception.
            string path = null;
            bool exists = false;
            try
            {
                path = Environment.GetFolderPath(folder);
                // Taken before any creation, so it describes the folder as it was found.
                exists = path.HasVisibleCharacters() && Directory.Exists(path);
                if (!exists && createIfMissing && path.HasVisibleCharacters())
                {
                    Directory.CreateDirectory(path);
                }
                // After a successful create, this returns exists false with a null error, meaning
                // the folder was missing and has now been made.
                return (path, exists, null);
            }
            catch (Exception ex)
            {
                return (path, exists, ex);
            }
        }

        static DBReturnDTO WriteText(string fileName, string text)
        {
            try
            {
                // WriteAllText creates the file or replaces its whole content, so each save fully
                // overwrites the earlier text.
                File.WriteAllText(Path.Combine(DocumentsFolder, fileName), text);
                return new DBReturnDTO(true, 1, null);
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }

        static DBReturnDTO ReadText(string fileName)
        {
            try
            {
                var path = Path.Combine(DocumentsFolder, fileName);
                // A missing file gives its own non-success result with no exception. Callers can
                // therefore tell "nothing saved yet" apart from a read failure, which comes from
                // FromException.
                if (!File.Exists(path))
                {
                    return new DBReturnDTO(false, 0, null);
                }
                // On success the whole file text is returned in Data.
                return new DBReturnDTO(true, 1, null) { Data = File.ReadAllText(path) };
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }

        /// <summary>
        /// Club news drafts, one file "&lt;guid&gt;_kcms_news.txt" each (the name the news list reads).
        /// </summary>
        public static class ClubCMS
        {
            /// <summary>
            /// The name depends only on the news Guid, so saving the same draft again overwrites
            /// its file rather than adding a new one.
            /// </summary>
            static string FileName(ClubCMSNewsModel news) => news.Guid + "_kcms_news.txt";

            public static DBReturnDTO SaveNewsDraft(ClubCMSNewsModel news) => WriteText(FileName(news), news.ToJson());

            public static DBReturnDTO DeleteNewsDraft(ClubCMSNewsModel news)
            {
                try
                {
                    // File.Delete does not throw when the file is absent, so deleting a draft that
                    // was never saved still returns success.
                    File.Delete(Path.Combine(DocumentsFolder, FileName(news)));
                    return new DBReturnDTO(true, 1, null);
                }
                catch (Exception ex)
                {
                    return DBReturnDTO.FromException(ex);
                }
            }
        }

        /// <summary>
        /// The last search of the referee match selection, kept as JSON.
        /// </summary>
        public static class RefereeMatchSelect
        {
            /// <summary>
            /// There is one fixed file, so each write replaces the previously saved search.
            /// </summary>
            const string SearchStateFileName = "referee_match_select_search_state.json";

            public static DBReturnDTO WriteSearchState(string json) => WriteText(SearchStateFileName, json);

            public static DBReturnDTO ReadSearchState() => ReadText(SearchStateFileName);
        }
    }
}
