/*
 * Holds a team activity type as an Id, an active flag, a Name and a reminder setting, parsed from
 * XML by ParseXElement. The static GetList collects the direct TeamActivityType children of an
 * element and skips entries that fail to parse.
 */
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	public class HOTeamActivityTypeDTO : BaseDTO
	{
		/// <summary>
		/// Members take consecutive values from Undefined at 0, so Training is 1, Match 2 and
		/// TALTENEXEvent 7. Inserting a member shifts every later value.
		/// </summary>
		public enum TeamActivityType
		{
			Undefined = 0, 
			Training, 
			Match, 
			Other, 
			Event, 
			TrainingMatch, 
			Meeting, 
			TALTENEXEvent, 
		}

		#region Properties
		public int Id { get; private set; }
		public bool IsActive { get; private set; }
		public string Name { get; private set; }
		public bool UseReminderSettingsFromActivityType { get; private set; }
		#endregion

		#region Constructors
		public HOTeamActivityTypeDTO() 
		{
			this.IsTest = Config.Test.HO;
		}

		public HOTeamActivityTypeDTO(XElement xe)
		{
			this.ParseXElement(xe);
		}

		public HOTeamActivityTypeDTO(int id, string name)
		{
			Id = id;
			Name = name;
		}

		#endregion
		#region Methods

		/// <summary>
		/// When parsing needs to occur multiple times
		/// </summary>
		public bool ParseXElement(XElement xe)
		{
			try
			{
				// Assignment runs in this order, so an exception on a later element leaves earlier
				// properties set while false is returned.
				Id = xe.Element("Id").GetInt();
				IsActive = xe.Element("IsActive").GetBoolean();
				Name = xe.Element("Name").GetString();
				UseReminderSettingsFromActivityType = xe.Element("UseReminderSettingsFromActivityType").GetBoolean();

				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		#endregion

		public static List<HOTeamActivityTypeDTO> GetList(XElement xe)
		{
			try
			{
				List<HOTeamActivityTypeDTO> types = new List<HOTeamActivityTypeDTO>();
				// Elements reads only direct children, so the caller must pass the element that
				// immediately wraps the TeamActivityType entries.
				var descendants = xe.Elements("TeamActivityType");

				foreach (XElement x in descendants)
				{
					var t = new HOTeamActivityTypeDTO();

					if (t.ParseXElement(x))
						types.Add(t);
				}

				return types;
			}
			catch (Exception)
			{
				// A null result means an exception occurred; an empty list means no matching
				// children.
				return null;
			}
		}
	}
}
