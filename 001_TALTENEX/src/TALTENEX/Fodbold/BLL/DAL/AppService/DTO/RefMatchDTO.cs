/*
 * Holds one refereed match for a referee's match program: the teams, pool and row, stadium
 * location, booking texts, result and card type. The XElement constructor hands the element to
 * ParseXElement, which reads each child by a fixed element name and passes the nested result and
 * card-type elements to their own DTO parsers. An exception while reading ends the parse with a
 * false return. Fields assigned before the failing element keep their values, and the constructor
 * ignores that return value. StadiumHaulageDisplay turns the optional haulage number into display
 * text.
 */
using System;
using System.Text;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	/// <summary>
	/// With Newtonsoft.Json's default opt-out member handling, every public property is serialized,
	/// including the computed StadiumHaulageDisplay.
	/// </summary>
	[JsonObject]
    public class RefMatchDTO : BaseDTO, IRefereeMatchProgramItem
    {
        public int ID { get; set; }
        public DateTime DateTime { get; set; }
        public int HomeTeamId { get; set; }
        public string HomeTeamName { get; set; }
        public int AwayTeamId { get; set; }
        public string AwayTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public string MatchRulesLink { get; set; }
        public int OrganizerAwayClub { get; set; }
        public int OrganizerHomeClub { get; set; }
        public string StadiumName { get; set; }
        public string FieldName { get; set; }
        public string StadiumAddress { get; set; }
        public string StadiumZipCity { get; set; }
        public double StadiumLatitude { get; set; }
        public double StadiumLongitude { get; set; }
        /// <summary>
        /// Nullable, so a missing distance stays distinct from a distance of zero;
        /// StadiumHaulageDisplay relies on that difference.
        /// </summary>
        public int? StadiumHaulage { get; set; }
        public int StadiumId { get; set; }
        public bool IsBookingOpen { get; set; }
        public string IsBookingText { get; set; }
        public bool ShowOfficials { get; set; }
        public string IsTALTENEXBookingText { get; set; }
        public string RefDressingRoom { get; set; }

        public MatchRefereeResultDTO MatchRefereeResult { get; set; }
        public MatchTeamCardTypeDTO MatchTeamCardType { get; set; }
        public bool CupTournament { get; set; }
        public bool HasPenaltyAfterDraw { get; set; }
        public bool HasPosition { get; set; }
        public string MatchStateName { get; set; }
        public string MatchStateShortName { get; set; }
        /// <summary>
        /// Not assigned by ParseXElement, so after an XML parse it keeps whatever value it already
        /// had.
        /// </summary>
        public string RefereeRoleName { get; set; }
		public bool ShowRemoveButton { get; set; }
		
		public string StadiumHaulageDisplay
		{
			get
			{
				// For example, 12 gives "12 km" and 0 gives "0 km", while null gives an empty
				// string rather than a unit with no number.
				if (StadiumHaulage.HasValue)
				{
					return StadiumHaulage.Value.ToString() + " km";
				}
				return "";
			}
		}

        /// <summary>
        /// Only this constructor sets IsTest from the referee test setting; the XElement
        /// constructor does not chain to it.
        /// </summary>
        public RefMatchDTO()
        {
            IsTest = Config.Test.Referee;
        }

        /// <summary>
        /// The success flag from ParseXElement is dropped, so a caller cannot tell a partly filled
        /// object from a complete one.
        /// </summary>
        public RefMatchDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Returns true only when every element was read without an exception.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt();
                DateTime = xe.Element("DateTime").GetDateTime();
                HomeTeamId = xe.Element("HomeTeamId").GetInt();
                HomeTeamName = xe.Element("HomeTeamName").GetString();
                AwayTeamId = xe.Element("AwayTeamId").GetInt();
                AwayTeamName = xe.Element("AwayTeamName").GetString();
                HomeTeamLogoUrl = xe.Element("HomeTeamLogoUrl").GetString();
                AwayTeamLogoUrl = xe.Element("AwayTeamLogoUrl").GetString();
                PoolId = xe.Element("PoolId").GetInt();
                PoolName = xe.Element("PoolName").GetString();
                RowId = xe.Element("RowId").GetInt();
                RowName = xe.Element("RowName").GetString();
                MatchRulesLink = xe.Element("MatchRulesLink").GetString();
                OrganizerAwayClub = xe.Element("OrganizerAwayClub").GetInt();
                OrganizerHomeClub = xe.Element("OrganizerHomeClub").GetInt();
                StadiumName = xe.Element("StadiumName").GetString();
                FieldName = xe.Element("FieldName").GetString();
                StadiumAddress = xe.Element("StadiumAddress").GetString();
                StadiumZipCity = xe.Element("StadiumZipCity").GetString();
                StadiumLatitude = xe.Element("StadiumLatitude").GetDouble();
                StadiumLongitude = xe.Element("StadiumLongitude").GetDouble();
                // Read as a string and converted with ToNullableInt, unlike the other integer
                // fields read with GetInt, so the result can be null.
                StadiumHaulage = xe.Element("StadiumHaulage").GetString().ToNullableInt();
                StadiumId = xe.Element("StadiumId").GetInt();
                IsBookingOpen = xe.Element("IsBookingOpen").GetBoolean();
                IsBookingText = xe.Element("IsBookingText").GetString();
                ShowOfficials = xe.Element("ShowOfficials").GetBoolean();
                IsTALTENEXBookingText = xe.Element("IsTALTENEXBookingText").GetString();
                // The whole nested element goes to a separate DTO: the result through its
                // constructor, the card type through the GetSingle factory.
                MatchRefereeResult = new MatchRefereeResultDTO(xe.Element("MatchRefereeResult"));
                MatchTeamCardType = MatchTeamCardTypeDTO.GetSingle(xe.Element("MatchTeamCardType"));
                CupTournament = xe.Element("CupTournament").GetBoolean();
                HasPenaltyAfterDraw = xe.Element("HasPenaltyAfterDraw").GetBoolean();
                HasPosition = xe.Element("HasPosition").GetBoolean();
                RefDressingRoom = xe.Element("RefDressingRoom").GetString();
                MatchStateName = xe.Element("MatchStateName").GetString();
                MatchStateShortName = xe.Element("MatchStateShortName").GetString();
                ShowRemoveButton = xe.Element("ShowRemoveButton").GetBoolean();
                return true;
            }
            catch (Exception)
            {
                // The order of the assignments above decides which fields are already set when a
                // later element fails.
                return false;
            }
        }
    }
}
