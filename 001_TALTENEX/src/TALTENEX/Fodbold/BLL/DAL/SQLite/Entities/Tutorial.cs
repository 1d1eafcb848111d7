/*
 * Stores tutorial ids in the Tutorial table. SelectAll and SelectByTutorialId build their SQL and
 * pass it to Select. Select runs it on a fresh connection from the shared DB instance, closes and
 * disposes the connection, and returns the rows.
 */
using System.Collections.Generic;

using SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    public class Tutorial : AlreTor.LocalDB.SQLite.Entity
    {
        #region "#-------#"

        public int TutorialId { get; set; }

        #endregion

        #region "# ---- Lifecycle ----#"

        public Tutorial()
        { }

        public Tutorial(int id)
            : base(id)
        { }

        #endregion

        #region "#---- SELECT QUERIES (instance) ----#"

        public static IList<Tutorial> SelectAll()
        {
            return Select("SELECT * FROM Tutorial");
        }

        /// <summary>
        /// For example, tutId 3 gives WHERE TutorialId = 3. The result is a list, so a tutorial id
        /// with no row yields an empty list rather than null.
        /// </summary>
        public static IList<Tutorial> SelectByTutorialId(int tutId)
        {
            return Select($"SELECT * FROM Tutorial WHERE TutorialId = {tutId}");
        }
        public static IList<Tutorial> Select(string sql)
        {
            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();            
            var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<Tutorial>();
            connection.Close();
            connection.Dispose();

            return result;
        }

        #endregion
    }
}
