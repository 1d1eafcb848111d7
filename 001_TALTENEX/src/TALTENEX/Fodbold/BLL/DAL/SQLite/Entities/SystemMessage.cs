/*
 * Holds one system message, with a title, text, and start and end times stored as long values, in
 * a table used as a single row. GetRecord returns the first row read, or a new unsaved instance
 * when NotNullAndAny does not hold, so Write either updates that row or creates the first one.
 * Read copies the record into out parameters, which keep 0 and null when anything fails. GetAll
 * returns null on an exception.
 */
using System;
using System.Collections.Generic;
using SQLite;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    public class SystemMessage : AlreTor.LocalDB.SQLite.Entity
    {
        #region "#---------#"
        public long StartDateTime { get; set; }
        public long EndDateTime { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        #endregion

        #region "# ---- Lifecycle ----#"
        public SystemMessage()
        { }

        public SystemMessage(int id)
            : base(id)
        { }

        #endregion

        /// <summary>
        /// If GetRecord returns null after a failed query, reading its properties throws, and the
        /// catch leaves the defaults set above in place.
        /// </summary>
        public static void Read(out long startDateTime, out long endDateTime, out string title, out string text)
        {
            startDateTime = 0;
            endDateTime = 0;
            title = null;
            text = null;

            try
            {
                var record = GetRecord();
                startDateTime = record.StartDateTime;
                endDateTime = record.EndDateTime;
                title = record.Title;
                text = record.Text;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Returns false when GetRecord yields null or Save throws. The fields are assigned before
        /// Save, so a failed save leaves only the in-memory record changed.
        /// </summary>
        public static bool Write(long startDateTime, long endDateTime, string title, string text)
        {
            try
            {
                var record = GetRecord();
                record.StartDateTime = startDateTime;
                record.EndDateTime = endDateTime;
                record.Title = title;
                record.Text = text;
                record.Save();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static SystemMessage GetRecord()
        {
            try
            {
                var allRecords = GetAll();

                return allRecords.NotNullAndAny() ? allRecords[0] : new SystemMessage();
            }
            catch (Exception)
            {
                return null;
            }
        }
        public static List<SystemMessage> GetAll()
        {
            try
            {
                var sql = $"SELECT * FROM SystemMessage";

                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                
                var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<SystemMessage>();
                connection.Close();
                connection.Dispose();

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
