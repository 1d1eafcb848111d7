/*
 * Holds one football match as read from a remote XML service and turns that XML into typed
 * properties. An instance is filled by ParseXElement, either directly (the XElement constructor,
 * GetMatchDTO, or GetList for each Match element) or through the service path. On that path,
 * GetMatchWithPerson prepares a request and calls Fetch, and ParseXml, which overrides the BaseDTO
 * parser, handles a response string. ParseXml and the two ParseListXml overloads store the parsed
 * document in the shared xdoc field and report the outcome through RaiseOnComplete or
 * RaiseOnFailure. Parse errors are caught and become false, null or a failed ServiceResult instead
 * of escaping to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Almost every property is a plain auto-property that only ParseXElement fills. RowPool is
    /// computed from other properties, and ListOutput can only be written inside this class.
    /// </summary>
    public class MatchDTO : BaseDTO
    {
        #region Properties

        public bool AllowMatchLiveScore
        {
            get;

            set;
        }

        public string AwayTeam
        {
            get;

            set;
        }

        public string AwayTeamId
        {
            get;

            set;
        }

        /// <summary>
        /// Use AwayTeamCard istead
        /// </summary>
        public bool AwayTeamDropped
        {
            get;

            set;
        }

        public bool CupTournament
        {
            get;

            set;
        }

        public DateTime Date
        {
            get;

            set;
        }

        public string AwayDressingRoom
        {
            get;

            set;
        }

        public string HomeDressingRoom
        {
            get;

            set;
        }

        public string ExaminerName
        {
            get;

            set;
        }

        public string FieldName
        {
            get;

            set;
        }

        public bool HasPosition
        {
            get;

            set;
        }

        public string HomeTeam
        {
            get;

            set;
        }

        public string HomeTeamId
        {
            get;

            set;
        }

        /// <summary>
        /// Use HomeTeamCard istead
        /// </summary>
        public bool HomeTeamDropped
        {
            get;

            set;
        }

        public string Id
        {
            get;

            set;
        }
        
        public string LinesmanExaminerName
        {
            get;

            set;
        }
       
        /// <summary>
        /// Read from an integer element and converted to the enum with ToEnum.
        /// </summary>
        public LiveScoreStatus LiveScoreStatus
        {
            get;
            set;
        }
        
        public bool IsFirstInSection
        {
            get;

            set;
        }
        
        public bool IsLastInSection
        {
            get;

            set;
        }

        public bool MatchPlayed
        {
            get;

            set;
        }

        public string MatchResult
        {
            get;

            set;
        }

        public string MatchState
        {
            get;

            set;
        }

        public string Number
        {
            get;

            set;
        }

        public string OrganizerId
        {
            get;

            set;
        }

        public string OrganizerName
        {
            get;

            set;
        }

        public string PoolId
        {
            get;

            set;
        }

        public string PoolName
        {
            get;

            set;
        }

        public string Referee4thName
        {
            get;

            set;
        }

        public string RefereeLine1Name
        {
            get;

            set;
        }

        public string RefereeLine2Name
        {
            get;

            set;
        }

        public string RefereeName
        {
            get;

            set;
        }

        /// <summary>
        /// Nullable, so a round that is not given can be held apart from a numeric round.
        /// </summary>
        public int? Round
        {
            get;

            set;
        }

        public string RowId
        {
            get;

            set;
        }

        public string RowName
        {
            get;

            set;
        }

        public FodaGender RowGender
        {
            get;

            set;
        }
        
        /// <summary>
        /// Joins RowName and PoolName with ", ", skipping any part that has no visible characters.
        /// For example, RowName "U13 Boys" and PoolName "Pool 2" build "U13 Boys, Pool 2, ", which
        /// comes out as "U13 Boys, Pool 2". Only a PoolName of "Pool 2" gives "Pool 2", and neither
        /// part gives "".
        /// </summary>
        public string RowPool
        {
            get
            {
                string _ret = "";
                if (RowName.HasVisibleCharacters())
                {
                    _ret += RowName + ", ";
                }
                if (PoolName.HasVisibleCharacters())
                {
                    _ret += PoolName + ", ";
                }
                // Trim must run before TrimEnd(','). The built string ends in ", ", so trimming
                // commas first would meet the trailing space and remove nothing.
                return _ret.Trim().TrimEnd(',');
            }
        }

        public string StadiumAddress
        {
            get;

            set;
        }

        public string StadiumCity
        {
            get;

            set;
        }

        public string StadiumCountry
        {
            get;

            set;
        }

        public string StadiumId
        {
            get;

            set;
        }

        public string StadiumLocalCity
        {
            get;

            set;
        }

        public string StadiumName
        {
            get;

            set;
        }

        public string StadiumNumber
        {
            get;

            set;
        }

        public string StadiumZip
        {
            get;

            set;
        }

        public double StadiumLatitude
        {
            get;

            set;
        }

        public double StadiumLongitude
        {
            get;

            set;
        }

        public bool StadiumArtificialGrass
        {
            get;

            set;
        }

        public string StadiumPublicNotice
        {
            get;

            set;
        }

        public string Time
        {
            get;

            set;
        }

        public string UnionId
        {
            get;

            set;
        }

        public string AwayClubId
        {
            get;

            set;
        }

        public string HomeClubId
        {
            get;

            set;
        }

        public string HomeTeamShort
        {
            get;

            set;
        }

        public string AwayTeamShort
        {
            get;

            set;
        }

        public string HomeTeamLogo
        {
            get;

            set;
        }

        public string AwayTeamLogo
        {
            get;

            set;
        }

        public string HomeTeamLogoExt
        {
            get;

            set;
        }

        public string AwayTeamLogoExt
        {
            get;

            set;
        }

        public string HomeTeamLogoUrl
        {
            get;

            set;
        }

        public string AwayTeamLogoUrl
        {
            get;

            set;
        }

        public Guid AwayClubGuid
        {
            get;

            set;
        }

        public Guid HomeClubGuid
        {
            get;

            set;
        }

        public bool HomeTeamCard
        {
            get;

            set;
        }

        public bool AwayTeamCard
        {
            get;

            set;
        }

        /// <summary>
        /// Empty= NoCard
        /// true = Registered
        /// false = Dispensation
        /// </summary>
        public bool? HomeTeamCardStatus
        {
            get;

            set;
        }

        /// <summary>
        /// Empty= NoCard
        /// true = Registered
        /// false = Dispensation
        /// </summary>
        public bool? AwayTeamCardStatus
        {
            get;

            set;
        }

        public bool HomeLiveScoreReporting
        {
            get;

            set;
        }

        public bool AwayLiveScoreReporting
        {
            get;

            set;
        }

        public bool IsTeamCardAllow
        {
            get;

            set;
        }

        public bool IsTeamCardPublic
        {
            get;

            set;
        }
        public string IsTeamCardPublicText
        {
            get;


            set;
        }

        public bool IsTeamCardDispensationPublic
        {
            get;

            set;
        }
        public bool IsLiveScorePerson
        {
            get;

            set;
        }

        /// <summary>
        /// Both player lists come from MatchTeamCardDTO.Player.GetList over the element of the same
        /// name.
        /// </summary>
        public List<MatchTeamCardDTO.Player> AwayTeamPlayers
        {
            get;

            set;
        }

        public List<MatchTeamCardDTO.Player> HomeTeamPlayers
        {
            get;

            set;
        }

        /// <summary>
        /// Read from elements named lAwayTeamOfficals and lHomeTeamOfficals, with a leading l, not
        /// from elements named like these properties.
        /// </summary>
        public List<MatchTeamCardPersonDTO> AwayTeamOfficals
        {
            get;

            set;
        }

        public List<MatchTeamCardPersonDTO> HomeTeamOfficals
        {
            get;

            set;
        }

        public bool ShowOfficials
        {
            get;

            set;
        }
    
        public bool AwayTeamHidePlayers
        {
            get;

            set;
        }

        public bool HomeTeamHidePlayers
        {
            get;

            set;
        }

        public bool MatchHasResult
        {
            get;

            set;
        }

        public int AwayTeamCoopType
        {
            get;

            set;
        }

        public int HomeTeamCoopType
        {
            get;

            set;
        }

        public string MatchRulesLink
        {
            get;

            set;
        }

        public int MatchExtraTime
        {
            get;

            set;
        }

        public int MatchHalfTime
        {
            get;

            set;

        }

        public int MatchLengthOrdinary
        {
            get;

            set;
        }

        public string ShareLink
        {
            get;

            set;
        }
        
        /// <summary>
        /// null = Diable
        /// 0 = Enabled No line up, discription required
        /// 1+ = Line up required and no of min players
        /// </summary>
        public int? MatchTeamCardNoOfMinPlayers
        {
            get;

            set;
        }

        /// <summary>
        /// For future use. Text that will appear at the team card
        /// if only  MatchTeamCardNoOfMinPlayers = 0 
        /// </summary>
        public string MatchTeamCardNoOfMinPlayersText
        {
            get;

            set;
        }

        public MatchTeamCardTypeDTO MatchTeamCardType
        {
            get;

            set;
        }

        public string MatchStateName
        {
            get;
            set;
        }

        public bool HomeLineUp
        {
            get;

            set;
        }

      

        public bool AwayLineUp
        {
            get;

            set;
        }

        public string MatchTeamCardConditionRequiredText
        {
            get;

            set;
        }

        /// <summary>
        /// Read from the element named lMatchReferee.
        /// </summary>
        public List<RefMatchRefereeDTO> MatchReferees
        {
            get;

            set;
        }

        public string TVChannelName
        {
            get;

            set;
        }

        public string TVChannelLogo
        {
            get;

            set;
        }

        public bool IsPenaltyAfterDraw
        {
            get;

            set;
        }

        public bool ShowLiveScoreExtraTime
        {
            get;

            set;
        }

        public bool ShowLiveScorePenalty
        {
            get;

            set;
        }

        /// <summary>
        /// Written by both ParseListXml overloads with the result of GetList. It is null when
        /// GetList returns null.
        /// </summary>
        public List<MatchDTO> ListOutput
        {
            get;

            private set;
        }

        #endregion

        #region Object methods

        /// <summary>
        /// Sets IsTest from Config.Test.Match. GetMatchDTO and GetList build through this
        /// constructor, so they get that value too. The XElement and string constructors do not
        /// assign IsTest and leave whatever BaseDTO sets.
        /// </summary>
        public MatchDTO()
        {
            IsTest = Config.Test.Match;
        }

        /// <summary>
        /// The bool from ParseXElement is discarded. After a failed parse, properties assigned
        /// before the failing element keep their parsed values and the rest keep their defaults,
        /// with no signal to the caller.
        /// </summary>
        public MatchDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Goes through ParseXml, so success or failure is reported only through RaiseOnComplete or
        /// RaiseOnFailure, not through a return value.
        /// </summary>
        public MatchDTO(string xml)
        {
            ParseXml(xml);
        }

        #endregion

        #region Service

        /// <summary>
        /// Sets the service method name and rebuilds the request parameters as strings in the order
        /// match, pool, person, then calls Fetch. Clearing comes first so that these three values
        /// are the only parameters on the request.
        /// </summary>
        public void GetMatchWithPerson(int matchID, int poolID, long personID)
        {
            serviceMethod = "GetMatchWithPerson";
            ClearRequestParameters();
            AddRequestParameter(matchID.ToString());
            AddRequestParameter(poolID.ToString());
            AddRequestParameter(personID.ToString());
            Fetch();
        }

        /// <summary>
        /// Calls the base parser first, then parses the response into xdoc and writes it to the
        /// console. Only when ParseXElement returns true is completion raised. A false result
        /// raises "Parsing error". Any exception, such as malformed XML from XDocument.Parse,
        /// raises the same message together with the exception.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                Console.WriteLine(xdoc.ToString());

                // ParseXElement looks elements up by plain local names, so the root is passed
                // through StripNameSpaces before those lookups.
                if (this.ParseXElement(xdoc.Root.StripNameSpaces()))
                {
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

        #endregion

        #region Methods

        /// <summary>
        /// base.ParseXml runs outside the try, so an exception from it reaches the caller instead
        /// of becoming a failed result. Inside the try, a parse error gives a failed ServiceResult.
        /// The out parameter must be assigned on every path, so the catch sets cleanedXml to null.
        /// </summary>
        public ServiceResult<MatchDTO> ParseListXml(string xml, out XDocument cleanedXml)
        {
            base.ParseXml(xml);
            try
            {
                    xdoc = XDocument.Parse(xml);
                    ListOutput = MatchDTO.GetList(xdoc.Root.StripNameSpaces());
                    // XDocument.Document returns the document itself, so cleanedXml refers to the
                    // same XDocument held in xdoc.
                    cleanedXml = xdoc.Document;
                    if (ListOutput != null)
                    {
                        RaiseOnComplete();
                    }
                    else
                    {
                        RaiseOnFailure("Parsing error");
                    }

                // The result is built from ListOutput even after RaiseOnFailure has run, so a null
                // list still reaches the ServiceResult constructor.
                return new ServiceResult<MatchDTO>(this.ListOutput);
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<MatchDTO>(false, e);
            }
        }

        /// <summary>
        /// Returns true whenever XDocument.Parse and GetList complete without throwing, including
        /// when ListOutput is null and a failure was raised. False only means an exception was
        /// caught.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                ListOutput = MatchDTO.GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Fills every property inside one try block. The first exception, for example a latitude
        /// that is not a number, stops the sequence and returns false. Properties assigned before
        /// that point keep their new values, and later ones keep what they held. Element names are
        /// matched case-sensitively, as XName requires, so ID, AwayClubID, HomeClubID and UnionID
        /// must arrive with exactly that casing.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                AllowMatchLiveScore = XElementExtensions.GetBoolean(xe.Element("AllowMatchLiveScore"), false, false);
                AwayClubId = xe.Element("AwayClubID").GetString();
                AwayTeam = xe.Element("AwayTeam").GetString();
                AwayTeamId = xe.Element("AwayTeamId").GetString();
                AwayTeamDropped = XElementExtensions.GetBoolean(xe.Element("AwayTeamDropped"), false, false);
                CupTournament = xe.Element("CupTournament").GetBoolean();
                // The date is converted from its string form with ToDateTime, while the kick-off
                // time is kept as a plain string in Time.
                Date = xe.Element("Date").GetString().ToDateTime();
                ExaminerName = xe.Element("ExaminerName").GetString();
                AwayDressingRoom = xe.Element("AwayDressingRoom").GetString();
                HomeDressingRoom = xe.Element("HomeDressingRoom").GetString();
                FieldName = xe.Element("FieldName").GetString();
                HasPosition = xe.Element("HasPosition").GetBoolean();
                HomeClubId = xe.Element("HomeClubID").GetString();
                HomeTeam = xe.Element("HomeTeam").GetString();
                HomeTeamId = xe.Element("HomeTeamId").GetString();
                HomeTeamDropped = XElementExtensions.GetBoolean(xe.Element("HomeTeamDropped"), false, false);
                Id = xe.Element("ID").GetString();
                IsTeamCardAllow = XElementExtensions.GetBoolean(xe.Element("IsTeamCardAllow"), false, false);
                IsTeamCardPublic = XElementExtensions.GetBoolean(xe.Element("IsTeamCardPublic"), false, false);
                IsTeamCardPublicText = xe.Element("IsTeamCardPublicText").GetString();
                IsTeamCardDispensationPublic = XElementExtensions.GetBoolean(xe.Element("IsTeamCardPublic"), false, false);
                IsLiveScorePerson = XElementExtensions.GetBoolean(xe.Element("IsLiveScorePerson"), false, false);
                LinesmanExaminerName = xe.Element("LinesmanExaminerName").GetString();
                LiveScoreStatus = xe.Element("LiveScoreStatus").GetInt().ToEnum<LiveScoreStatus>();
                MatchPlayed = xe.Element("MatchPlayed").GetBoolean();
                MatchResult = xe.Element("MatchResult").GetString();
                MatchState = xe.Element("MatchState").GetString();
                Number = xe.Element("Number").GetString();
                OrganizerId = xe.Element("OrganizerId").GetString();
                OrganizerName = xe.Element("OrganizerName").GetString();
                PoolId = xe.Element("PoolId").GetString();
                PoolName = xe.Element("PoolName").GetString();
                Referee4thName = xe.Element("Referee4thName").GetString();
                RefereeLine1Name = xe.Element("RefereeLine1Name").GetString();
                RefereeLine2Name = xe.Element("RefereeLine2Name").GetString();
                RefereeName = xe.Element("RefereeName").GetString();
                Round = xe.Element("Round").GetNullableInt();
                RowId = xe.Element("RowId").GetString();
                RowName = xe.Element("RowName").GetString();
                RowGender = xe.Element("RowGender").GetString().ToEnum<FodaGender>(true);
                StadiumAddress = xe.Element("StadiumAddress").GetString();
                StadiumCity = xe.Element("StadiumCity").GetString();
                StadiumCountry = xe.Element("StadiumCountry").GetString();
                StadiumId = xe.Element("StadiumId").GetString();
                StadiumLocalCity = xe.Element("StadiumLocalCity").GetString();
                StadiumName = xe.Element("StadiumName").GetString();
                StadiumNumber = xe.Element("StadiumNumber").GetString();
                StadiumZip = xe.Element("StadiumZip").GetString();
                // The coordinates are parsed with the invariant culture, so "55.6761" reads the
                // same on a device whose culture uses a comma as the decimal separator. A missing or
                // empty value gives 0; any other value that is not a number throws, and
                // ParseXElement then returns false.
                StadiumLatitude = xe.Element("StadiumLatitude").GetString().HasVisibleCharacters() ? Double.Parse(xe.Element("StadiumLatitude").GetString(), System.Globalization.CultureInfo.InvariantCulture) : default(double);
                StadiumLongitude = xe.Element("StadiumLongitude").GetString().HasVisibleCharacters() ? Double.Parse(xe.Element("StadiumLongitude").GetString(), System.Globalization.CultureInfo.InvariantCulture) : default(double);
                // The value comes from the element StadiumIsArtificialTurf, whose name differs
                // from the property's.
                StadiumArtificialGrass = xe.Element("StadiumIsArtificialTurf").GetBoolean();
                StadiumPublicNotice = xe.Element("StadiumPublicNotice").GetString();
                Time = xe.Element("Time").GetString();
                UnionId = xe.Element("UnionID").GetString();
                HomeTeamShort = xe.Element("HomeTeamShort").GetString();
                HomeTeamLogo = xe.Element("HomeTeamLogo").GetString();
                AwayTeamShort = xe.Element("AwayTeamShort").GetString();
                AwayTeamLogo = xe.Element("AwayTeamLogo").GetString();
                HomeTeamLogoExt = xe.Element("HomeTeamLogoExt").GetString();
                AwayTeamLogoExt = xe.Element("AwayTeamLogoExt").GetString();
                HomeTeamLogoUrl = xe.Element("HomeTeamLogoUrl").GetString();
                AwayTeamLogoUrl = xe.Element("AwayTeamLogoUrl").GetString();
                AwayClubGuid = xe.Element("AwayClubGuid").GetGuid();
                HomeClubGuid = xe.Element("HomeClubGuid").GetGuid();
                AwayTeamCard = XElementExtensions.GetBoolean(xe.Element("AwayTeamCard"),
                    false, false);
                HomeTeamCard = XElementExtensions.GetBoolean(xe.Element("HomeTeamCard"),
                   false, false);
                AwayTeamCardStatus = xe.Element("AwayTeamCardStatus").GetNullableBoolean();

                HomeTeamCardStatus = xe.Element("HomeTeamCardStatus").GetNullableBoolean();
                AwayTeamPlayers = MatchTeamCardDTO.Player.GetList(xe.Element("AwayTeamPlayers"));
                HomeTeamPlayers = MatchTeamCardDTO.Player.GetList(xe.Element("HomeTeamPlayers"));
                AwayTeamOfficals = MatchTeamCardPersonDTO.GetList(xe.Element("lAwayTeamOfficals"));
                HomeTeamOfficals = MatchTeamCardPersonDTO.GetList(xe.Element("lHomeTeamOfficals"));
                ShowOfficials = XElementExtensions.GetBoolean(
                   xe.Element("ShowOfficials"),
                  false, false);
                AwayTeamHidePlayers = XElementExtensions.GetBoolean(
                    xe.Element("AwayTeamHidePlayers"),
                   false, false);
                HomeTeamHidePlayers = XElementExtensions.GetBoolean(
                    xe.Element("HomeTeamHidePlayers"),
                   false, false);
                AwayTeamCoopType = xe.Element("AwayTeamCoopType").GetInt();
                HomeTeamCoopType = xe.Element("HomeTeamCoopType").GetInt();
                MatchRulesLink = xe.Element("MatchRulesLink").GetString();
                MatchExtraTime = xe.Element("MatchExtraTime").GetInt();
                MatchHalfTime = xe.Element("MatchHalfTime").GetInt();
                MatchLengthOrdinary = xe.Element("MatchLengthOrdinary").GetInt();
                HomeLiveScoreReporting = XElementExtensions.GetBoolean(
                    xe.Element("HomeLiveScoreReporting"),
                    false, false);
                AwayLiveScoreReporting = XElementExtensions.GetBoolean(
                    xe.Element("AwayLiveScoreReporting"),
                    false, false);
                ShareLink = xe.Element("ShareLink").GetString();
                MatchTeamCardNoOfMinPlayers = xe.Element("MatchTeamCardNoOfMinPlayers").GetNullableInt();
                MatchTeamCardNoOfMinPlayersText = xe.Element("MatchTeamCardNoOfMinPlayersText").GetString();
                MatchTeamCardType = MatchTeamCardTypeDTO.GetSingle(xe.Element("MatchTeamCardType"));
                MatchStateName = xe.Element("MatchStateName").GetString();
                HomeLineUp = XElementExtensions.GetBoolean(
                    xe.Element("HomeLineUp"),
                    false, false);
                AwayLineUp = XElementExtensions.GetBoolean(
                    xe.Element("AwayLineUp"),
                    false, false);
                MatchHasResult = XElementExtensions.GetBoolean(
                    xe.Element("MatchHasResult"),
                    false, false);
                // This is the only element checked for presence before reading. When it is absent
                // the property is not touched, so on a reused instance it keeps its earlier value
                // and on a new one it stays null.
                if (xe.Contains("MatchTeamCardConditionRequiredText"))
                {
                   MatchTeamCardConditionRequiredText = xe.Element("MatchTeamCardConditionRequiredText").GetString();
                }
                MatchReferees = RefMatchRefereeDTO.GetList(xe.Element("lMatchReferee"));
                TVChannelLogo = xe.Element("TVChannelLogo").GetString();
                TVChannelName = xe.Element("TVChannelName").GetString();
                // When Global.IsDevDebug is set and the response has no visible channel name, both
                // TV fields are overwritten with fixed values. The logo is replaced as well, even
                // if one was parsed. Outside that mode the values stay as read.
                if (Global.IsDevDebug && TVChannelName.IsNullEmptyOrWhiteSpace())
                {
                    TVChannelName = "Kanal 5";
                    TVChannelLogo = "https://filetest.example/images/tvchannel/6.jpg";

                }
                
                IsPenaltyAfterDraw = XElementExtensions.GetBoolean(
                    xe.Element("IsPenaltyAfterDraw"),
                   false, false);
                ShowLiveScoreExtraTime = XElementExtensions.GetBoolean(
                    xe.Element("ShowLiveScoreExtraTime"),
                  false, false);
                ShowLiveScorePenalty = XElementExtensions.GetBoolean(
                    xe.Element("ShowLiveScorePenalty"),
                    false, false);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Always returns an instance, even when ParseXElement fails, leaving it partly filled.
        /// GetList instead drops matches that fail.
        /// </summary>
        public static MatchDTO GetMatchDTO(XElement xe)
        {
            MatchDTO _match = new MatchDTO();
            _match.ParseXElement(xe);
            return _match;
        }

        /// <summary>
        /// A null element gives null. Every descendant named Match at any depth is parsed, not only
        /// direct children. A match whose ParseXElement returns false is skipped, so the count can
        /// be smaller than the number of elements. For example, three Match elements with one
        /// latitude of "abc" give a list of two. No Match elements give an empty list, and an
        /// exception while iterating gives null.
        /// </summary>
        public static List<MatchDTO> GetList(XElement xe)
        {
            if (xe == null)
            {
                return null;
            }
            try
            {
                List<MatchDTO> _items = new List<MatchDTO>();

                foreach (XElement item in xe.Descendants("Match"))
                {
                    MatchDTO _match = new MatchDTO();

                    if (_match.ParseXElement(item))
                    {
                        _items.Add(_match);
                    }
                }

                return _items;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Unlike ParseListXml, this static form raises no events and leaves ListOutput and xdoc
        /// untouched. Malformed XML gives a failed result. A null list from GetList is still
        /// wrapped in a ServiceResult.
        /// </summary>
        public static ServiceResult<MatchDTO> ParseList(string xml)
        {
            try
            {

                return new ServiceResult<MatchDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));

            }
            catch (Exception e)
            {
                return new ServiceResult<MatchDTO>(false, e);
            }
        }

        #region Convinience Methods

        /// <summary>
        /// Returns the full name when its length is at most
        /// GlobalApp.Instance.MaxLongTeamNameLength or when no short name is set; otherwise it
        /// returns the short name. With a limit of 20, "Northside Football Club Youth" (29
        /// characters) and short name "Northside FC" give "Northside FC". With a blank short name
        /// the full name is returned. HomeTeam must not be null, because its Length is read first.
        /// </summary>
        public string SelectHomeTeamName()
        {
            if (HomeTeam.Length <= GlobalApp.Instance.MaxLongTeamNameLength || HomeTeamShort.IsNullEmptyOrWhiteSpace() )
            {
                return HomeTeam;
            }
            return HomeTeamShort;
        }

        /// <summary>
        /// Same rule as SelectHomeTeamName, applied to AwayTeam, AwayTeamShort and the same length
        /// limit.
        /// </summary>
        public string SelectAwayTeamName()
        {
            if (AwayTeam.Length <= GlobalApp.Instance.MaxLongTeamNameLength || AwayTeamShort.IsNullEmptyOrWhiteSpace())
            {
                return AwayTeam;
            }
            return AwayTeamShort;
        }

        /// <summary>
        /// Ex Home - Away
        /// </summary>
        /// <returns></returns>
        public string GetHomeVsAway()
        {
            return GetHomeVsAway("-");
        }

        /// <summary>
        /// The delimiter is format argument 2 but is placed between the names, with one space on
        /// each side. "Home", "Away" and "vs" give "Home vs Away".
        /// </summary>
        public string GetHomeVsAway(string delimiter)
        {
            return string.Format("{0} {2} {1}", HomeTeam, AwayTeam, delimiter);
        }

        /// <summary>
        /// Ex Home - Away
        /// </summary>
        /// <returns></returns>
        public string GetHomeVsAwayShort()
        {
            return GetHomeVsAwayShort("-");
        }

        /// <summary>
        /// Uses only the short names, with no fallback to the full ones. When both short names are
        /// empty or null, the default form returns " - ".
        /// </summary>
        public string GetHomeVsAwayShort(string delimiter)
        {
            return string.Format("{0} {2} {1}", HomeTeamShort, AwayTeamShort, delimiter);
        }

        public string GetHomeVsAwaySelected()
        {
            return GetHomeVsAwaySelected("-");
        }

        /// <summary>
        /// Each side is chosen on its own through the Select methods, so one team can appear by
        /// short name and the other by full name.
        /// </summary>
        public string GetHomeVsAwaySelected(string delimiter)
        {
            return string.Format("{0} {2} {1}", SelectHomeTeamName(), SelectAwayTeamName(), delimiter);
        }
        /// <summary>
        /// True only when Id has visible characters and ToInt gives a value above zero. For
        /// example, "1234" is valid and "0" is not. If ToInt throws, the catch turns the exception
        /// into false.
        /// </summary>
        public bool IsValidMatch()
        {
            try
            {
                return Id.HasVisibleCharacters() && Id.ToInt()> 0;
            }
            catch 
            {
               
                return false;
            }
        }
        #endregion

        #endregion
    }
}
