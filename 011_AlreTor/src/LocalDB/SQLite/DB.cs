/*
 * Keeps one SQLite database file in the user's Documents folder and creates a table for each
 * registered entity type. Init stores the types and calls Initialize, which creates the folder,
 * fixes the file path and may rename an older file. It then blocks while InitDB creates the tables
 * through the lazily opened async connection, sets Initialized and raises DidInitialize.
 * SetDbFileName must run before Init for its name or rename to take effect. ExecuteNonQuery opens
 * a fresh synchronous connection for each statement.
 */
using System;
using System.Collections.Generic;
using SQLite;
using AlreTor.BLL.Utilities;
using System.Threading.Tasks;

namespace AlreTor.LocalDB.SQLite
{

    public class DB
    {
        #region Singleton

        private static string renameFromName;
        private static DB instance;
        public static Action DidInitialize { get; set; }
        public static bool Initialized { get; private set; }
        public CreateTableResult[] CreateTableResults { get; private set; }

        /// <summary>
        /// Opened on first use with dbFilePath, so it must not be read before Initialize has set
        /// that path.
        /// </summary>
        internal SQLiteAsyncConnection DbConnection
        {
            get
            {
                if (_db == null)
                    _db = new SQLiteAsyncConnection(dbFilePath, DBFlags);
                return _db;
            }
        }

        private string ConnectionString { get; set; }


        /// <summary>
        /// Created on first access; every static helper that needs a connection goes through this
        /// one object.
        /// </summary>
        public static DB Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DB();
                }
                return instance;
            }
        }

        static Type[] types;
        string dbFilePath;

        List<string> initializedEntities = new List<string>();

        SQLiteAsyncConnection _db;

        Dictionary<string, Dictionary<string, int>> columnValueLengths;

        /// <summary>
        /// Create plus ReadWrite makes the file if it is missing; FullMutex serializes use of the
        /// connection across threads.
        /// </summary>
        const SQLiteOpenFlags DBFlags = (SQLiteOpenFlags.Create | SQLiteOpenFlags.ReadWrite) | SQLiteOpenFlags.FullMutex;
        #endregion

        public object Lock = new object();

        public DB()
        {

        }

        /// <summary>
        /// Returns the path of the first candidate that exists, or null. With the default name and
        /// extensions ".db3", "sqlite", it tries "alretor-app-db.db3" and then
        /// "alretor-app-db.sqlite", because leading dots are trimmed. An empty argument list falls
        /// back to the configured file name.
        /// </summary>
        public static string DatabaseExists(params string[] tryExtensions)
        {
            try
            {
                string fullPath = null;
                var basePath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).LocalDB_EnsurePostfix("/");
                if (tryExtensions != null)
                {
                    var baseFileName = System.IO.Path.GetFileNameWithoutExtension(DB_FILENAME);
                    foreach (var extension in tryExtensions)
                    {
                        fullPath = basePath + baseFileName + '.' + extension.TrimStart('.');
                        if (System.IO.File.Exists(fullPath))
                        {
                            break;
                        }
                    }
                }
                if (fullPath == null)
                {
                    fullPath = basePath + DB_FILENAME;
                }
                return System.IO.File.Exists(fullPath) ? fullPath : null;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns true only if the file existed and deleting it threw nothing.
        /// </summary>
        public static bool DeleteDatabase(string filePath)
        {
            try
            {
                bool exists = System.IO.File.Exists(filePath);
                if (exists)
                    System.IO.File.Delete(filePath);
                return exists;
            }
            catch (Exception)
            {

            }
            return false;
        }


        private bool Initialize(string folderPath, bool deleteExisting = false)
        {
            bool result = false;
            try
            {
                if (!System.IO.Directory.Exists(folderPath))
                    System.IO.Directory.CreateDirectory(folderPath);
                var allFiles = System.IO.Directory.GetFiles(folderPath);

                dbFilePath = folderPath.LocalDB_EnsurePostfix("/") + DB_FILENAME;
                // Read before the rename, so a file found only under the old name still counts as
                // absent here.
                result = System.IO.File.Exists(dbFilePath);

                this.RenameDbFileIfNeeded(folderPath);


                this.ConnectionString = dbFilePath;

                // The tables are made before Init returns (off the caller's context, whose queue
                // waits for it): the first run's settings row is saved right after.
                Task.Run(this.InitDB).Wait();
            }
            catch (Exception e)
            {
                Console.WriteLine(string.Format("Exception in SQLite.DbFactory.Initialize: {0}", e.Message));
            }
            return result;
        }

        /// <summary>
        /// Returns true when no database file existed under the current name, meaning a first run.
        /// </summary>
        public static bool Init(params Type[] entityTypes)
        {
            string folderPath;
            types = entityTypes;

            folderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

            return !DB.Instance.Initialize(folderPath);
        }

        private async Task<bool> InitDB()
        {
            try
            {

                var results = new List<CreateTableResult>();
                // Tables are created one at a time. A null type list throws here and is caught, so
                // Initialized stays false; Initialize ignores the returned bool.
                foreach (var type in types)
                {
                    var initResult = await DbConnection.CreateTableAsync(type);
                    results.Add(initResult);
                }

                Initialized = true;

                // Handlers run before CreateTableResults is assigned, so during the first
                // initialization they see it as null.
                DidInitialize?.Invoke();

                CreateTableResults = results.ToArray();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SetDbFileName(string name)
        {
            SetDbFileName(name, null);
        }
        /// <summary>
        /// A null name keeps the current file name, but renameFrom is always replaced. The
        /// one-argument overload therefore clears any pending rename.
        /// </summary>
        public static void SetDbFileName(string name, string renameFrom)
        {
            if (name != null)
                DB_FILENAME = name;
            renameFromName = renameFrom;
        }

        /// <summary>
        /// Relies on dbFilePath already being set by Initialize. Does nothing when no old name was
        /// given or that file is absent.
        /// </summary>
        private bool RenameDbFileIfNeeded(string folderPath)
        {
            var result = false;
            if (renameFromName != null)
            {
                var fileInfo = new System.IO.FileInfo(System.IO.Path.Combine(folderPath, renameFromName));
                if (fileInfo.Exists)
                    result = AlreTor.BLL.Utilities.FileUtils.RenameFile(fileInfo.FullName, this.dbFilePath);
            }
            return result;
        }

        public SQLiteConnection GetConnection()
        {
            // The true argument makes sqlite-net store DateTime values as ticks.
            return new SQLiteConnection(this.ConnectionString, true);
        }

        public static object[] DefaultCommandParams = new object[0];
        /// <summary>
        /// Runs under Lock, so callers on this instance run one statement at a time. Failures are
        /// swallowed, and the caller gets no sign that the statement did not run.
        /// </summary>
        public void ExecuteNonQuery(string sql)
        {
            lock (this.Lock)
            {
                try
                {

                    var sqliteConnection = Instance.GetConnection();
                    sqliteConnection.CreateCommand(sql, DefaultCommandParams).ExecuteNonQuery();
                    sqliteConnection.Close();
                    sqliteConnection.Dispose();
                }
                catch (Exception)
                {

                }
            }
        }

        static string DB_FILENAME = "alretor-app-db.sqlite";
    }
}
