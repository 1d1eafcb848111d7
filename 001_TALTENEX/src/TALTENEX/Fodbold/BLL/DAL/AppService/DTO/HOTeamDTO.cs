/*
 * Represents a team that the remote service returns for a person, and fetches and parses such
 * teams. GetHOTeams sends a GET request with the person id. Its success callback passes the XML to
 * ParseListXml, which strips namespaces and calls GetList. GetList builds one instance per Team
 * element through ParseXElement, so ListOutput holds the teams by the time OnComplete is raised.
 * Request errors go straight to RaiseOnFailure. ParseList does the same parsing statically and
 * returns a ServiceResult instead of raising events, and Clone copies part of a team with an
 * optional new role.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class HOTeamDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Guid ClubGUID { get; set; }
        public int ClubId { get; set; }
        public string ClubLogoUrl { get; set; }
        public string ClubName { get; set; }
        public string DepartmentName { get; set; }
        public HOTeamPersonDTO TeamPerson { get; set; }
        public PersonDTO ContactPerson { get; set; }
        public TeamRole Role { get; set; }
        public string MyTeamActivityCalendarURL { get; set; }
        public bool OnlyPracticeMatchLocalRef { get; set; }
        public FodaGender FodaGenderId { get; set; }
        public int? FodaDivisionId { get; set; }
        public List<TeamPoolRowTournamentDTO> TeamPoolRowTournaments { get; set; }
        public int SportId { get; set; }

        #region Output 
        /// <summary>
        /// ParseListXml fills this after GetHOTeams succeeds, and listeners read it once OnComplete
        /// is raised. It becomes null when GetList fails.
        /// </summary>
        public List<HOTeamDTO> ListOutput { get; set; }
        #endregion


        /// <summary>
        /// The numbers are set explicitly because HOTeamMemberDTO casts the view model's role into
        /// this enum, so renumbering changes how that cast maps.
        /// </summary>
        public enum TeamRole
        {
            NotSet = 0,
            Coach = 1,
            Player = 2,
            ContactPerson = 3
        }


        #region Calculated properties

        public string DisplayTitleDepartmentClub
        {
            // A null DepartmentName or ClubName interpolates as an empty string, so a team with
            // only a club name shows as " - ClubName".
            get { return $"{DepartmentName} - {ClubName}"; }
        }

        #endregion


        #region SectionItem Properties
        public bool IsFirstInSection { get; set; }
        public bool IsLastInSection { get; set; }
        public int SectionIndex { get; set; }
        #endregion 


        #region Constructors
        /// <summary>
        /// Only this constructor assigns IsTest from configuration, and GetList builds every parsed
        /// team through it.
        /// </summary>
        public HOTeamDTO() { IsTest = Config.Test.HO; }

        public HOTeamDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public HOTeamDTO(int id, Guid clubGuid, TeamRole role)
        {
            Id = id;
            ClubGUID = clubGuid;
            Role = role;
        }

        public HOTeamDTO(int id, string name)
        {
            Id = id;
            Name = name;
        }
        #endregion


        #region Server request

        /// <summary>
        /// The method name and the person id are set before RunGetRequest starts the request. The
        /// teams come back through ListOutput and the completion or failure events, not as a return
        /// value.
        /// </summary>
        public void GetHOTeams(long personId)
        {
            serviceMethod = "GetHOTeams";
            AddRequestParameter(personId.ToString());
            RunGetRequest((serviceResponse) =>
            {
                ParseListXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }
        #endregion


        #region Parsing
        #region Parsing single object
        /// <summary>
        /// Parses a response holding a single team into this instance. OnComplete is raised on
        /// success, and OnFailure is raised either for an XML exception or when ParseXElement
        /// returns false.
        /// </summary>
        void ParseSingleXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                xdoc = XDocument.Parse(serviceResponse);

                if (ParseXElement(xdoc.Root.StripNameSpaces()))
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


        #region Parsing list
        bool ParseListXml(string xml)
        {
            // This call sits before the try, so anything the base parse throws is not turned into
            // a failure event here.
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);

                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                // Returns true whenever the document parsed, including when GetList returned null
                // and a failure was raised.
                return true;
            }
            catch (Exception)
            {
                RaiseOnFailure("Parsing error");
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Returns false on the first exception and leaves any fields set before it in place. A
        /// missing TeamPerson element still yields an HOTeamPersonDTO, with Id 0, because that
        /// class's ParseXElement catches the null reference itself.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                ClubGUID = xe.Element("ClubGUID").GetGuid();
                ClubId = xe.Element("ClubId").GetInt();
                ClubLogoUrl = xe.Element("ClubLogoUrl").GetString("");
                ClubName = xe.Element("ClubName").GetString("");
                ContactPerson = new PersonDTO(xe.Element("ContactPerson"));
                DepartmentName = xe.Element("DepartmentName").GetString("");
                Id = xe.Element("Id").GetInt();
                Name = xe.Element("Name").GetString("");
                Role = xe.Element("Role").GetString("").ToEnum<TeamRole>();
                TeamPerson = new HOTeamPersonDTO(xe.Element("TeamPerson"));
                MyTeamActivityCalendarURL = xe.Element("MyTeamActivityCalendarURL").GetString("");
                OnlyPracticeMatchLocalRef = xe.Element("OnlyPracticeMatchLocalRef").GetBoolean();
                FodaGenderId = xe.Element("FodaGenderId").GetString("").ToEnum<FodaGender>();
                FodaDivisionId = xe.Element("FodaDivisionId").GetNullableInt();
                TeamPoolRowTournaments = TeamPoolRowTournamentDTO.GetList(xe.Element("lTeamPoolRowTournament"));
                SportId = xe.Element("SportId").GetInt();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Parsing - Static

        /// <summary>
        /// The static form of the list parsing raises no events. A malformed document becomes a
        /// failed ServiceResult that carries the exception, while a null from GetList is passed
        /// into the list constructor as is.
        /// </summary>
        public static ServiceResult<HOTeamDTO> ParseList(String xml)
        {
            try
            {
                var list = GetList(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<HOTeamDTO>(list);
            }
            catch (Exception ex)
            {
                return new ServiceResult<HOTeamDTO>(false, ex);
            }
        }


        public static List<HOTeamDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<HOTeamDTO>() { };

                // Descendants matches Team elements at any depth under the root. An element that
                // fails ParseXElement is skipped rather than failing the whole list.
                foreach (var xTeam in xe.Descendants("Team"))
                {
                    var team = new HOTeamDTO();
                    if (team.ParseXElement(xTeam))
                    {
                        list.Add(team);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion


        #region Helpers
        public HOTeamDTO Clone()
        {
            return Clone(Role);
        }

        /// <summary>
        /// Copies only the fields listed. Others such as ClubLogoUrl, SportId and
        /// TeamPoolRowTournaments keep their defaults, and TeamPerson and ContactPerson are shared
        /// by reference with the source.
        /// </summary>
        public HOTeamDTO Clone(TeamRole role)
        {
            return new HOTeamDTO()
            {
                Id = this.Id,
                Name = this.Name,
                ClubGUID = this.ClubGUID,
                ClubId = this.ClubId,
                ClubName = this.ClubName,
                DepartmentName = this.DepartmentName,
                TeamPerson = this.TeamPerson,
                ContactPerson = this.ContactPerson,
                Role = role
            };
        } 
        #endregion
    }
}
