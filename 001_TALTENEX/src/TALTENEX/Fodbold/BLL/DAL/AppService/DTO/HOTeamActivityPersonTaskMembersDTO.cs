/*
 * Maps XML describing the members tied to a team activity's tasks into DTOs, either from a service
 * call or from XML already loaded. GetHOActivityTaskPersonMembers sends a GET request, and its
 * response goes to ParseListXml. ParseListXml parses the document and hands the namespace-stripped
 * root to the static GetList. GetList walks each TeamActivityPersonTaskMembers element, fills a
 * fresh instance through ParseXElement, and keeps those that parse. The list lands in ListOutput
 * and is announced through RaiseOnComplete or RaiseOnFailure, so callers should read ListOutput
 * only after one of those events.
 */
#nullable enable

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class HOTeamActivityPersonTaskMembersDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }

        public HOTeamActivityPersonDTO TeamActivityPerson { get; set; }

        public HOTeamTaskDTO TeamActivityTaskPerson { get; set; }
        public HOTeamPersonDTO TeamPerson { get; set; }
        public bool IsInvited { get; set; }
        public string IsInvitedText { get; set; }

        public TALTENEX.Fodbold.BLL.Model.HOTeamActivityTaskModel HOTeamActivityTaskModel { get; set; }

        /// <summary>
        /// JsonIgnore keeps the parsed list out of the JSON form of the instance.
        /// </summary>
        [JsonIgnore]
        public List<HOTeamActivityPersonTaskMembersDTO> ListOutput { get; private set; }

        public bool IsCoach { get; private set; }
        public bool IsFirstCoachInCollection { get; set; }
        public bool IsFirstInSection { get; set; }
        public bool IsLastInSection { get; set; }
        public int SectionIndex { get; set; }

        #region Constructors
        /// <summary>
        /// Only this constructor copies Config.Test.HO into IsTest; the XElement and object
        /// constructors leave IsTest untouched.
        /// </summary>
        public HOTeamActivityPersonTaskMembersDTO()
        {
            this.IsTest = Config.Test.HO;
        }

        /// <summary>
        /// The result of ParseXElement is discarded, so a malformed element still yields an
        /// instance holding whatever properties were assigned before the failure.
        /// </summary>
        public HOTeamActivityPersonTaskMembersDTO(XElement xe)
        {
            this.ParseXElement(xe);
        }

        public HOTeamActivityPersonTaskMembersDTO(PersonDTO person, HOTeamTaskDTO teamActivityTaskPerson)
        {
            Person = person;
            TeamActivityTaskPerson = teamActivityTaskPerson;
        }

        public HOTeamActivityPersonTaskMembersDTO(PersonDTO person, HOTeamTaskDTO teamActivityTaskPerson, HOTeamPersonDTO teamPerson)
        {
            Person = person;
            TeamActivityTaskPerson = teamActivityTaskPerson;
            TeamPerson = teamPerson;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The outcome is reported through RaiseOnComplete or RaiseOnFailure, not as a return
        /// value, with activityId sent as the only request parameter.
        /// </summary>
        public void GetHOActivityTaskPersonMembers(int activityId)
        {
            this.serviceMethod = "GetHOActivityTaskPersonMembers";
            AddRequestParameter(activityId.ToString());

            this.RunGetRequest(serviceResponse =>
            {
                ParseListXml(serviceResponse);
            }, (ex, description) =>
            {
                RaiseOnFailure(ex, description);
            });
        }

        /// <summary>
        /// Method informing public ParseListXml(xml) of the intended model type in the list: "TeamActivityPersonTaskMembers"
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public bool ParseListXml(string xml)
        {
            // This call sits outside the try block, so an exception thrown by the base parse
            // reaches the caller instead of becoming a parsing failure.
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);
                // The root is passed as an element, so the XElement overload of GetList is chosen
                // and the text is not parsed a second time.
                ListOutput = GetList(xdoc.Root.StripNameSpaces());

                if (ListOutput != null)
                    RaiseOnComplete();
                else
                    RaiseOnFailure("Parsing error");

                // A true result only means nothing threw; a null list also returns true after
                // raising OnFailure.
                return true;
            }
            catch (Exception)
            {
                RaiseOnFailure("Parsing error");
                return false;
            }
        }

        /// <summary>
        /// When parsing needs to occur multiple times
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Properties are assigned in this order, so an exception on a later element leaves
                // the earlier ones set while the method returns false.
                Person = new PersonDTO(xe.Element("Person"));
                TeamActivityPerson = new HOTeamActivityPersonDTO(xe.Element("TeamActivityPerson"));
                TeamActivityTaskPerson = new HOTeamTaskDTO(xe.Element("TeamActivityTaskPerson"));
                TeamPerson = new HOTeamPersonDTO(xe.Element("TeamPerson"));
                IsInvited = xe.Element("IsInvited").GetBoolean();
                IsInvitedText = xe.Element("IsInvitedText").GetString();

                // Example: a TeamPerson with Id 12 and a TeamAssignmentName accepted by
                // HasVisibleCharacters gives true; Id 0 gives false whatever the name.
                IsCoach = TeamPerson.Id > 0 && TeamPerson.TeamAssignmentName.HasVisibleCharacters();

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        #endregion

        #region Static list
        /// <summary>
        /// Collects members exactly like the XElement overload, but starts from raw text; unlike
        /// ParseListXml it raises no events and leaves ListOutput alone.
        /// </summary>
        public static List<HOTeamActivityPersonTaskMembersDTO>? GetList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();

                List<HOTeamActivityPersonTaskMembersDTO> members = new List<HOTeamActivityPersonTaskMembersDTO>();
                // Descendants matches at any depth below the root, so wrapper elements between the
                // root and the members need no handling.
                var descendants = xe.Descendants("TeamActivityPersonTaskMembers");

                foreach (XElement x in descendants)
                {
                    var m = new HOTeamActivityPersonTaskMembersDTO();

                    // An entry that fails to parse is skipped, so one bad element does not drop
                    // the rest of the list.
                    if (!m.ParseXElement(x))
                        continue;

                    var task = m.TeamActivityTaskPerson;

                    if (task == null)
                        continue;

                    members.Add(m);
                }

                return members;
            }
            catch (Exception)
            {
                // A null result means the XML itself could not be read, as distinct from an empty
                // list when no member elements exist.
                return null;
            }
        }

        public static List<HOTeamActivityPersonTaskMembersDTO>? GetList(XElement xe)
        {
            try
            {
                List<HOTeamActivityPersonTaskMembersDTO> members = new List<HOTeamActivityPersonTaskMembersDTO>();
                var descendants = xe.Descendants("TeamActivityPersonTaskMembers");

                foreach (XElement x in descendants)
                {
                    var m = new HOTeamActivityPersonTaskMembersDTO();

                    if (!m.ParseXElement(x))
                        continue;

                    var task = m.TeamActivityTaskPerson;

                    if (task == null)
                        continue;

                    members.Add(m);
                }

                return members;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion
    }
}
