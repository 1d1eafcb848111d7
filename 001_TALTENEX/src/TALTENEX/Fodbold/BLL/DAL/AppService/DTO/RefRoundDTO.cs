/*
 * Holds one referee round, a block of matches in one pool and row at one stadium, with a start and
 * end time and a match count. ParseXElement reads each child element by a fixed name. Like
 * RefMatchDTO, it implements IRefereeMatchProgramItem, and RefMatchProgramDTO carries one of each.
 */
using System;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	[JsonObject]
	public class RefRoundDTO : BaseDTO, IRefereeMatchProgramItem
    {
		public DateTime DateTime { get; set; }
		public int PoolId { get; set; }
		public string PoolName { get; set; }
		public int RowId { get; set; }
		public string RowName { get; set; }
		/// <summary>
		/// Both times are kept as the text the service sends, not as DateTime values.
		/// </summary>
		public string TimeFrom { get; set; }
		public string TimeTo { get; set; }
		public int NoOfMatches { get; set; }
		/// <summary>
		/// ParseXElement does not read this property, so it stays unset after an XML parse.
		/// </summary>
		public string RefereeRoleName { get; set; }
		public string StadiumName { get; set; }
		public string FieldName { get; set; }
		public string StadiumAddress { get; set; }
		public string StadiumZipCity { get; set; }
		public double StadiumLatitude { get; set; }
		public double StadiumLongitude { get; set; }
		public int? StadiumHaulage { get; set; }
		public string IsMatchRoundText { get; set; }

		public RefRoundDTO()
		{
			IsTest = Config.Test.Referee;
		}

		public RefRoundDTO(XElement xe)
		{
			ParseXElement(xe);
		}
		public bool ParseXElement(XElement xe)
		{

			try
			{
				DateTime = xe.Element("DateTime").GetDateTime();
				PoolId = xe.Element("PoolId").GetInt();
				PoolName = xe.Element("PoolName").GetString();
				RowId = xe.Element("RowId").GetInt();
				RowName = xe.Element("RowName").GetString();
				TimeFrom = xe.Element("TimeFrom").GetString();
				TimeTo = xe.Element("TimeTo").GetString();
				NoOfMatches = xe.Element("NoOfMatches").GetInt();
				StadiumName = xe.Element("StadiumName").GetString();
				FieldName = xe.Element("FieldName").GetString();
				StadiumAddress = xe.Element("StadiumAddress").GetString();
				StadiumZipCity = xe.Element("StadiumZipCity").GetString();
				StadiumLatitude = xe.Element("StadiumLatitude").GetDouble();
				StadiumLongitude = xe.Element("StadiumLongitude").GetDouble();
				// Converted from text with ToNullableInt, matching the handling in RefMatchDTO, so
				// the property can be null.
				StadiumHaulage = xe.Element("StadiumHaulage").GetString().ToNullableInt();
				IsMatchRoundText = xe.Element("IsMatchRoundText").GetString();
				return true;
			}
			catch (Exception)
			{
				// Any exception gives false, and the fields assigned before the failing element
				// keep their values.
				return false;
			}
		}
}
}
