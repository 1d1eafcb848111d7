/*
 * Represents one match team card and its players as parsed from service XML, and issues the
 * service calls that read and change cards. ParseItemXElement fills the card's header fields and
 * hands the ListOfPlayers element to Player.GetList, which keeps players in document order and
 * flags the first substitute-like one. Each service call sets the base serviceMethod, adds
 * parameters or builds a PostPayload, and then runs a request. The success handler parses the
 * response into this instance's properties before raising OnComplete; parse errors and transport
 * failures both end in OnFailure. Result properties such as DBReturn, Matches or KOPlayers are
 * only meaningful after OnComplete has fired for the call that fills them.
 */
using TALTENEX.Fodbold.BLL.TeamCard;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Holds a card's header data, its player list and the results of the service calls. Most
    /// setters are private, so these values come only from ParseItemXElement, the response parsers,
    /// SetPlayers or SetID.
    /// </summary>
    public class MatchTeamCardDTO : BaseDTO
    {
        /// <summary>
        /// One player row on the card, read from a MatchTeamCardPlayer element. Highlight, Section,
        /// IsInfoItem and InfoText are not read from XML here and are left for callers to set.
        /// </summary>
        public class Player
        {
            public int ID { get; set; }
            public long PersonID { get; set; }
            public string PersonFirstName { get; set; }
            public string PersonLastName { get; set; }
            public DateTime PersonBirthDate { get; set; }
            public int Number { get; set; }
            public bool IsSubstitue { get; set; }
            public bool HasDispensation { get; set; }
            public bool HasDispensationToPlaySameDay { get; set; }
            public bool IsSubstituteKeeper { get; set; }

            public bool Highlight { get; set; }
            /// <summary>
            /// Created in the constructor, so a new Player never starts with a null Section.
            /// </summary>
            public SectionInfo Section { get; set; }

            public bool IsInfoItem { get; set; }
            public string[] InfoText { get; set; }

            public string ProfileImage { get; set; }
            /// <summary>
            /// Joins the visible first and last names with one space. "Anna" with a blank last name
            /// gives "Anna", a blank first name with "Hansen" gives "Hansen", and both blank give
            /// an empty string.
            /// </summary>
            public string PersonFullName
            {
                get
                {
                    StringBuilder fullname = new StringBuilder();

                    if (PersonFirstName.HasVisibleCharacters())
                        fullname.Append(PersonFirstName);
                    if (PersonLastName.HasVisibleCharacters())
                    {
                        // Without this check a skipped first name would leave the last name with a
                        // leading space.
                        if (fullname.Length == 0)
                            fullname.Append(PersonLastName);
                        else
                            fullname.AppendFormat(" {0}", PersonLastName);
                    }

                    return fullname.ToString();
                }
            }

            /// <summary>
            /// A Number of 0 counts as no shirt number and yields the plain full name. Otherwise
            /// the number is put in front, so 7, "Anna" and "Hansen" give "7 - Anna Hansen".
            /// </summary>
            public string LiveScoreViewPersonNameWithNumber
            {
                get
                {
                    if (Number == 0)
                        return PersonFullName;

                    // Builds the name the same way PersonFullName does before the number prefix is
                    // added.
                    StringBuilder fullname = new StringBuilder();

                    if (PersonFirstName.HasVisibleCharacters())
                        fullname.Append(PersonFirstName);
                    if (PersonLastName.HasVisibleCharacters())
                    {
                        if (fullname.Length == 0)
                            fullname.Append(PersonLastName);
                        else
                            fullname.AppendFormat(" {0}", PersonLastName);
                    }

                    // The prefix is inserted after the name is built, so with both names blank the
                    // result is just "7 - ".
                    fullname.Insert(0, Number.ToString() + " - ");
                    return fullname.ToString();
                }
            }

            /// <summary>
            /// Without a visible first name only the last name is returned. "Anna" and "Hansen"
            /// give "A. Hansen".
            /// </summary>
            public string TeamLineupName
            {
                get
                {
                    if (!PersonFirstName.HasVisibleCharacters())
                        return PersonLastName;
                    // Only the first character of the first name is used and the last name is not
                    // checked, so a blank last name gives "A. ".
                    return string.Format("{0}. {1}", PersonFirstName.Substring(0, 1), PersonLastName);
                }
            }

            /// <summary>
            /// Set only by GetList, and on at most one player per list. Players built any other way
            /// keep false.
            /// </summary>
            public bool IsFirstSubstitue { get; set; }

            /// <summary>
            /// A PersonID of 0, which is also the default passed to GetLong in ParseItemXElement,
            /// counts as an unknown person.
            /// </summary>
            public bool IsUnknownPerson
            {
                get
                {
                    return this.PersonID == 0;
                }
            }

            /// <summary>
            /// Walks every MatchTeamCardPlayer descendant in document order and keeps the rows that
            /// parse. A null element or any thrown exception gives null rather than an empty list,
            /// and the card's ParseItemXElement stores that null in Players.
            /// </summary>
            public static List<Player> GetList(XElement xe)
            {
                try
                {
                    var results = new List<Player>();
                    // Stays true after the first match, so only one player per list gets
                    // IsFirstSubstitue.
                    var hasSubstitue = false;

                    foreach (var x in xe.Descendants("MatchTeamCardPlayer"))
                    {
                        var player = new Player();
                        // Rows that fail to parse are dropped and take no part in the
                        // first-substitute search.
                        if (player.ParseItemXElement(x))
                        {
                            if (!hasSubstitue)
                            {
                                // A substitute keeper or a same-day dispensation counts like a
                                // substitute. For rows starter, starter, substitute, substitute,
                                // only the third row is flagged.
                                if (player.IsSubstitue || player.IsSubstituteKeeper || player.HasDispensationToPlaySameDay)
                                {
                                    player.IsFirstSubstitue = true;
                                    hasSubstitue = true;
                                }
                            }
                            results.Add(player);
                        }
                    }
                    return results;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            /// <summary>
            /// Reads each child element by name into the properties. Any exception returns false,
            /// and properties assigned before the failing element keep their new values.
            /// </summary>
            public bool ParseItemXElement(XElement xe)
            {
                try
                {
                    ID = xe.Element("ID").GetInt(0);
                    PersonID = xe.Element("PersonId").GetLong(0);
                    PersonFirstName = xe.Element("PersonFirstName").GetString();
                    PersonLastName = xe.Element("PersonLastName").GetString();
                    PersonBirthDate = xe.Element("PersonBirthDate").GetString().ToDateTime();
                    Number = xe.Element("Number").GetInt(0);
                    IsSubstitue = xe.Element("IsSubstitute").GetBoolean();
                    HasDispensation = xe.Element("HasDispensation").GetBoolean();
                    HasDispensationToPlaySameDay = xe.Element("HasDispensationToPlaySameDay").GetBoolean();
                    IsSubstituteKeeper = xe.Element("IsSubstituteKeeper").GetBoolean();
                    ProfileImage = xe.Element("ProfileImage").GetString();

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Section is created here; the XML parse never replaces it.
            /// </summary>
            public Player()
            {
                Section = new SectionInfo();
            }

            /// <summary>
            /// Copies only the four person fields. Number, the substitute and dispensation flags,
            /// and ProfileImage are not carried into the PersonDTO.
            /// </summary>
            public PersonDTO ToPerson()
            {
                return new PersonDTO { ID = PersonID, FirstName = PersonFirstName, LastName = PersonLastName, BirthDate = PersonBirthDate };
            }
        }

        #region Nested classes

        /// <summary>
        /// Club lists read from the Team and Department elements of a KO club info response.
        /// </summary>
        public class ClubInfo
        {
            public List<KOClub> Team { get; set; }
            public List<KOClub> Department { get; set; }

            /// <summary>
            /// Succeeds only when both lists come back non-null. Because KOClub.GetList calls
            /// Descendants on the element it is given, a missing Team or Department element makes
            /// GetList return null and this method return false.
            /// </summary>
            public bool ParseItemXElement(XElement xe)
            {
                try
                {
                    Team = KOClub.GetList(xe.Element("Team"));
                    Department = KOClub.GetList(xe.Element("Department"));
                    if (Team == null || Department == null)
                        return false;

                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public class Team
        {
            public int ID { get; set; }
        }

        /// <summary>
        /// Club id and name read from one MatchTeamCardKOClub element.
        /// </summary>
        public class KOClub
        {
            public int ID { get; set; }
            public string Name { get; set; }

            /// <summary>
            /// Follows the same pattern as Player.GetList. Rows that fail to parse are skipped, an
            /// element without club rows gives an empty list, and any exception gives null.
            /// </summary>
            public static List<KOClub> GetList(XElement xe)
            {
                try
                {
                    var results = new List<KOClub>();

                    foreach (var x in xe.Descendants("MatchTeamCardKOClub"))
                    {
                        var club = new KOClub();
                        if (club.ParseItemXElement(x))
                            results.Add(club);
                    }

                    return results;
                }
                catch (Exception)
                {
                    return null;
                }
            }

            public bool ParseItemXElement(XElement xe)
            {
                try
                {
                    ID = xe.Element("ID").GetInt(0);
                    Name = xe.Element("Name").GetString();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        #endregion Nested classes

        #region Properties

        /// <summary>
        /// Set by ParseItemXElement or by SetID for a card built without XML.
        /// </summary>
        public int ID { get; private set; }

        public int TeamId { get; private set; }
        public int ClubId { get; private set; }

        public Guid ClubGuid { get; private set; }

        public bool IsAccepted { get; private set; }

        public int UserId { get; private set; }

        public string UserFirstName { get; private set; }

        public string UserLastName { get; private set; }

        public DateTime Created { get; private set; }

        /// <summary>
        /// Null when Player.GetList fails, which HasPlayers and TeamCardItems both allow for.
        /// </summary>
        public List<Player> Players { get; private set; }

        public string NewPlayerListMessage { get; private set; }

        public bool HasTeamOffice { get; set; }

        public int LatestMatchId { get; set; }

        public string LatestMatchText { get; private set; }

        public int LatestPoolId { get; set; }

        public bool IsMatchTeamCardCanCopy { get; set; }

        public string MatchTeamCardCopyText { get; set; }

        public DateTime Updated { get; private set; }

        public string UpdatedFirstName { get; private set; }

        public string UpdatedLastName { get; private set; }

        public bool IsMatchTeamCardWarningOK { get; set; }

        public string MatchTeamCardSameDayText { get; private set; }

        public int? TeamCardMinCoach { get; set; }

        public int? TeamCardMaxCoach { get; set; }

        public bool HasNoneRegisteredPerson { get; set; }

        public bool ShowWarnings { get; set; }
        /// <summary>
        /// Read from the Warnings element by MatchTeamCardWarningDTO.GetList during
        /// ParseItemXElement.
        /// </summary>
        public List<MatchTeamCardWarningDTO> Warnings { get; set; }

        public bool ShowOfficials { get; set; }

        public bool CopyNewTeamActivityPerson { get; set; }
        public string CopyNewTeamActivityPersonText { get; set; }

        /// <summary>
        /// Filled only by ParseKOPlayersRequestXml, and null until that parse has run.
        /// </summary>
        public List<PersonDTO> KOPlayers { get; private set; }

        /// <summary>
        /// Replaced only when ParseKOClubInfoRequestXml gets a ClubInfo that parsed successfully.
        /// </summary>
        public ClubInfo KOClubInfo { get; private set; }

        /// <summary>
        /// Written by ParseDBReturnRequestXml after the insert and update calls, and by
        /// ParseMatchListDBReturnRequestXml after GetMatchTeamCardList.
        /// </summary>
        public DBReturnDTO DBReturn { get; private set; }

        /// <summary>
        /// This and the three lists below are filled only by ParseMatchListDBReturnRequestXml.
        /// </summary>
        public List<MatchDTO> Matches { get; private set; }

        public List<PersonTeamAssignmentDTO> MyTeamAssignments { get; private set; }

        public List<PersonTeamAssignmentDTO> HOTeamAssignments { get; private set; }

        public List<UserTeamDTO> UserTeams { get; private set; }

        /// <summary>
        /// False for a null or empty Players list.
        /// </summary>
        public bool HasPlayers
        {
            get
            {
                if (Players == null)
                    return false;

                return Players.NotNullAndAny();
            }
        }

        /// <summary>
        /// Always returns exactly two lists: index 0 for players and index 1 for officials. A null
        /// or empty Players list gives two empty lists. The lists are rebuilt on every read, so
        /// changes made to a returned list are lost on the next read.
        /// </summary>
        public List<List<TeamCardItemModel>> TeamCardItems
        {
            get
            {
                var result = new List<List<TeamCardItemModel>>() { new List<TeamCardItemModel>(), new List<TeamCardItemModel>() };
                if (Players.NullOrEmpty())
                    return result;

                // One item per player in list order, all under the "Spillere" section title and
                // marked as grassroots players. Highlight, Section, the info fields and
                // IsFirstSubstitue are not copied.
                Players.ForEach(x => result[0].Add(new TeamCardItemModel { ID = x.ID, Number = x.Number, IsSubstitue = x.IsSubstitue, HasDispensation = x.HasDispensation, HasDispensationToPlaySameDay = x.HasDispensationToPlaySameDay, IsSubstituteKeeper = x.IsSubstituteKeeper, ProfileImage = x.ProfileImage, Person = new PersonDTO { ID = x.PersonID, FirstName = x.PersonFirstName, LastName = x.PersonLastName, BirthDate = x.PersonBirthDate }, SectionTitle = "Spillere", IsGrassrootPlayer = true }));
                // The officials list only ever holds this single placeholder item, and it is added
                // only when there are players.
                result[1].Add(new TeamCardItemModel { ID = TeamCardItemModel.NoneSetInfoItemID, SectionTitle = "Officials" });

                return result;
            }
        }

        /// <summary>
        /// Returns two strings, "Sidst redigeret &lt;dd/MM yyyy&gt; kl. &lt;HH:mm&gt; af" and the
        /// editor's first and last name. Null is returned when Updated is DateTime.MinValue (Ticks
        /// 0) or when either name is blank. The '/' in the custom format is the current culture's
        /// date separator.
        /// </summary>
        public string[] UpdateInfo
        {
            get
            {
                if (Updated.Ticks > 0 && !UpdatedFirstName.IsNullEmptyOrWhiteSpace() && !UpdatedLastName.IsNullEmptyOrWhiteSpace())
                    return new string[] { string.Format("Sidst redigeret {0} kl. {1} af", Updated.ToString("dd/MM yyyy"), Updated.ToString("HH:mm")), string.Format("{0} {1}", UpdatedFirstName, UpdatedLastName) };
                else
                    return null;
            }
        }

        #endregion Properties

        /// <summary>
        /// Every instance takes IsTest from Config.Test.TeamCard, including cards built from XML,
        /// because the XElement constructor chains here.
        /// </summary>
        public MatchTeamCardDTO() : base() { IsTest = Config.Test.TeamCard; }

        /// <summary>
        /// The bool from ParseItemXElement is ignored here. A card whose parse failed part way is
        /// still returned with the fields set before the failure; GetSingle returns null in that
        /// case instead.
        /// </summary>
        public MatchTeamCardDTO(XElement xe)
            : this()
        {
            ParseItemXElement(xe);
        }


        /// <summary>
        /// Stores the list reference as given, so later changes to that list show in Players and
        /// TeamCardItems.
        /// </summary>
        public void SetPlayers(List<Player> players)
        {
            Players = players;
        }

        /// <summary>
        /// Lets a caller give the card an ID without parsing XML.
        /// </summary>
        public void SetID(int id)
        {
            ID = id;
        }

        #region Service calls

        /// <summary>
        /// Sends personID and includeCoop as REST parameters in that order, using their ToString
        /// forms, so the bool goes out as "True" or "False". The response is read by
        /// ParseMatchListDBReturnRequestXml.
        /// </summary>
        public void GetMatchTeamCardList(long personID, bool includeCoop)
        {
            serviceMethod = "GetMatchTeamCardList";
            ClearRequestParameters();
            AddRequestParameter(personID.ToString());
            AddRequestParameter(includeCoop.ToString());
            RunMatchListDBReturnRequest();
        }

        /// <summary>
        /// Posts a new player row to the InsertMatchTeamCardPlayer2 method. The card, person,
        /// match, pool, club, team and user ids all travel in one payload. The response is read
        /// into DBReturn.
        /// </summary>
        public void InsertMatchTeamCardPlayer(int matchTeamCardID, long personID, int number, bool isSubstitute, bool hasDispensation, int userId, int clubId, int teamId, int matchId, int poolId, bool? isSubstituteKeeper = null, bool? hasDispensationToPlaySameDay = null, bool hasMatchesSameDay = false)
        {
            serviceMethod = "InsertMatchTeamCardPlayer2";
            PostPayload body = new PostPayload();
            body.AddItem("MatchTeamCard", matchTeamCardID);
            body.AddItem("Person", personID);
            body.AddItem("Number", number);
            body.AddItem("IsSubstitute", isSubstitute);
            // A null or false value for the nullable flag sends false; only an explicit true sends
            // true. The same rule applies to HasDispensationToPlaySameDay.
            body.AddItem("IsSubstituteKeeper", isSubstituteKeeper.HasValue && isSubstituteKeeper.Value ? true : false);
            body.AddItem("HasDispensation", hasDispensation);
            body.AddItem("HasDispensationToPlaySameDay", hasDispensationToPlaySameDay.HasValue && hasDispensationToPlaySameDay.Value ? true : false);
            body.AddItem("HasMatchesSameDay", hasMatchesSameDay);
            body.AddItem("Match", matchId);
            body.AddItem("Pool", poolId);
            body.AddItem("Club", clubId);
            body.AddItem("Team", teamId);
            body.AddItem("User", userId);

            var xml = body.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);


            // The first callback receives the response text and the second receives the exception
            // and its description. A response that cannot be parsed is reported as "Parsing error"
            // rather than as success.
            RunPostRequest(xml, serviceResponse =>
            {
                if (ParseDBReturnRequestXml(serviceResponse))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            },
            (ex, des) =>
            {
                RaiseOnFailure(ex, des);
            });
        }

        /// <summary>
        /// Posts changes to an existing row, identified by its ID, to UpdateMatchTeamCardPlayer2.
        /// Unlike the insert, it sends no card, person, match, pool, club or team ids. The response
        /// again goes through ParseDBReturnRequestXml into DBReturn.
        /// </summary>
        public void UpdateMatchTeamCardPlayer(long playerID, int number, bool isSubstitute, bool hasDispensation, int userId, bool? isSubstituteKeeper = null, bool? hasDispensationToPlaySameDay = null, bool hasMatchesSameDay = false)
        {
            serviceMethod = "UpdateMatchTeamCardPlayer2";
            PostPayload body = new PostPayload();
            body.AddItem("ID", playerID);
            body.AddItem("Number", number);
            body.AddItem("IsSubstitute", isSubstitute);
            body.AddItem("HasDispensation", hasDispensation);
            body.AddItem("IsSubstituteKeeper", isSubstituteKeeper.HasValue && isSubstituteKeeper.Value ? true : false);
            body.AddItem("HasDispensationToPlaySameDay", hasDispensationToPlaySameDay.HasValue && hasDispensationToPlaySameDay.Value ? true : false);
            body.AddItem("User", userId);
            body.AddItem("HasMatchesSameDay", hasMatchesSameDay);

            var xml = body.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);

            RunPostRequest(xml, serviceResponse =>
            {
                if (ParseDBReturnRequestXml(serviceResponse))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            },
            (ex, des) =>
            {
                RaiseOnFailure(ex, des);
            });
        }

        /// <summary>
        /// GET request whose response is parsed into DBReturn. The three methods below have the
        /// same shape and differ only in the parser called on completion.
        /// </summary>
        void RunDBReturnRequest()
        {
            // Reads Service, serviceMethod, parameters and httpHeaders at construction time, so
            // the calling method must have set these first.
            var get = new Request(Service, serviceMethod, Request.ServiceOutputFormat.Xml, Request.RequestOutputType.Single, parameters, httpHeaders)
            {
                UriStyle = Request.UriParameterStyle.Rest
            };
            // Both handlers are attached before Run, so a result produced during Run still reaches
            // them.
            get.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                if (ParseDBReturnRequestXml(rc_e.Result.ToString()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            };

            get.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            get.Run();
        }

        /// <summary>
        /// Used by GetMatchTeamCardList; its completion handler fills the team assignment, match
        /// and user team lists.
        /// </summary>
        void RunMatchListDBReturnRequest()
        {
            var get = new Request(Service, serviceMethod, Request.ServiceOutputFormat.Xml, Request.RequestOutputType.Single, parameters, httpHeaders)
            {
                UriStyle = Request.UriParameterStyle.Rest
            };
            get.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                if (ParseMatchListDBReturnRequestXml(rc_e.Result.ToString()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            };

            get.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            get.Run();
        }

        /// <summary>
        /// Its completion handler fills KOPlayers from the response.
        /// </summary>
        void RunKOPlayersRequest()
        {
            var get = new Request(Service, serviceMethod, Request.ServiceOutputFormat.Xml, Request.RequestOutputType.Single, parameters, httpHeaders)
            {
                UriStyle = Request.UriParameterStyle.Rest
            };
            get.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                if (ParseKOPlayersRequestXml(rc_e.Result.ToString()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            };

            get.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            get.Run();
        }

        /// <summary>
        /// Its completion handler replaces KOClubInfo only when the response parses into a
        /// ClubInfo.
        /// </summary>
        void RunKOClubInfoRequest()
        {
            var get = new Request(Service, serviceMethod, Request.ServiceOutputFormat.Xml, Request.RequestOutputType.Single, parameters, httpHeaders)
            {
                UriStyle = Request.UriParameterStyle.Rest
            };
            get.OnComplete += delegate (object rc_sender, RequestEventArgs rc_e)
            {
                if (ParseKOClubInfoRequestXml(rc_e.Result.ToString()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            };

            get.OnFailure += delegate (object rf_sender, RequestEventArgs rf_e)
            {
                RaiseOnFailure(rf_e.Exception, rf_e.ErrorDescription);
            };

            get.Run();
        }

        #endregion Service calls

        /// <summary>
        /// Returns null when ParseItemXElement reports failure or anything throws, so callers never
        /// receive a card that failed to parse.
        /// </summary>
        public static MatchTeamCardDTO GetSingle(XElement xe)
        {
            try
            {
                var x = new MatchTeamCardDTO();
                if (x.ParseItemXElement(xe))
                    return x;
                else
                    return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Namespaces are stripped from the root before element lookups by plain name. A malformed
        /// document gives a failed result carrying the exception. A well-formed document that does
        /// not parse as a card gives a result wrapping null.
        /// </summary>
        public static ServiceResult<MatchTeamCardDTO> ParseSingle(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<MatchTeamCardDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchTeamCardDTO>(false, ex);
            }
        }

        /// <summary>
        /// Reads the header fields in a fixed order. An exception returns false, leaving the
        /// properties before the failing element updated and the ones after it with their old
        /// values.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("ID").GetInt(0);
                TeamId = xe.Element("TeamId").GetInt(0);
                ClubId = xe.Element("ClubId").GetInt(0);
                ClubGuid = xe.Element("ClubGuid").GetGuid();
                IsAccepted = xe.Element("IsAccepted").GetBoolean();
                UserId = xe.Element("UserId").GetInt(0);
                UserFirstName = xe.Element("UserFirstName").GetString();
                UserLastName = xe.Element("UserLastName").GetString();
                Created = xe.Element("Created").GetString().ToDateTime();
                // Player.GetList catches its own errors, so a missing ListOfPlayers element leaves
                // Players null without failing this parse.
                Players = Player.GetList(xe.Element("ListOfPlayers"));
                NewPlayerListMessage = xe.Element("NewPlayerListMessage").GetString();
                HasTeamOffice = xe.Element("HasTeamOffice").GetBoolean();
                LatestMatchId = xe.Element("LatestMatchId").GetInt(0);
                LatestMatchText = xe.Element("LatestMatchText").GetString();
                LatestPoolId = xe.Element("LatestPoolId").GetInt(0);
                IsMatchTeamCardCanCopy = xe.Element("IsMatchTeamCardCanCopy").GetBoolean();
                MatchTeamCardCopyText = xe.Element("MatchTeamCardCopyText").GetString();
                Updated = xe.Element("Updated").GetDateTime();
                UpdatedFirstName = xe.Element("UpdatedFirstName").GetString();
                UpdatedLastName = xe.Element("UpdatedLastName").GetString();
                IsMatchTeamCardWarningOK = xe.Element("IsMatchTeamCardWarningOK").GetBoolean();
                MatchTeamCardSameDayText = xe.Element("MatchTeamCardSameDayText").GetString();
                TeamCardMinCoach = xe.Element("TeamCardMinCoach").GetNullableInt();
                TeamCardMaxCoach = xe.Element("TeamCardMaxCoach").GetNullableInt();
                HasNoneRegisteredPerson = xe.Element("HasNoneRegisteredPerson").GetBoolean();
                ShowWarnings = xe.Element("ShowWarnings").GetBoolean();
                Warnings = MatchTeamCardWarningDTO.GetList(xe.Element("Warnings"));
                ShowOfficials = xe.Element("ShowOfficials").GetBoolean();
                CopyNewTeamActivityPerson = xe.Element("CopyNewTeamActivityPerson").GetBoolean();
                CopyNewTeamActivityPersonText = xe.Element("CopyNewTeamActivityPersonText").GetString();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True means only that Value, IsSuccess and Message were read from the root. Whether the
        /// service operation worked is in DBReturn.IsSuccess. Unlike the other three response
        /// parsers, this one does not call base.ParseXml.
        /// </summary>
        bool ParseDBReturnRequestXml(string xml)
        {
            var result = false;
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                DBReturn = new DBReturnDTO
                {
                    Value = xe.Element("Value").GetInt(0),
                    IsSuccess = xe.Element("IsSuccess").GetBoolean(),
                    Message = xe.Element("Message").GetString()
                };
                return true;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Expects a Data element whose children m_Item1 to m_Item4 hold, in order, the caller's
        /// team assignments, the HOTeamAssignments list, the matches and the user teams.
        /// </summary>
        bool ParseMatchListDBReturnRequestXml(string xml)
        {
            // Runs before the local parse, so the base class sees the response even when the parse
            // below fails.
            base.ParseXml(xml);

            var result = false;
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();

                MyTeamAssignments = new List<PersonTeamAssignmentDTO>();
                // A missing Data, m_Item1, m_Item2 or m_Item3 element throws and makes the method
                // return false. Lists assigned before that point keep whatever entries they
                // already have. Entries whose ParseXElement fails are skipped.
                foreach (var pt0 in xe.Element("Data").Element("m_Item1").Descendants("PersonTeamAssignment"))
                {
                    var pt0XE = new PersonTeamAssignmentDTO();
                    if (pt0XE.ParseXElement(pt0))
                        MyTeamAssignments.Add(pt0XE);
                }
                HOTeamAssignments = new List<PersonTeamAssignmentDTO>();
                foreach (var pt1 in xe.Element("Data").Element("m_Item2").Descendants("PersonTeamAssignment"))
                {
                    var pt1XE = new PersonTeamAssignmentDTO();
                    if (pt1XE.ParseXElement(pt1))
                        HOTeamAssignments.Add(pt1XE);
                }

                Matches = new List<MatchDTO>();
                foreach (var mXE in xe.Element("Data").Element("m_Item3").Descendants("Match"))
                {
                    var m = new MatchDTO();
                    if (m.ParseXElement(mXE))
                        Matches.Add(m);
                }

                // User teams have their own try, so a failure here is written to the console and
                // parsing continues with DBReturn. UserTeams keeps the entries added before the
                // failure.
                try
                {
                    UserTeams = new List<UserTeamDTO>();
                    foreach (var uteam in xe.Element("Data").Element("m_Item4").Descendants("UserTeam"))
                        UserTeams.Add(new UserTeamDTO(uteam));
                }
                catch (Exception x)
                {
                    Console.WriteLine(x.Message);
                }

                // DBReturn is read from the root element, after all four data lists.
                DBReturn = new DBReturnDTO
                {
                    IsSuccess = xe.Element("IsSuccess").GetBoolean(),
                    Message = xe.Element("Message").GetString(),
                    Value = xe.Element("Value").GetInt(0)
                };
                return true;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Collects every Person descendant anywhere in the response and skips those that fail to
        /// parse. A response without Person elements gives an empty list and true.
        /// </summary>
        public bool ParseKOPlayersRequestXml(string xml)
        {
            base.ParseXml(xml);

            var result = false;
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                KOPlayers = new List<PersonDTO>();

                foreach (var candidate in xe.Descendants("Person"))
                {
                    var person = new PersonDTO();
                    if (person.ParseItemXElement(candidate))
                        KOPlayers.Add(person);
                }

                return true;
            }
            catch (Exception)
            {
                return result;
            }
        }

        /// <summary>
        /// Parses the whole root as a ClubInfo and returns that parse's result.
        /// </summary>
        bool ParseKOClubInfoRequestXml(string xml)
        {
            base.ParseXml(xml);

            var result = false;
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                var clubinfo = new ClubInfo();
                result = clubinfo.ParseItemXElement(xe);
                // A failed parse leaves the previous KOClubInfo in place instead of clearing it.
                if (result == true)
                    KOClubInfo = clubinfo;

                return result;
            }
            catch (Exception)
            {
                return result;
            }
        }
    }
}
