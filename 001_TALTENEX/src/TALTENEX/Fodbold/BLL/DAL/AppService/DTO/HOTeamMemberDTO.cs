/*
 * Represents one member of a team, with the person, team person, activity person and group nested
 * inside, and loads a team's member list. GetHOTeamMemberList sends the club Guid and the team id.
 * ParseListXml then builds one instance per TeamMember element and stores them in ListOutput
 * before raising OnComplete. Whether the coach-only warning fields are read depends on the static
 * role in effect when each element is parsed, not on the instance.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class HOTeamMemberDTO : BaseDTO{


        #region Local variables
        /// <summary>
        /// This is static, so it is shared by every instance. GetHOTeamMemberList refreshes it from
        /// the view model before parsing, and ParseList can overwrite it for later parses.
        /// </summary>
        private static HOTeamDTO.TeamRole _teamRole = (HOTeamDTO.TeamRole)HOViewModel.Instance.TeamRole;
        #endregion


        #region Properties
        public PersonDTO Person { get; set; }
        public HOTeamActivityPersonDTO TeamActivityPerson { get; private set; }
        public HOTeamPersonDTO TeamPerson { get; private set; }
        public HOTeamGroupDTO TeamGroup { get; private set; }
        public int PersonAccessId { get; set; }
        public DateTime LastTeamVisit { get; set; }
        public string MemberClubName { get; set; }
        public bool HasCourses { get; set; }
        public bool ShowWarning { get; set; }
        public string ShowWarningText { get; set; }
        public List<HOTeamMemberDTO> ListOutput { get; private set; }
        public bool IsCoach { get; set; }
        public bool IsFirstCoachInCollection { get; set; }
        #endregion


        #region Calculated properties

        /// <summary>
        /// Splits Person.ZipCity on spaces and returns the first two parts, so "5000 Odense" gives
        /// ("5000", "Odense"). A value with no space makes split[1] throw, and the catch turns that
        /// into ("", ""). When HasVisibleCharacters reports false the result is ("", "") without
        /// splitting. Person must not be null, because that access sits outside the try.
        /// </summary>
        public (string zip, string city) ZipCitySplit {
            get
            {
                if (Person.ZipCity.HasVisibleCharacters())
                {
                    string zip, city;

                    try
                    {
                        var split = Person.ZipCity.Split(" ");
                        zip = split[0];
                        city = split[1];                            
                    }
                    catch
                    {
                        return ("", "");
                    }

                    return (zip, city);
                }

                return ("", "");
            }
         }


        /// <summary>
        /// Returns text only for the Coach role and only when LastTeamVisit has more than zero
        /// ticks, which excludes default(DateTime); every other case gives an empty string. The
        /// date is day-month-year with zero padding and the time uses a 24-hour clock. The ':' in
        /// the time format becomes the current culture's time separator.
        /// </summary>
        public string LastVisit(HOTeamDTO.TeamRole role)
        {
            if (role == HOTeamDTO.TeamRole.Coach)
            {
                if (LastTeamVisit.Ticks > 0)
                {
                    return $"Sidst logget ind: {LastTeamVisit.ToString("dd-MM-yyyy")} kl. {LastTeamVisit.ToString("HH:mm")}";
                }
            }

            return "";
        }
        #endregion


        #region Constructors
        public HOTeamMemberDTO() { IsTest = Config.Test.HO; }

        /// <summary>
        /// Parses at once under whatever role _teamRole holds now, and unlike the parameterless
        /// constructor it does not assign IsTest.
        /// </summary>
        public HOTeamMemberDTO(XElement xe) { ParseXElement(xe); }
        #endregion


        #region Server requests

        /// <summary>
        /// The role is refreshed inside the success callback, so a role change between sending the
        /// request and receiving the response affects how this response is parsed.
        /// </summary>
        public void GetHOTeamMemberList(Guid clubId, int teamId)
        {
            serviceMethod = "GetHOTeamMemberList";
            AddRequestParameter(clubId.ToString());
            AddRequestParameter(teamId.ToString());
            RunGetRequest((serviceResponse) =>
            {
                _teamRole = (HOTeamDTO.TeamRole)HOViewModel.Instance.TeamRole;
                ParseListXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }
        #endregion


        #region Parsing
        #region Parsing single object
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
            // An exception while parsing raises a failure event for listeners.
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

                // Returns true once the document parsed, even when GetList gave null and a failure
                // event was raised.
                return true;
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }
        #endregion

        public bool ParseXElement(XElement xe)
        {
            try
            {
                Person = new PersonDTO(xe.Element("Person"));
                TeamActivityPerson = new HOTeamActivityPersonDTO(xe.Element("TeamActivityPerson"));
                TeamPerson = new HOTeamPersonDTO(xe.Element("TeamPerson"));
                TeamGroup = new HOTeamGroupDTO(xe.Element("TeamGroup"));
                PersonAccessId = xe.Element("PersonAccessId").GetInt();
                LastTeamVisit = xe.Element("LastTeamVisit").GetDateTime();
                MemberClubName = xe.Element("MemberClubName").GetString("");
                HasCourses = xe.Element("HasCourses").GetBoolean();
                // A member counts as a coach when the nested team person has a positive Id and a
                // visible assignment name. With Id 0, as when the TeamPerson element is missing,
                // the && stops before the name is checked.
                IsCoach = TeamPerson.Id > 0 && TeamPerson.TeamAssignmentName.HasVisibleCharacters();

                // The warning fields are read only when the shared role is Coach. For any other
                // role ShowWarning stays false and ShowWarningText stays null.
                if (_teamRole == HOTeamDTO.TeamRole.Coach)
                {
                    ShowWarningText = xe.Element("ShowWarningText").GetString("");
                    ShowWarning = xe.Element("ShowWarning").GetBoolean();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Parsing - Static

        public static List<HOTeamMemberDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<HOTeamMemberDTO>() { };

                foreach (var xTeamMember in xe.Descendants("TeamMember"))
                {
                    var teamMember = new HOTeamMemberDTO();
                    if (teamMember.ParseXElement(xTeamMember))
                    {
                        list.Add(teamMember);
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
        /// A null teamRole keeps whatever role the last caller left, so the result can depend on
        /// earlier calls. GetList catches its own failures and returns null, so the catch here
        /// mostly sees document parse errors, and a null list is handed to ServiceResult as is.
        /// </summary>
        public static ServiceResult<HOTeamMemberDTO> ParseList(String xml, HOTeamDTO.TeamRole? teamRole = null)
        {
            if (teamRole != null)
            {
                _teamRole = (HOTeamDTO.TeamRole)teamRole;
            }

            try
            {
                var list = GetList(XDocument.Parse(xml).Root.StripNameSpaces());
                return new ServiceResult<HOTeamMemberDTO>(list);
            }
            catch (Exception ex)
            {
                return new ServiceResult<HOTeamMemberDTO>(false, ex);
            }
        }
        #endregion
    }

}
