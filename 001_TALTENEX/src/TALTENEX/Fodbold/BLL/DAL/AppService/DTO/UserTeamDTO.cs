/*
 * Holds one user-linked team entry (team, club, row, pool, season and priority fields) and runs
 * the remote calls that list, add, reorder and remove such entries. Each service method names its
 * remote operation in serviceMethod, adds its arguments and hands success and failure callbacks to
 * the inherited request runner. A list reply is turned into items by the static GetList, which
 * builds each item through ParseXElement. Write replies become a DBReturnDTO status. Either result
 * is stored in Result before completion is raised. The static ParseSingle and ParseList parse XML
 * text without making any request.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO {

    public class UserTeamDTO : BaseDTO {

        #region Properties

        public int Id { get; set; }
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public int ClubId { get; set; }
        public string ClubName { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public bool CupTournament { get; set; }
        public bool SinglePooledRow { get; set; }
        public int TourSeasonFrom { get; set; }
        public int TourSeasonTo { get; set; }
        public string TourSeason { get; set; }
        public string ClubImageUrl { get; set; }
        public int Priority { get; set; }
        public bool IsArchived { get; set; }
        public int LivescoreMatchId { get; set; }
        public int LivescorePoolId { get; set; }
        /// <summary>
        /// Outcome of the latest parsed reply on this instance: the item list after GetList, or a
        /// DBReturnDTO status after Insert, UpdatePriority or Delete.
        /// </summary>
        public ServiceResult<UserTeamDTO> Result { get; set; }
        public bool IsDummy { get; set; }
        #endregion Properties

        #region Object

        /// <summary>
        /// Items built by the static GetList come through this constructor, so each of them takes
        /// IsTest from Config.Test.UserTeam.
        /// </summary>
        public UserTeamDTO() {
            IsTest = Config.Test.UserTeam;
        }

        /// <summary>
        /// Fills the fields straight from an element. It does not assign IsTest, and a failed parse
        /// leaves no trace beyond partly set fields.
        /// </summary>
        public UserTeamDTO(XElement xe) {
            ParseXElement(xe);
        }

        #endregion Object

        #region Service

        /// <summary>
        /// Requests the entries for userId; the reply goes to ParseListXml, which stores the parsed
        /// list in Result.
        /// </summary>
        public void GetList(int userId) {
            serviceMethod = "GetUserTeamList";
            AddRequestParameter(userId);

            RunGetRequest(serviceResponse => {
                ParseListXml(serviceResponse);
            }, (ex, des) => {
                RaiseOnFailure(ex, des);
            });
        }

        /// <summary>
        /// Single-item form of the batch insert, always sent with import set to false.
        /// </summary>
        public void Insert(UserTeamDTO item, int userId, int deviceId) {
            Insert(new List<UserTeamDTO>() { item }, userId, deviceId, false);
        }

        /// <summary>
        /// Sends all items in one POST. Only TeamId and PoolId are taken from each item, while
        /// userId, deviceId and import repeat in every entry, so two items give two UserTeam
        /// entries that differ only in team and pool. An empty list still posts a payload with no
        /// entries.
        /// </summary>
        public void Insert(List<UserTeamDTO> items, int userId, int deviceId, bool import) {
            serviceMethod = "InsertUserTeam";

            var payload = new PostPayload();
            items.ForEach(x => {
                var itemX = new PostPayload();
                itemX.AddItem("Team", x.TeamId);
                itemX.AddItem("Pool", x.PoolId);
                itemX.AddItem("User", userId);
                itemX.AddItem("Device", deviceId);
                itemX.AddItem("Import", import);
                payload.AddItem("UserTeam", itemX.ToNestedXml(true));
            });

            var xml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);

            // Writes the full payload to the console on every insert.
            Console.WriteLine("POST PAYLOAD: {0}{1}", Environment.NewLine, xml);

            RunPostRequest(xml, serviceResponse => {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, des) => {
                RaiseOnFailure(ex, des);
            });
        }

        /// <summary>
        /// Arguments are added in the order userTeamId, then newPriority, and the reply is read as
        /// a DBReturnDTO status.
        /// </summary>
        public void UpdatePriority(int userTeamId, int newPriority) {
            serviceMethod = "UpdateUserTeamPriority";
            AddRequestParameter(userTeamId);
            AddRequestParameter(newPriority);

            RunGetRequest(serviceResponse => {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, des) => {
                RaiseOnFailure(ex, des);
            });
        }

        /// <summary>
        /// Removes one entry by its Id; as with the other write calls, the reply becomes a
        /// DBReturnDTO in Result.
        /// </summary>
        public void Delete(int userTeamId) {
            serviceMethod = "DeleteUserTeam";
            AddRequestParameter(userTeamId);

            RunGetRequest(serviceResponse => {
                ParseDBReturnResponse(serviceResponse);
            }, (ex, des) => {
                RaiseOnFailure(ex, des);
            });
        }

        #endregion Service

        #region Caller

        private void ParseXml(string serviceResponse) {
            try {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                var xRoot = xdoc.Root.StripNameSpaces(true);
                if (ParseXElement(xRoot)) {
                    Result = new ServiceResult<UserTeamDTO>(this);
                    RaiseOnComplete();
                }
                else {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception) {
                RaiseOnFailure("Parsing error");
            }
        }

        /// <summary>
        /// Handles the GetUserTeamList reply. base.ParseXml runs outside the try, so its exceptions
        /// reach the caller. A null list raises failure but still returns true; false comes only
        /// from an exception, which also raises failure.
        /// </summary>
        private bool ParseListXml(string xml) {
            base.ParseXml(xml);

            #region Parse

            try {
                xdoc = XDocument.Parse(xml);
                var xRoot = xdoc.Root.StripNameSpaces();
                Result = new ServiceResult<UserTeamDTO>(GetList(xRoot));

                if (Result.List != null) {
                    RaiseOnComplete();
                }
                else {
                    RaiseOnFailure("Parsing error");
                }

                return true;
            }
            catch (Exception ex) {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }

            #endregion Parse

        }

        #endregion Caller

        #region XML Parsing

        /// <summary>
        /// Reads each field from the child element of the same name. Any exception stops the parse
        /// and returns false, and fields set before it keep their new values. ClubImageUrl and
        /// IsDummy are never read here.
        /// </summary>
        public bool ParseXElement(XElement xe) {
            #region Parse

            try {
                Id = xe.Element("Id").GetInt();
                TeamId = xe.Element("TeamId").GetInt();
                TeamName = xe.Element("TeamName").GetString();
                ClubId = xe.Element("ClubId").GetInt();
                ClubName = xe.Element("ClubName").GetString();
                RowId = xe.Element("RowId").GetInt();
                RowName = xe.Element("RowName").GetString();
                PoolId = xe.Element("PoolId").GetInt();
                PoolName = xe.Element("PoolName").GetString();
                CupTournament = xe.Element("CupTournament").GetBoolean();
                SinglePooledRow = xe.Element("SinglePooledRow").GetBoolean();
                TourSeasonFrom = xe.Element("TourSeasonFrom").GetInt();
                TourSeasonTo = xe.Element("TourSeasonTo").GetInt();
                TourSeason = xe.Element("TourSeason").GetString();
                Priority = xe.Element("Priority").GetInt();
                IsArchived = xe.Element("IsArchived").GetBoolean();
                LivescoreMatchId = xe.Element("LivescoreMatchId").GetInt();
                LivescorePoolId = xe.Element("LivescorePoolId").GetInt();
                return true;
            }
            catch (Exception) {
                return false;
            }

            #endregion Parse
        }

        /// <summary>
        /// Shared reply handler for Insert, UpdatePriority and Delete: the root is read as a
        /// DBReturnDTO, and that status is passed to RaiseOnComplete.
        /// </summary>
        private bool ParseDBReturnResponse(string serviceResponse) {
            try {
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);
                var xRoot = xdoc.Root.StripNameSpaces();
                Result = new ServiceResult<UserTeamDTO>(new DBReturnDTO(xRoot));
                RaiseOnComplete(Result.DBReturn);
                return true;
            }
            catch (Exception ex) {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        /// <summary>
        /// Descendants matches UserTeam elements at any depth below xe. Elements that fail
        /// ParseXElement are dropped, so one bad entry does not void the list. No matches give an
        /// empty list. Null comes back only when an exception escapes, as when xe is null.
        /// </summary>
        public static List<UserTeamDTO> GetList(XElement xe) {
            #region Parse

            try {
                var userTeams = new List<UserTeamDTO>();
                foreach (var userTeamXml in xe.Descendants("UserTeam")) {
                    var userTeam = new UserTeamDTO();
                    if (userTeam.ParseXElement(userTeamXml)) { userTeams.Add(userTeam); }
                }
                return userTeams;
            }
            catch (Exception) {
                return null;
            }

            #endregion Parse
        }

        /// <summary>
        /// GetSingle turns its own failures into a null item, so this catch handles only errors
        /// from parsing the text and stripping namespaces.
        /// </summary>
        public static ServiceResult<UserTeamDTO> ParseSingle(string xml) {
            try {
                return new ServiceResult<UserTeamDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex) {
                return new ServiceResult<UserTeamDTO>(false, ex);
            }
        }


        public static ServiceResult<UserTeamDTO> ParseList(string xml) {
            try {
                return new ServiceResult<UserTeamDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex) {
                return new ServiceResult<UserTeamDTO>(false, ex);
            }
        }

        /// <summary>
        /// The cast throws when given an XDocument, and that yields null. The ParseXElement result
        /// is ignored, so a partly parsed item is still returned.
        /// </summary>
        public static UserTeamDTO GetSingle(XContainer xc) {
            try {
                var item = new UserTeamDTO();
                item.ParseXElement((XElement)xc);
                return item;
            }
            catch { return null; }
        }

        #endregion XML Parsing
    }
}
