/*
 * Maps rows of the NewsFeedSubscription table, each holding a UnionId string and a TimeAdded
 * number. GetAll reads every row on a fresh connection, which it closes and disposes. On an
 * exception it logs the message and returns an empty list, so callers get a list rather than null.
 */
using System;
using System.Collections.Generic;
using SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    public class NewsFeedSubscription : AlreTor.LocalDB.SQLite.Entity
    {
        #region "#---- Properties ----#"

        public string UnionId { get; set; }
        public long TimeAdded { get; set; }

        #endregion

        #region "# ---- Lifecycle ----#"

        /// <summary>
        /// The query code needs this parameterless constructor to create instances from rows.
        /// </summary>
        public NewsFeedSubscription()
        {            
        }

        public NewsFeedSubscription(int id)
            : base(id)
        { }

        #endregion

        public static IList<NewsFeedSubscription> GetAll()
        {
            try
            {
                var sql = "SELECT * FROM NewsFeedSubscription";
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                
                var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<NewsFeedSubscription>();
                connection.Close();
                connection.Dispose();

                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new List<NewsFeedSubscription>();
            }
        }
    }
}
