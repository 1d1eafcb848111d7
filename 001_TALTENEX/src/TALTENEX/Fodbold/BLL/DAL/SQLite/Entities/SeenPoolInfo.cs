/*
 * Records which pool info entries have been stored, each row holding a poolInfoId and a comment.
 * Insert saves a new row for a pool id and text, and CheckIfStored looks one up by id.
 */
using System.Linq;

using SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    public class SeenPoolInfo : AlreTor.LocalDB.SQLite.Entity
    {
        #region "#-------#"

        public int poolInfoId { get; set; }
        public string comment { get; set; }

        #endregion

        #region "# ---- Lifecycle ----#"

        public SeenPoolInfo()
        {
        }

        #endregion

        public static SeenPoolInfo CheckIfStored(int id, string tekst)
        {
            try
            {
                var sql = "SELECT * FROM SeenPoolInfo WHERE poolInfoId = " + id.ToString() ;
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();
                var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<SeenPoolInfo>();
                connection.Close();
                connection.Dispose();
                // When no row has the id, a new unsaved SeenPoolInfo with poolInfoId 0 is returned
                // instead of null. Null comes back only when the query throws.
                return result.FirstOrDefault() ?? new SeenPoolInfo();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Creates and saves one row per call. Calling it twice with the same id stores two rows,
        /// and CheckIfStored then returns the first one read.
        /// </summary>
        public static void Insert (int poolId, string text)
        {
            var _dummy = new SeenPoolInfo()
            {
                poolInfoId = poolId,
                comment = text
            };
            _dummy.Save();
            return ;
        }
    }
}
