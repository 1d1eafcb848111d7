/*
 * User profile DTO that Newtonsoft can serialize and that can also be filled from an XElement. The
 * XElement constructor hands the element to ParseItemXElement, which reads each property from the
 * child element of the same name, in a fixed order, and reports success as a bool.
 */
using System;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	[JsonObject]
	public class UserViewDTO : BaseDTO
	{
		public int ID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public DateTime BirthDate { get; set; }
		public string Email { get; set; }
		public string Mobile { get; set; }
		public PersonDTO Person { get; set; }
		public string ProfileName { get; set; }
		public string ProfileImagePath { get; set; }
		public string WebName { get; set; }

		public UserViewDTO() { }
		public UserViewDTO (int id)
		{
			ID = id;
		}

		/// <summary>
		/// The bool from ParseItemXElement is dropped, so a failed parse still yields an instance.
		/// </summary>
		public UserViewDTO (XElement xe)
		{
			ParseItemXElement(xe);
		}

		/// <summary>
		/// Returns true only when every read, including building the nested PersonDTO, completes
		/// without throwing.
		/// </summary>
		public bool ParseItemXElement(XElement xe)
		{
			try
			{
				ID = xe.Element("ID").GetInt(0);
				FirstName = xe.Element("FirstName").GetString("");
				LastName = xe.Element("LastName").GetString("");
				BirthDate = xe.Element("BirthDate").GetDateTime();
				Email = xe.Element("Email").GetString("");
				Mobile = xe.Element("Mobile").GetString("");
				Person = new PersonDTO(xe.Element("Person"));
				ProfileName = xe.Element("ProfileName").GetString("");
				ProfileImagePath = xe.Element("ProfileImagePath").GetString("");
				WebName = xe.Element("WebName").GetString("");

				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
