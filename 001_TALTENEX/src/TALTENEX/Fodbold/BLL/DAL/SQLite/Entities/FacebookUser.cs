/*
 * Stores a Facebook profile as a SQLite row. Get returns the first row from GetAll, or null when
 * the table is empty or the read failed. GetSingle finds a row by Id and lets database errors
 * reach the caller. Each query opens its own connection and closes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlreTor.BLL;
using AlreTor.LocalDB.SQLite;

namespace TALTENEX.Fodbold.BLL.DAL.SQLite.Entities
{
	public class FacebookUser : Entity
	{
		public FacebookUser() : base()
		{
		}
		
		public FacebookUser(int id) : base(id)
		{
		}

		public string SessionToken { get; set; }
		public string FBID { get; set; } 
		public string Name { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Link { get; set; }
		public string Username { get; set; } // The user's Facebook username
		public string Gender { get; set; }
		public string Locale { get; set; }
		public string AgeRange { get; set; }
		public string Birthday { get; set; }
		public string Email { get; set; }

		/// <summary>
		/// NotNullAndAny covers both the null that GetAll returns on failure and an empty list,
		/// before index 0 is read.
		/// </summary>
		public static FacebookUser Get()
		{
			try
			{
				var items = GetAll();
				return items.NotNullAndAny() ? items[0] : null;
			}
			catch (Exception e)
			{
				return null;
			}
		}
        
		/// <summary>
		/// Interpolates the integer id into the SQL. There is no catch, so errors propagate; the
		/// result is null when no row matches.
		/// </summary>
		public static FacebookUser GetSingle(int id)
		{
			var sql = $"SELECT * FROM FacebookUser WHERE Id = {id}";
			var conn = DB.Instance.GetConnection();
			var runner = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<FacebookUser>().FirstOrDefault();
			conn.Close();
			conn.Dispose();
			return runner;
		}

		/// <summary>
		/// Returns null on any exception, which Get relies on through its NotNullAndAny check.
		/// </summary>
		public static List<FacebookUser> GetAll()
		{
			try
			{
				var sql = "SELECT * FROM FacebookUser";
				var conn = DB.Instance.GetConnection();
				var results = conn.CreateCommand(sql, DB.DefaultCommandParams).ExecuteQuery<FacebookUser>();
				conn.Close();
				conn.Dispose();
				return results;
			}
			catch (Exception e)
			{
				return null;
			}
		}
	}
}
