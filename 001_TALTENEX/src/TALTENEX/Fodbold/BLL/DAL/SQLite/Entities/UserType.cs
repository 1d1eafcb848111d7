/*
 * Stores the current user's types as rows in the local UserType table. Each lookup opens a
 * connection, runs one query and closes it; Save replaces the whole table with the given DTOs.
 */
#nullable enable
using SQLite;
using AlreTor.LocalDB.SQLite;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
	public class UserType : Entity
	{
		[Flags]
		public enum TypeName
		{
			Committee_FreeFootballApp = 1,
			Match_MatchTeamCardApp = 2,
			Match_LiveScoreApp = 3,
			Match_NationalCoach = 4,
			Ref_Referee = 5,
			Foda_ACard = 6,
			ClubOffice_MatchReadyApp = 7,
			Match_MatchPractice = 8,
			Club_HasAssignment = 9,
			Club_IsPlayer = 10
		}

		/// <summary>
		/// The type that gives the match-ready (team activities) part of the app.
		/// </summary>
		public const int HOUserTypeID = (int)TypeName.ClubOffice_MatchReadyApp;

		/// <summary>
		/// The match-ready types that choose which access help page a user is shown.
		/// </summary>
		public enum KampKlarSupportedTypes
		{
			KOHOUserType = (int)TypeName.Club_HasAssignment,
			PlayerUserType = (int)TypeName.Club_IsPlayer
		}

		public UserType() { }
		public UserType(int id) : base(id) { }

		public int TypeID { get; set; }
		public string Name { get; set; }

		/// <summary>
		/// Matches the row Id, not TypeID; returns null when no row matches, and query errors
		/// propagate because there is no catch.
		/// </summary>
		public static UserType GetSingle(int id)
		{
			var sql = $"SELECT * FROM UserType WHERE Id = {id}";
			var conn = DB.Instance.GetConnection();
			var result = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<UserType>().FirstOrDefault();
			conn.Close();
			conn.Dispose();
			return result;
		}

		public static List<UserType> GetAll()
		{
			try
			{
				var sql = "SELECT * FROM UserType";
				var conn = DB.Instance.GetConnection();
				var results = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<UserType>();
				conn.Close();
				conn.Dispose();
				return results;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Matches TypeID and returns true when at least one row exists; no rows or any exception
		/// gives false.
		/// </summary>
		public static bool HasTypeID(int typeId)
		{
			try
			{
				var sql = "SELECT * FROM UserType WHERE TypeID = " + typeId;
				var conn = DB.Instance.GetConnection();
				var results = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<UserType>();
				conn.Close();
				conn.Dispose();
				return results != null && results.NotNullAndAny();
			}
			catch (Exception e)
			{
				return false;
			}
		}

		/// <summary>
		/// The table is cleared before inserting, so on success it holds exactly the DTO list. An
		/// exception stops the loop and is swallowed, leaving only the rows saved so far; a null
		/// list ends in the catch after the clear.
		/// </summary>
		public static async Task Save(List<UserTypeDTO> usertypeDTOs)
		{
			try
			{
				new UserType().ClearTable();
				foreach (var u in usertypeDTOs)
				{
					var dbType = new UserType();
					dbType.TypeID = u.ID;
					dbType.Name = u.Name;
					await dbType.Save();
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
