/*
 * Keeps live match events in a local SQLite table and tracks whether each one has been uploaded. A
 * new row gets a fresh GUID, Created as DateTime ticks, and Synced and Syncing both 0. MarkSyncing
 * or UpdateSyncing flag rows as in flight, UpdateSynced stamps Synced with ticks once they are
 * sent, and ResetSyncing or RemoveSyncing clear the flag so rows can be picked up again.
 * GetNotSynced and GetNotSent read the pending rows, the Delete overloads prune rows, and
 * CleanUpInvalidRecords stamps stale or incomplete rows as synced. SelectMany, ExecuteWithArgs,
 * MarkSyncing, RemoveSyncing and the id-based UpdateSynced hold the shared DB lock while they use
 * their connection.
 */
using System;
using ReactiveUI.Fody.Helpers;
using SQLite;
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL;
using static System.Net.Mime.MediaTypeNames;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
    /// <summary>
    /// Each instance maps to one LiveScoreLocalStore row, and the queries below read rows back into
    /// this type.
    /// </summary>
    public class LiveScoreLocalStore : AlreTor.LocalDB.SQLite.Entity
    {        
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        /// <summary>
        /// Set once on insert from Guid.NewGuid. The Update, GetWithGuid, UpdateSynced and Delete
        /// string overloads match on it, and the Update overloads leave it unchanged.
        /// </summary>
        public string GUID { get; set; }
        /// <summary>
        /// Holds the MatchEventType value cast to int, so it reads back as a plain number and must
        /// be cast again to compare with the enum.
        /// </summary>
        public int EventType { get; set; }
        public string EventName { get; set; }
        public int Minute { get; set; }
        public int ExtraMinute { get; set; }
        /// <summary>
        /// The person fields describe the first player of the event. Only the long Insert and
        /// Update overloads fill them, so rows from the short overloads keep 0 and null here.
        /// </summary>
        public long PersonId { get; set; }
        public string PersonFirstName { get; set; }
        public string PersonLastName { get; set; }
        public int PersonPlayerNumber { get; set; }
        /// <summary>
        /// The second person's fields follow the same rule as the first person's and are only
        /// filled by the long overloads.
        /// </summary>
        public long Person2Id { get; set; }
        public string Person2FirstName { get; set; }
        public string Person2LastName { get; set; }
        public int Person2PlayerNumber { get; set; }        
        public int TeamId { get; set; }
        /// <summary>
        /// DateTime.Ticks of the time the caller passed in. SelectMany sorts on it, and
        /// CleanUpInvalidRecords compares it with the ticks of seven days back.
        /// </summary>
        public long Created { get; set; }
        /// <summary>
        /// A 0/1 in-flight flag. MarkSyncing sets 1 on every unsynced row, UpdateSyncing sets any
        /// given value, and RemoveSyncing and ResetSyncing put it back to 0. Queries with
        /// includeSending false skip rows where it is not 0.
        /// </summary>
        public int Syncing { get; set; }
        /// <summary>
        /// 0 while the row still waits to be sent, and otherwise the ticks at which it was stamped.
        /// Every pending query tests Synced = 0, and Delete(matchId, true) removes rows with Synced
        /// &gt; 0.
        /// </summary>
        public long Synced { get; set; }
        public bool UnknownPerson2 { get; set; } = false;

        #region "#---- Computed properties ----#"


        /// <summary>
        /// Builds a short lineup label from the first initial and the last name; for example, first
        /// name "Abc" and last name "Def" give "A. Def". The placeholder first name is returned
        /// whole, without a last name. A null or empty first name makes Substring throw, and the
        /// catch turns that into an empty string, so the getter does not throw.
        /// </summary>
        public string TeamLineupName_Person
        {
            get
            {
                try
                {
                    var unknownPlayerName = "Ukendt spiller";
                    if(PersonFirstName == unknownPlayerName)
                    {
                        return unknownPlayerName;
                    }

                    return $"{PersonFirstName.Substring(0,1)}. {PersonLastName}";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Same rule as TeamLineupName_Person, applied to the second person's name fields.
        /// </summary>
        public string TeamLineupName_Person2
        {
            get
            {
                try
                {
                    var unknownPlayerName = "Ukendt spiller";
                    if (Person2FirstName == unknownPlayerName)
                    {
                        return unknownPlayerName;
                    }

                    return $"{Person2FirstName.Substring(0, 1)}. {Person2LastName}";
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        #endregion

        #region "#---- LIFECYCLE -----#"

        /// <summary>
        /// The query code needs this parameterless constructor to create instances from rows.
        /// </summary>
        public LiveScoreLocalStore()
        { }

        public LiveScoreLocalStore(int id)
            : base(id)
        { }

       
        #endregion

        #region "#---- STORE ----#"
        /// <summary>
        /// Stores an event without person or team data and blocks until the save finishes.
        /// GetAwaiter().GetResult() waits on Save and rethrows its exception without wrapping it,
        /// so a failed save lands in the catch, which sets record to null and returns false. On
        /// success, record is the saved instance and the result is true.
        /// </summary>
        public static bool Insert(MatchEventType type, string name, int minute, int extraMinute, DateTime created, int matchId, int poolId, out LiveScoreLocalStore record)
        {
            try
            {                
                record = new LiveScoreLocalStore();
                record.With(r =>
                {
                    r.MatchId = matchId;
                    r.PoolId = poolId;
                    r.GUID = Guid.NewGuid().ToString();
                    r.EventType = (int)type;
                    r.EventName = name;
                    r.Minute = minute;
                    r.ExtraMinute = extraMinute;
                    r.Created = created.Ticks;

                });
                // An out parameter cannot be used inside a lambda, so the record is copied to a
                // local that Task.Run can capture.
                var saved = record;
                Task.Run(() => saved.Save()).GetAwaiter().GetResult();

                Console.WriteLine("Livescore event saved locally");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving livescore event locally: {0}", ex.Message);
                record = null;
                return false;
            }
        }
        /// <summary>
        /// Stores an event with both persons, the team and the unknown-second-person flag. Here the
        /// blocking save runs inside the With callback, after every field has been assigned.
        /// </summary>
        public static bool Insert(MatchEventType type, string name, int minute, int extraMinute, DateTime created, 
            long personId, string personFirstName, string personLastName, int personPlayerNumber, 
            long person2Id, string person2FirstName, string person2LastName, int person2PlayerNumber, bool unknownPerson2, 
            int teamId, int matchId, int poolId, 
            out LiveScoreLocalStore record)
        {
            try
            {
                record = new LiveScoreLocalStore();
                record.With(r =>
                {
                    r.MatchId = matchId;
                    r.PoolId = poolId;
                    r.GUID = Guid.NewGuid().ToString();
                    r.EventType = (int)type;
                    r.EventName = name;
                    r.Minute = minute;
                    r.ExtraMinute = extraMinute;
                    r.Created = created.Ticks;
                    r.PersonId = personId;
                    r.PersonFirstName = personFirstName;
                    r.PersonLastName = personLastName;
                    r.PersonPlayerNumber = personPlayerNumber;
                    r.Person2Id = person2Id;
                    r.Person2FirstName = person2FirstName;
                    r.Person2LastName = person2LastName;
                    r.Person2PlayerNumber = person2PlayerNumber;
                    r.TeamId = teamId;
                    r.UnknownPerson2 = unknownPerson2; 
                    Task.Run(() => r.Save()).GetAwaiter().GetResult();
                });

                Console.WriteLine("Livescore event saved locally");

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving livescore event locally: {0}", ex.Message);
                record = null;
                return false;
            }
        }
        /// <summary>
        /// Async form of the short insert. It awaits Save instead of blocking and, because async
        /// methods cannot have out parameters, reports the outcome as a tuple: (true, record) on
        /// success and (false, null) when anything throws.
        /// </summary>
        public static async Task<(bool Success, LiveScoreLocalStore record)> Insert(MatchEventType type, string name, int minute, int extraMinute, DateTime created, int matchId, int poolId) 
        {
            try
            {
                var record = new LiveScoreLocalStore();
                record.With(r =>
                {
                    r.MatchId = matchId;
                    r.PoolId = poolId;
                    r.GUID = Guid.NewGuid().ToString(); 
                    r.EventType = (int)type;
                    r.EventName = name;
                    r.Minute = minute;
                    r.ExtraMinute = extraMinute;
                    r.Created = created.Ticks;

                });
                await record.Save();

                Console.WriteLine("Livescore event saved locally");

                return (true, record);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error saving livescore event locally: {0}", ex.Message);
                return (false, null);
            }
        }

        #endregion

        #region "#---- SELECT QUERIES (static) ----#"

        /// <summary>
        /// Reads one row by Id on its own connection, which is closed and disposed before
        /// returning. FirstOrDefault gives null when no row has that id.
        /// </summary>
        public static LiveScoreLocalStore GetSingle(int id)
        {
            var sql = $"SELECT * FROM LiveScoreLocalStore WHERE Id = {id}";

            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();            
            var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<LiveScoreLocalStore>().FirstOrDefault();
            connection.Close();
            connection.Dispose();

            return result;
        }

        /// <summary>
        /// Reads every row through SelectMany, so the list comes back ordered by Created ascending.
        /// Any exception gives null rather than an empty list.
        /// </summary>
        public static List<LiveScoreLocalStore> GetAll()
        {
            try
            {
                var sql = "SELECT * FROM LiveScoreLocalStore";

                return new LiveScoreLocalStore().SelectMany(sql);
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// Same as GetAll but limited to one match; for example, matchId 42 gives WHERE MatchId =
        /// 42. Returns null on error.
        /// </summary>
        public static List<LiveScoreLocalStore> GetAll(int matchId)
        {
            try
            {
                string sql = "SELECT * FROM LiveScoreLocalStore WHERE MatchId = " + matchId.ToString();
                return new LiveScoreLocalStore().SelectMany(sql);
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// The subquery picks the highest Id. On an empty table, MAX(Id) is NULL, so nothing
        /// matches and the result is null.
        /// </summary>
        public static LiveScoreLocalStore GetLatest()
        {
            var sql = $"SELECT * FROM LiveScoreLocalStore WHERE Id = (SELECT MAX(Id) FROM LiveScoreLocalStore)";

            var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();            
            var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<LiveScoreLocalStore>().FirstOrDefault();
            connection.Close();
            connection.Dispose();

            return result;
        }

        /// <summary>
        /// Loads all rows and filters them in memory. With includeSending true, every row with
        /// Synced 0 is returned, including those already flagged Syncing; with false, only rows
        /// that are neither synced nor in flight. If GetAll fails and returns null, Where throws
        /// and the catch returns null.
        /// </summary>
        public static List<LiveScoreLocalStore> GetNotSynced(bool includeSending = false)
        {
            try
            {
                var allWatches = GetAll();

                if (includeSending)
                {
                    return allWatches.Where(r => r.Synced == 0).ToList();
                }
                else
                {
                    return allWatches.Where(r => r.Synced == 0 && r.Syncing == 0).ToList();
                }
                   
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Per-match form of the in-memory filter, with the same meaning of includeSending. The
        /// whole table is still read before filtering by matchId.
        /// </summary>
        public static List<LiveScoreLocalStore> GetNotSynced(int matchId, bool includeSending)
        {
            try
            {
                var events = GetAll();                
                if (includeSending)
                {
                    return events.Where(x => x.MatchId == matchId && x.Synced == 0).ToList();
                }
                else
                {
                    return events.Where(x => x.MatchId == matchId && x.Synced == 0 && x.Syncing == 0).ToList();
                }                
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Makes the same selection as GetNotSynced(matchId, includeSending), but in SQL, so only
        /// matching rows are read. For example, matchId 42 with includeSending false gives WHERE
        /// Syncing = 0 AND Synced = 0 AND MatchId = 42. Here includeSending defaults to false.
        /// </summary>
        public static List<LiveScoreLocalStore> GetNotSent(int matchId, bool includeSending = false)
        {
            try
            {
                string sql = includeSending ? "SELECT * FROM LiveScoreLocalStore WHERE Synced = 0 AND MatchId = " + matchId.ToString() : "SELECT * FROM LiveScoreLocalStore WHERE Syncing = 0 AND Synced = 0 AND MatchId = " + matchId.ToString();
                return new LiveScoreLocalStore().SelectMany(sql);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The GUID is bound to the ? placeholder. First throws when no row matches, and the catch
        /// turns that, like any other failure, into null, so callers cannot tell a missing row from
        /// an error.
        /// </summary>
        public static LiveScoreLocalStore GetWithGuid(string guid)
        {
            try
            {
                var sql = "SELECT * FROM LiveScoreLocalStore WHERE GUID = ?";

                return new LiveScoreLocalStore().SelectMany(sql, guid).First();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Matches on GUID and match id together: the GUID is bound as a parameter and the int
        /// match id is written into the SQL text. No match or an error gives null.
        /// </summary>
        public static LiveScoreLocalStore GetWithGuid(string guid, int matchId)
        {
            try
            {
                var sql = $"SELECT * FROM LiveScoreLocalStore WHERE GUID = ? AND MatchId = {matchId}";

                return new LiveScoreLocalStore().SelectMany(sql, guid).First();
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion


        #region "#---- SELECT QUERIES (instance) ----#"

        /// <summary>
        /// Runs the query under the shared DB lock on a fresh connection, closes and disposes that
        /// connection, then sorts the rows by Created ascending. Every list-returning query in this
        /// class comes through here, so their results are in creation order.
        /// </summary>
        private List<LiveScoreLocalStore> SelectMany(string sql)
        {
            lock (AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                
                var result = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<LiveScoreLocalStore>();
                connection.Close();
                connection.Dispose();
                return result.OrderBy(r => r.Created).ToList();
            }
        }

        /// <summary>
        /// The args fill the ? placeholders in order instead of DefaultCommandParams. Locking,
        /// connection handling and sorting match the other overload.
        /// </summary>
        private List<LiveScoreLocalStore> SelectMany(string sql, params object[] args)
        {
            lock (AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();
                var result = connection.CreateCommand(sql, args).ExecuteQuery<LiveScoreLocalStore>();
                connection.Close();
                connection.Dispose();
                return result.OrderBy(r => r.Created).ToList();
            }
        }

        /// <summary>
        /// Runs a parameterised non-query under the shared lock and returns the number of changed
        /// rows. Through array covariance, a string[] passed as args becomes the params array
        /// itself, so each element binds to one ? placeholder.
        /// </summary>
        private static int ExecuteWithArgs(string sql, params object[] args)
        {
            lock (AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();
                var updated = connection.CreateCommand(sql, args).ExecuteNonQuery();
                connection.Close();
                connection.Dispose();
                return updated;
            }
        }

        #endregion

        #region "#---- UPDATE ----#"

        /// <summary>
        /// Finds the row by GUID and overwrites the event fields, match and pool, keeping GUID,
        /// Created and the sync columns. A GUID with no row is only logged, and the method still
        /// returns true. False means something in this method threw.
        /// </summary>
        public static bool Update(string guid, MatchEventType type, string name, int minute, int extraMinute, int matchId, int poolId)
        {
            try
            {
                var record = LiveScoreLocalStore.GetWithGuid(guid);
                if (record != null)
                {
                    record.With(r =>
                    {
                        r.MatchId = matchId;
                        r.PoolId = poolId;
                        r.EventType = (int)type;
                        r.EventName = name;
                        r.Minute = minute;
                        r.ExtraMinute = extraMinute;
                        r.Save();
                    });

                    Console.WriteLine("Livescore event updated locally: {0}", guid);
                }
                else
                    Console.WriteLine("Livescore event not found locally: {0}", guid);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating livescore event locally: {0}", ex.Message);
                return false;
            }
        }
        /// <summary>
        /// Long form of Update that also rewrites both persons, the team and the flag. Unlike the
        /// short form, it leaves PoolId as stored. A missing GUID again only logs and returns true.
        /// </summary>
        public static bool Update(string guid, MatchEventType type, string name, int minute, int extraMinute, 
            long personId, string personFirstName, string personLastName, int personPlayerNumber, 
            long person2Id, string person2FirstName, string person2LastName, int person2PlayerNumber, 
            bool unknownPerson2, 
            int teamId, int matchId)
        {
            try
            {
                var record = LiveScoreLocalStore.GetWithGuid(guid);
                if (record != null)
                {
                    record.With(r =>
                    {
                        r.MatchId = matchId;
                        r.EventType = (int)type;
                        r.EventName = name;
                        r.Minute = minute;
                        r.ExtraMinute = extraMinute;
                        r.PersonId = personId;
                        r.PersonFirstName = personFirstName;
                        r.PersonLastName = personLastName;
                        r.PersonPlayerNumber = personPlayerNumber;
                        r.Person2Id = person2Id;
                        r.Person2FirstName = person2FirstName;
                        r.Person2LastName = person2LastName;
                        r.Person2PlayerNumber = person2PlayerNumber;
                        r.TeamId = teamId;
                        r.UnknownPerson2 = unknownPerson2; 
                        r.Save();
                    });

                    Console.WriteLine("Livescore event updated locally: {0}", guid);
                }
                else
                    Console.WriteLine("Livescore event not found locally: {0}", guid);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating livescore event locally: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets Syncing to the given value row by row through GetSingle and Save, skipping rows
        /// whose MatchId is 0, and returns how many rows were set. For an id with no row, GetSingle
        /// returns null and record.MatchId throws. The catch then logs and returns updated, which
        /// is still 0, even if earlier rows were already saved.
        /// </summary>
        public static int UpdateSyncing(List<int> recordIds, int sending)
        {
            int updated = 0;
            try
            {
                var count = 0;
                foreach (var id in recordIds)
                {
                    var record = GetSingle(id);
                    if (record.MatchId != 0)
                    {
                        record.Syncing = sending;
                        record.Save();
                        count++;
                    }
                }

                return count;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in ValvaVex.DAL.SQLite.Entities.LiveScoreLocalStore.UpdateSyncing: {0}", ex.Message);
            }

            return updated;
        }

        /// <summary>
        /// Flags every unsynced row as in flight in one statement under the lock and returns the
        /// affected row count; for example, five rows with Synced 0 give 5. On an exception the
        /// count stays 0.
        /// </summary>
        public static int MarkSyncing()
        {
            lock(AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                var updated = 0;
                try
                {
                    var sql = $"UPDATE LiveScoreLocalStore SET Syncing = 1 WHERE Synced = 0";
                    var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                    
                    updated = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteNonQuery();
                    connection.Close();
                    connection.Dispose(); 
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception in ValvaVex.DAL.SQLite.Entities.LiveScoreLocalStore.MarkSyncing: {0}", ex.Message);
                }

                return updated;
            }
        }

        /// <summary>
        /// Clears the in-flight flag on every flagged row, synced or not, and returns the count. It
        /// also returns 0 on an exception.
        /// </summary>
        public static int RemoveSyncing()
        {
            lock (AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                var updated = 0;
                try
                {
                    var sql = $"UPDATE LiveScoreLocalStore SET Syncing = 0 WHERE Syncing = 1";
                    var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                    
                    updated = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteNonQuery();
                    connection.Close();
                    connection.Dispose();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception in ValvaVex.DAL.SQLite.Entities.LiveScoreLocalStore.RemoveSyncing: {0}", ex.Message);
                }

                return updated;
            }
        }

        /// <summary>
        /// Reads only rows that are flagged but not yet synced, sets both columns to 0 in memory,
        /// and writes them back with UpdateAll in one transaction. The return value is the number
        /// of rows read; for example, three such rows give 3. Unlike RemoveSyncing, it leaves
        /// flagged rows that already have Synced set.
        /// </summary>
        public static int ResetSyncing()
        {
            try
            {
                var updated = 0;
                var sql = $"SELECT * FROM LiveScoreLocalStore WHERE Syncing = 1 AND Synced = 0";
                var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                
                var records = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteQuery<LiveScoreLocalStore>();
                records.ForEach(x => { x.Syncing = 0; x.Synced = 0; updated++; });
                connection.UpdateAll(records, true);
                connection.Close();
                connection.Dispose();

                return updated;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Exception in ValvaVex.DAL.SQLite.Entities.LiveScoreLocalStore.ResetSyncing: {0}", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Stamps Synced with the ticks of the given time on the listed ids under the lock and
        /// returns the affected row count. One id, say 3, gives WHERE Id = 3. Several ids, say 3, 7
        /// and 9, build "(3,7,9,", and TrimEnd drops the trailing comma to give WHERE Id IN
        /// (3,7,9). A null list, or any other exception, returns 0.
        /// </summary>
        public static int UpdateSynced(List<int> recordIds, DateTime synced)
        { 
            lock (AlreTor.LocalDB.SQLite.DB.Instance.Lock)
            {
                try
                {
                    var sql = $"UPDATE LiveScoreLocalStore SET Synced = {synced.Ticks}";

                    if (recordIds.Count == 1)
                    {
                        sql += $" WHERE Id = {recordIds[0]}";
                    }
                    else
                    {
                        var idList = "(";
                        recordIds.ForEach(x => { idList += $"{x},"; });
                        idList = idList.TrimEnd(',');
                        idList += ")";
                        sql += $" WHERE Id IN {idList}";
                    }

                    var connection = AlreTor.LocalDB.SQLite.DB.Instance.GetConnection();                    
                    var updated = connection.CreateCommand(sql, AlreTor.LocalDB.SQLite.DB.DefaultCommandParams).ExecuteNonQuery();
                    connection.Close();
                    connection.Dispose();
                    return updated;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Exception in ValvaVex.DAL.SQLite.Entities.LiveScoreLocalStore.UpdateSynced: {0}", ex.Message);
                    return 0;
                }
            }
        }
        /// <summary>
        /// Converts the list to an array for the string[] overload.
        /// </summary>
        public static bool UpdateSynced(List<string> guids)
        {
            return UpdateSynced(guids.ToArray());
        }

        /// <summary>
        /// Stamps Synced with the ticks of the current local time on every row whose GUID is
        /// listed. One ? is generated per GUID, so three GUIDs give GUID IN (?,?,?), and
        /// ExecuteWithArgs binds them in order. The affected count is dropped, so true only means
        /// nothing threw.
        /// </summary>
        public static bool UpdateSynced(string[] guids)
        {
            try
            {
                var synced = DateTime.Now.Ticks;
                var sql = $"UPDATE LiveScoreLocalStore SET Synced = {synced} WHERE GUID IN ({string.Join(",", guids.Select(g => "?"))})";
                ExecuteWithArgs(sql, guids);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region "#---- DELETE ----#"

        /// <summary>
        /// Removes every event of a match, synced or not, through the DB instance's own
        /// ExecuteNonQuery. True means no exception was thrown.
        /// </summary>
        public static bool Delete(int matchId)
        {
            try
            {
                string sql = $"DELETE FROM LiveScoreLocalStore WHERE MatchId = {matchId}";

                AlreTor.LocalDB.SQLite.DB.Instance.ExecuteNonQuery(sql);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// With synced true, only rows of the match that carry a Synced stamp are removed, so
        /// pending events survive. With false it behaves like Delete(matchId). The built SQL is
        /// written to the console before it runs.
        /// </summary>
        public static bool Delete(int matchId, bool synced)
        {
            try
            {
                string sql;
                
                if (synced)
                {
                    sql = $"DELETE FROM LiveScoreLocalStore WHERE MatchId = {matchId} AND Synced > 0";
                }
                else
                {
                    sql = $"DELETE FROM LiveScoreLocalStore WHERE MatchId = {matchId}";
                }
                
                Console.WriteLine(sql);
                AlreTor.LocalDB.SQLite.DB.Instance.ExecuteNonQuery(sql);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Joins the ids into a comma list; for example, 1, 2 and 3 give WHERE Id IN (1,2,3).
        /// </summary>
        public static bool Delete(int[] ids)
        {
            try
            {
                var idList = string.Join(",", ids);
                string sql = $"DELETE FROM LiveScoreLocalStore WHERE Id IN ({idList})";
                AlreTor.LocalDB.SQLite.DB.Instance.ExecuteNonQuery(sql);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Deletes one row by GUID, bound as a parameter. It returns true even when no row matched.
        /// </summary>
        public static bool Delete(string guid)
        {
            try
            {
                string sql = "DELETE FROM LiveScoreLocalStore WHERE GUID = ?";
                ExecuteWithArgs(sql, guid);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static bool Delete(List<string> guids)
        {
            return Delete(guids.ToArray());
        }
        /// <summary>
        /// Builds one ? per GUID and binds the array elements to them in order, as in
        /// UpdateSynced(string[]).
        /// </summary>
        public static bool Delete(string[] guids)
        {
            try
            {
                var guidsList = string.Join(",", guids.Select(g => "?"));
                string sql = $"DELETE FROM LiveScoreLocalStore WHERE GUID IN ({guidsList})";
                ExecuteWithArgs(sql, guids);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        /// <summary>
        /// Marks rows as synced instead of deleting them, so they drop out of every pending query.
        /// This covers rows created more than seven days before now and rows with MatchId or PoolId
        /// 0. For example, a row created eight days before the run has Created below the ticks of
        /// maxAge and is stamped with now. Errors are only logged.
        /// </summary>
        public static void CleanUpInvalidRecords()
        {
            try
            {
                var now = DateTime.Now;
                var maxAge = now.AddDays(-7);

                string sql = $"UPDATE LiveScoreLocalStore SET Synced = {now.Ticks} WHERE Created < {maxAge.Ticks} OR MatchId = 0 OR PoolId = 0";
                AlreTor.LocalDB.SQLite.DB.Instance.ExecuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }
}
