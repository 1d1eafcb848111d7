/*
 * Holds an activity sign-up type as an Id and a Name, filled from an XML element through
 * ParseXElement. The static GetList reads only the direct TeamActivitySignupType children of the
 * element it is given and skips any that fail to parse.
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
	public class HOTeamActivitySignupTypeDTO : BaseDTO
	{
		public int Id { get; private set; }
		public string Name { get; private set; }

		#region Constructors
		public HOTeamActivitySignupTypeDTO() 
		{
			this.IsTest = Config.Test.HO;
		}
		public HOTeamActivitySignupTypeDTO(XElement xe)
		{
			this.ParseXElement(xe);
		}

		public HOTeamActivitySignupTypeDTO(int id, string name)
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
				Id = xe.Element("Id").GetInt();
				Name = xe.Element("Name").GetString();

				return true;
			}
			catch (Exception ex)
			{
				return false;
			}
		}
		#endregion

		#region Static list
		public static List<HOTeamActivitySignupTypeDTO> GetList(XElement xe)
		{
			try
			{
				List<HOTeamActivitySignupTypeDTO> types = new List<HOTeamActivitySignupTypeDTO>();
				// Elements, not Descendants, so signup types nested deeper than one level below
				// the given element are not found.
				var descendants = xe.Elements("TeamActivitySignupType");

				foreach (XElement x in descendants)
				{
					var t = new HOTeamActivitySignupTypeDTO();

					if (t.ParseXElement(x))
						types.Add(t);
				}

				return types;
			}
			catch (Exception)
			{
				// A null result means an exception occurred; an element with no matching children
				// gives an empty list.
				return null;
			}
		}
		#endregion
	}
}
