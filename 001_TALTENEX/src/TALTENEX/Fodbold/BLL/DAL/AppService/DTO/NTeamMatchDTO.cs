/*
 * Models one national-team match as returned by the remote service and turns the service's XML
 * into instances of it. GetNationalTeamMatches and GetNationalTeamMatchInfo post an XML payload
 * through RunPostRequest. The success callback hands the response text to ParseListXml or
 * ParseXml, and the failure callback forwards to RaiseOnFailure. Both parse paths strip namespaces
 * from the root, fill instances through ParseXElement, store them in Result and then raise
 * completion or failure, so Result is meant to be read once the completion event fires. Nested
 * referees, players and events are built by the GetList helpers of their own DTO types. The static
 * Parse and ParseList build instances without any request.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class NTeamMatchDTO : BaseGroupableDTO
    {
        public int Id { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public string HomeTeam { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string AwayTeam { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public string StadiumName { get; set; }
        public string StadiumCity { get; set; }
        public string StadiumCountry { get; set; }
        public string StadiumAddress { get; set; }
        public string StadiumZip { get; set; }
        public string MatchName { get; set; }
        public string TeamTypeName { get; set; }
        public string GenderName { get; set; }
        public int? HomeScore { get; set; }
        public int? AwayScore { get; set; }
        public int Spectators { get; set; }
        public string TVChannel { get; set; }
        public string TVChannelLogoUrl { get; set; }
        public string TVChannelStreamLink { get; set; }
        public string HeadCoachFirstName { get; set; }
        public string HeadCoachLastName { get; set; }
        public string HeadCoachImageUrl { get; set; }
        public string AssistentCoachFirstName { get; set; }
        public string AssistentCoachLastName { get; set; }
        public string AssistentCoachImageUrl { get; set; }
        public string LiveScoreLink { get; set; }
        public string TicketLink { get; set; }
        public string PositionLink { get; set; }
        public List<NTeamMatchRefereeDTO> Referees { get; set; }
        public List<NTeamMatchPlayerDTO> Players { get; set; }
        public List<NTeamMatchEventDTO> MatchEvents { get; set; }
        public bool TicketSoldOut { get; set; }
        public string LocalRemarks { get; set; }
        public ServiceResult<NTeamMatchDTO> Result { get; set; }
        public TeamSide TeamSide { get; set; }
        public TeamSide OpponentTeamSide { get; set; }
        public string DisplayDayNumber { get; set; }
        public string DisplayDayName { get; set; }
        public string DisplayText1 { get; set; }
        public string DisplayText2 { get; set; }
        public string DisplayText3 { get; set; }
        public string DisplayText4 { get; set; }
        
        public string MatchProgramICalMessage { get; set; }
        public string MatchProgramICalUrl { get; set; }

        /// <summary>
        /// Only this constructor assigns IsTest from Config.Test.NTeam; instances made by the
        /// XElement constructor keep whatever the base class gives them.
        /// </summary>
        public NTeamMatchDTO()
            : base()
        {
            IsTest = Config.Test.NTeam;
        }

        /// <summary>
        /// The bool result of ParseXElement is discarded. A bad element therefore yields an object
        /// holding only the properties set before the failing one, and no exception reaches the
        /// caller.
        /// </summary>
        public NTeamMatchDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Gender is sent as its integer value and teamType as given. The response comes back
        /// through ParseListXml, which fills Result with a list rather than with this instance.
        /// </summary>
        public void GetNationalTeamMatches(int yearFrom, int yearTo, Gender gender, int teamType)
        {
            // serviceMethod is assigned before RunPostRequest is called; each request method on
            // this instance overwrites it.
            serviceMethod = "GetNationalTeamMatches";
            PostPayload payload = new PostPayload();
            payload.AddItem("YearFrom", yearFrom);
            payload.AddItem("YearTo", yearTo);
            payload.AddItem("Gender", (int)gender);
            payload.AddItem("TeamType", teamType);
            RunPostRequest(payload.ToXml(), (serviceResponse) => { ParseListXml(serviceResponse); }, (ex, description) => { RaiseOnFailure(ex, description); });
        }

        /// <summary>
        /// The single-match response goes through ParseXml, which fills this instance's own
        /// properties and wraps the instance itself in Result.
        /// </summary>
        public void GetNationalTeamMatchInfo(int match)
        {
            serviceMethod = "GetNationalTeamMatchInfo";
            PostPayload payload = new PostPayload();
            payload.AddItem("Match", match);
            RunPostRequest(payload.ToXml(), (serviceResponse) => { ParseXml(serviceResponse); }, (ex, description) => { RaiseOnFailure(ex, description); });
        }

        /// <summary>
        /// There are two failure paths. An exception while parsing is passed to RaiseOnFailure,
        /// while a ParseXElement returning false raises a failure with only the text. Result is
        /// assigned only on success, so after a failure it keeps its previous value.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            base.ParseXml(serviceResponse);
            try
            {
                xdoc = XDocument.Parse(serviceResponse);
                XElement root = xdoc.Root.StripNameSpaces();
                if (ParseXElement(root))
                {
                    Result = new ServiceResult<NTeamMatchDTO>(this);
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }

        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                XElement root = xdoc.Root.StripNameSpaces();
                // GetList returns null only when an exception escapes its loop, and the check
                // below turns that into a failure event. Matches whose own parse fails are dropped
                // from the list without any event.
                this.Result = new ServiceResult<NTeamMatchDTO>(GetList(root));
                
                // The iCal properties are read in their own try, so a missing or duplicated Data
                // element only logs to the console instead of failing the whole list.
                // SingleOrDefault throws on two Data elements, and a null result makes
                // data.Element throw.
                try
                {
                    XElement data = root.Descendants("Data").SingleOrDefault();
                    MatchProgramICalMessage = data.Element("m_Item2").GetString();
                    MatchProgramICalUrl = data.Element("m_Item3").GetString();
                }
                catch (Exception iCalEx)
                {
                    Console.WriteLine("Failed to read iCal properties from GetNationalTeamMatchInfo response: " + iCalEx.Message);
                }
                
                if (this.Result.List != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
                // True means an event was raised, either success or failure. False means
                // XDocument.Parse or something earlier threw, and a failure event was raised.
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Reads each field from the child element of the same name. Any exception, including a
        /// null MatchTime reaching Split, is caught and reported as false, leaving the properties
        /// assigned up to that point in place.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.Id = xe.Element("Id").GetInt();
                this.MatchDate = xe.Element("MatchDate").GetDateTime();
                this.MatchTime = xe.Element("MatchTime").GetString();
                this.HomeTeam = xe.Element("HomeTeam").GetString();
                this.HomeTeamLogoUrl = xe.Element("HomeTeamLogoUrl").GetString();
                this.AwayTeam = xe.Element("AwayTeam").GetString();
                this.AwayTeamLogoUrl = xe.Element("AwayTeamLogoUrl").GetString();
                this.StadiumName = xe.Element("StadiumName").GetString();
                this.StadiumCity = xe.Element("StadiumCity").GetString();
                this.StadiumCountry = xe.Element("StadiumCountry").GetString();
                this.StadiumAddress = xe.Element("StadiumAddress").GetString();
                this.StadiumZip = xe.Element("StadiumZip").GetString();
                this.MatchName = xe.Element("MatchName").GetString();
                this.TeamTypeName = xe.Element("TeamTypeName").GetString();
                this.GenderName = xe.Element("GenderName").GetString();
                string hsString = xe.Element("HomeScore").GetString();
                // Blank HomeScore text gives null; otherwise GetNullableInt reads the same
                // element.
                this.HomeScore = (hsString.IsNullEmptyOrWhiteSpace()) ? null : xe.Element("HomeScore").GetNullableInt(); ;
                string asString = xe.Element("AwayScore").GetString();
                this.AwayScore = (hsString.IsNullEmptyOrWhiteSpace()) ? null : xe.Element("AwayScore").GetNullableInt(); ;
                this.Spectators = xe.Element("Spectators").GetInt();
                this.TVChannel = xe.Element("TVChannel").GetString();
                this.TVChannelLogoUrl = xe.Element("TVChannelLogoUrl").GetString();
                this.TVChannelStreamLink = xe.Element("TVChannelStreamLink").GetString();
                this.HeadCoachFirstName = xe.Element("HeadCoachFirstName").GetString();
                this.HeadCoachLastName = xe.Element("HeadCoachLastName").GetString();
                this.HeadCoachImageUrl = xe.Element("HeadCoachImageUrl").GetString();
                this.AssistentCoachFirstName = xe.Element("AssistentCoachFirstName").GetString();
                this.AssistentCoachLastName = xe.Element("AssistentCoachLastName").GetString();
                this.AssistentCoachImageUrl = xe.Element("AssistentCoachImageUrl").GetString();
                this.LiveScoreLink = xe.Element("LiveScoreLink").GetString();
                this.TicketLink = xe.Element("TicketLink").GetString();
                this.PositionLink = xe.Element("PositionLink").GetString();
                // When a list element is missing, GetList receives null, its Descendants call
                // throws inside GetList's try, and the property becomes null rather than an empty
                // list.
                this.Referees = NTeamMatchRefereeDTO.GetList(xe.Element("lReferees"));
                this.Players = NTeamMatchPlayerDTO.GetList(xe.Element("lPlayers"));
                this.MatchEvents = NTeamMatchEventDTO.GetList(xe.Element("lEvents"));
                int placementId = xe.Element("PlacementId").GetInt();
                // PlacementId 2 makes this side Away and the opponent Home; any other value,
                // including 0 or 1, gives Home and Away.
                this.TeamSide = (placementId == 2) ? TeamSide.Away : TeamSide.Home;
                this.OpponentTeamSide = (placementId == 2) ? TeamSide.Home : TeamSide.Away;
                // A time such as "19:45" splits into two parts, and GroupDateTime becomes
                // MatchDate combined through Time with hour 19 and minute 45. Text without exactly
                // one colon, such as "19.45" or "", keeps the bare MatchDate.
                string[] matchTimeParts = this.MatchTime.Split(':');
                if (matchTimeParts != null && matchTimeParts.Length == 2)
                {
                    this.GroupDateTime = this.MatchDate.Time(matchTimeParts[0].ToInt(), matchTimeParts[1].ToInt());
                }
                else
                {
                    this.GroupDateTime = this.MatchDate;
                }
                this.TicketSoldOut = xe.Element("TicketSoldOut").GetBoolean();
                this.LocalRemarks = xe.Element("LocalRemarks").GetString();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a list straight from response text, with no request or events; an exception from
        /// XDocument.Parse here is not caught and reaches the caller.
        /// </summary>
        public static List<NTeamMatchDTO> ParseList(string response)
        {
            XElement xe = XDocument.Parse(response).Root.StripNameSpaces();
            return GetList(xe);
        }

        /// <summary>
        /// Descendants finds Match elements at any depth below xe, not just direct children. Each
        /// one is parsed into a fresh instance and kept only if ParseXElement succeeds, so the list
        /// can be shorter than the element count, or empty. Null is returned only when an exception
        /// escapes, for example when xe itself is null.
        /// </summary>
        public static List<NTeamMatchDTO> GetList(XElement xe)
        {
            try
            {
                List<NTeamMatchDTO> list = new List<NTeamMatchDTO>();
                foreach (XElement element in xe.Descendants("Match"))
                {
                    NTeamMatchDTO instance = new NTeamMatchDTO();
                    if (instance.ParseXElement(element))
                    {
                        list.Add(instance);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Malformed XML throws from XDocument.Parse before the try and reaches the caller, while a
        /// failed ParseXElement returns null.
        /// </summary>
        public static NTeamMatchDTO Parse(string response)
        {
            XElement xe = XDocument.Parse(response).Root.StripNameSpaces();
            try
            {
                NTeamMatchDTO instance = new NTeamMatchDTO();
                if (instance.ParseXElement(xe))
                {
                    return instance;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
