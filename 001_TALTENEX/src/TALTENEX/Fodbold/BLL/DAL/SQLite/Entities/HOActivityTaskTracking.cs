/*
 * Records, per activity, team role and person, which task ids were marked done, stored as a SQLite
 * row. Both public queries go through GetList, which opens a connection, materializes the rows,
 * closes it, and turns any exception into null.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.LocalDB.SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

public class HOActivityTaskTracking : Entity
{
	public int ActivityID { get; set; }
	public long PersonID { get; set; }
	public long ActivityEndDateTime { get; set; }
	public int TeamRole { get; set; } // HOTeamDTO.TeamRole
	public string TaskIDs { get; set; } // int[] of taskIDs marked as done for role


	public HOActivityTaskTracking()
	{
	}

	public HOActivityTaskTracking(int id) : base(id)
	{
	}
	
	public static List<HOActivityTaskTracking> GetAll()
	{
		return GetList("SELECT * FROM HOActivityTaskTracking");
	}

	/// <summary>
	/// Matches on activity, on the role's integer value (cast from the enum) and on person. The ?.
	/// operator makes the result null when GetList failed.
	/// </summary>
	public static HOActivityTaskTracking GetSingle(int activityID, HOTeamDTO.TeamRole teamRole, long personID)
	{
		return GetList($"SELECT * FROM HOActivityTaskTracking WHERE ActivityID = {activityID} AND TeamRole = {(int)teamRole} AND PersonID = {personID}")?.FirstIfSingleElementOrDefault();
	}
	
	/// <summary>
	/// Swallows every exception, so callers see null rather than an error when the query fails.
	/// </summary>
	private static List<HOActivityTaskTracking> GetList(string sql)
	{
		try
		{
			var conn = DB.Instance.GetConnection();
			var results = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<HOActivityTaskTracking>();
			conn.Close();
			conn.Dispose();
			return results;
		}
		catch
		{
		}
		return null;
	}
}
