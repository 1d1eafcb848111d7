/*
 * Base class for SQLite-net table rows. Each subclass's type name is also its table name: the
 * static selectors build SQL from typeof(T).Name, and Delete and ClearTable use GetType().Name.
 * Save chooses insert or update from Id, unless a subclass's InsertUpdate override reports that it
 * already handled the write. Selects run on a connection taken from DB.Instance and closed after
 * the query, while writes go through the shared DbConnection or Factory.
 */
using System;
using System.Threading.Tasks;
using SQLite;
using System.Collections.Generic;

namespace AlreTor.LocalDB.SQLite
{
    public class ColumnAttribute : Attribute
    {
        public int ValueLength { get; set; }
        public string DbTypeVariant { get; set; }
        public bool NotNull { get; set; }
        public bool OmitFromDB { get; set; }
        public bool Secure { get; set; }
        public bool UTF8 { get; set; }
    }

    public abstract class Entity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        protected DB Factory { get { return DB.Instance; } }
        protected SQLiteAsyncConnection Database { get { return DB.Instance.DbConnection; } }

        protected Entity()
        {
        }

        protected Entity(int id)
        {
            this.Id = id;
        }

        public async Task Save()
        {
            try
            {

                // When a subclass returns true from InsertUpdate, it takes over persistence and
                // the default insert or update below is skipped.
                if (this.InsertUpdate())
                {
                    return;
                }

                // An Id of 0 means the row was never stored, so it is inserted and AutoIncrement
                // assigns the key; a nonzero Id updates the existing row.
                if (Id == 0)
                {
                    await DB.Instance.DbConnection.InsertAsync(this, GetType());
                }
                else
                {
                    await DB.Instance.DbConnection.UpdateAsync(this, GetType());
                }
            }
            catch (Exception)
            {

            }
        }

        protected virtual bool InsertUpdate()
        {
            return false;
        }

        public void Delete()
        {
            // An Id of 0 or below was never stored, so no delete is issued for it.
            if (this.Id > 0)
            {
                String sql = String.Format("DELETE FROM {0} WHERE Id" +
                                        " = {1}", this.GetType().Name, this.Id);
                Factory.ExecuteNonQuery(sql);
                Console.WriteLine("ValvaVex.DAL.SQLite.Entities.Table.Delete -> " + sql);
            }
        }

        public static List<T> SelectAll<T>() where T : Entity
        {
            String tableName = typeof(T).Name;
            String sql = String.Format("SELECT * FROM {0}", tableName);
            return Entity.SelectListBySql<T>(sql);
        }

        public static T SelectById<T>(int id) where T : Entity
        {
            String tableName = typeof(T).Name;
            String sql = String.Format("SELECT * FROM {0} WHERE Id = {1}", tableName, id);
            // Yields null unless exactly one row matches the id.
            return SelectListBySql<T>(sql).LocalDB_FirstIfSingleElementOrDefault();
        }

        public static T SelectLatest<T>() where T : Entity
        {
            String tableName = typeof(T).Name;
            // The subquery picks the highest Id, so an empty table returns no row and the result
            // is null.
            String sql = String.Format("SELECT * FROM {0} WHERE Id = (SELECT MAX(Id) FROM {0})", tableName);
            return SelectListBySql<T>(sql).LocalDB_FirstIfSingleElementOrDefault();
        }

        private static List<T> SelectListBySql<T>(string sql) where T : Entity
        {
            var c = DB.Instance.GetConnection();
            // Each query opens its own connection and closes it once the rows are read.
            var list = c.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<T>();
            c.Close();
            c.Dispose();
            return list;
        }

        public void ClearTable()
        {
            Factory.ExecuteNonQuery(String.Format("DELETE FROM {0}", this.GetType().Name));
        }

    }
}
