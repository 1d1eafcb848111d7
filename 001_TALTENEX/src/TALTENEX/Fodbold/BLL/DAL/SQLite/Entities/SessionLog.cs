/*
 * Keeps a local log of text entries, each stamped with DateTime.Now ticks. The constructors set
 * Ticks, and Insert sets it again along with the value, then saves. Each reader opens a connection
 * from the shared DB instance, runs its query, and closes and disposes the connection. The readers
 * return all rows, the first or last N rows by Id, or rows with an exact Value.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    public class SessionLog : AlreTor.LocalDB.SQLite.Entity
    {
        #region "# ---- Lifecycle ----#"

        public SessionLog()
        {
            Ticks = DateTime.Now.Ticks;
        }

        public SessionLog(int id)
            : base(id)
        {
            Ticks = DateTime.Now.Ticks;
        }

        #endregion

        #region "#---- Properties ----#"

        public long Ticks { get; set; }
        public string Value { get; set; }

        #endregion
        #region "# ---- INSERT ----#"

        public static void Insert(string text)
        {
            var _dummy = new SessionLog()
            {
                Ticks = DateTime.Now.Ticks,
                Value = text
            };
            _dummy.Save();
        }

        #endregion

        #region "#---- SELECT QUERIES (instance)----#"

        public static IList<SessionLog> GetAll()
        {
            var sql = "SELECT * FROM SessionLog";
            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();            
            var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<SessionLog>();
            connection.Close();
            connection.Dispose();

            return result;
        }

        /// <summary>
        /// For example, rows 5 gives ORDER BY Id ASC LIMIT 5, the five lowest ids; GetTopByIdDesc
        /// with 5 gives the five highest.
        /// </summary>
        public static IList<SessionLog> GetTopByIdAsc(int rows)
        {
            return Get("SELECT * FROM SessionLog ORDER BY Id ASC LIMIT " + rows.ToString());
        }

        public static IList<SessionLog> GetTopByIdDesc(int rows)
        {
            return Get("SELECT * FROM SessionLog ORDER BY Id DESC LIMIT " + rows.ToString());
        }

        /// <summary>
        /// When Get is called with SQL only, overload resolution picks this non-params overload
        /// over Get(string, params object[]). Those queries therefore run with
        /// DefaultCommandParams.
        /// </summary>
        private static IList<SessionLog> Get(string sql)
        {
            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();            
            var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<SessionLog>();
            connection.Close();
            connection.Dispose();
            return result;
        }

        private static IList<SessionLog> Get(string sql, params object[] args)
        {
            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();
            var result = connection.CreateCommand(sql, args).ExecuteQuery<SessionLog>();
            connection.Close();
            connection.Dispose();
            return result;
        }

        /// <summary>
        /// A null value is replaced by an empty string, so it matches rows whose Value is empty. It
        /// does not match rows where Value is NULL, because NULL never compares equal in SQL.
        /// </summary>
        public static IList<SessionLog> GetByValue(string value)
        {
            return Get("SELECT * FROM SessionLog WHERE Value = ?", value ?? "");
        }

        #endregion
    }
}
