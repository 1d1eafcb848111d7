/*
 * Loads four lists and a message for a person from three XML service calls that all reply in the
 * same shape: GetLiveScoreList, GetResultList and GetMatchTeamCardList. Each method sends its
 * request and strips namespaces from the reply root. It then reads Data/m_Item1 and Data/m_Item2
 * as person-team assignments, Data/m_Item3 as matches, Data/m_Item4 as user teams, and a top-level
 * Message element. These are returned together, in that order, as one five-element tuple inside a
 * ServiceResult. Only the user-team section is guarded, so a missing Data, m_Item1, m_Item2 or
 * m_Item3 element throws out of the method.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Xml.Linq;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class MatchSelect
        {
            /// <summary>
            /// The tuple elements are unnamed, so callers read them by position: assignments from
            /// m_Item1, assignments from m_Item2, matches, user teams, then the message.
            /// </summary>
            public static async Task<ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>> GetLiveScoreList(long personId)
            {
                // This method uses positional request parameters and a GET, while GetResultList
                // posts named items.
                var service = new ServiceProxy<string>("GetLiveScoreList");
                service.AddRequestParameter(personId);

                string response = await service.Get();

                XElement root = XDocument.Parse(response).Root.StripNameSpaces();

                List<PersonTeamAssignmentDTO> personTeamAssignment1 = new List<PersonTeamAssignmentDTO>();
                // Descendants finds PersonTeamAssignment elements at any depth below m_Item1, not
                // only direct children. Each element is read into a new DTO, and only those whose
                // ParseXElement returns true are kept, so the list can be shorter than the element
                // count.
                foreach (XElement element in root.Element("Data").Element("m_Item1").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment1.Add(item);
                }
                // This section is filtered the same way, and its list stays separate from the
                // first in the result.
                List<PersonTeamAssignmentDTO> personTeamAssignment2 = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item2").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment2.Add(item);
                }
                List<MatchDTO> match = new List<MatchDTO>();
                // Matches are parsed the same way, dropping any whose ParseXElement returns false.
                foreach (XElement element in root.Element("Data").Element("m_Item3").Descendants("Match"))
                {
                    MatchDTO item = new MatchDTO();
                    if (item.ParseXElement(element))
                        match.Add(item);
                }
                List<UserTeamDTO> userTeam = new List<UserTeamDTO>();
                // This guard means a failure here only writes the exception message to the
                // console, whether it is a missing m_Item4 (a null Element result) or a
                // UserTeamDTO constructor throwing. userTeam keeps the entries added before the
                // failure, and the method still returns.
                try
                { 
                    foreach (XElement element in root.Element("Data").Element("m_Item4").Descendants("UserTeam"))
                        userTeam.Add(new UserTeamDTO(element));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                // Message is read from the root, outside Data, and becomes the last tuple element.
                string message = root.Element("Message").GetString();
            
                return new ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>((personTeamAssignment1, personTeamAssignment2, match, userTeam, message));
            }

            /// <summary>
            /// The reply is handled exactly as in GetLiveScoreList, but the request is a POST whose
            /// payload names its items Person and WithCoop.
            /// </summary>
            public static async Task<ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>> GetResultList(long personId, bool withCoop)
            {
                var service = new ServiceProxy<string>("GetResultList");

                PostPayload payload = new PostPayload();
                payload.AddItem("Person", personId);
                payload.AddItem("WithCoop", withCoop);

                string response = await service.Post(payload);

                XElement root = XDocument.Parse(response).Root.StripNameSpaces();

                List<PersonTeamAssignmentDTO> personTeamAssignment1 = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item1").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment1.Add(item);
                }
                List<PersonTeamAssignmentDTO> personTeamAssignment2 = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item2").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment2.Add(item);
                }
                List<MatchDTO> match = new List<MatchDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item3").Descendants("Match"))
                {
                    MatchDTO item = new MatchDTO();
                    if (item.ParseXElement(element))
                        match.Add(item);
                }
                List<UserTeamDTO> userTeam = new List<UserTeamDTO>();
                // As in GetLiveScoreList, user-team errors are logged and the partial list is
                // returned.
                try
                {
                    foreach (XElement element in root.Element("Data").Element("m_Item4").Descendants("UserTeam"))
                        userTeam.Add(new UserTeamDTO(element));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                string message = root.Element("Message").GetString();

                return new ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>((personTeamAssignment1, personTeamAssignment2, match, userTeam, message));
            }
            /// <summary>
            /// This uses the same request style as GetLiveScoreList with withCoop as a second
            /// positional parameter, and parses the reply the same way.
            /// </summary>
            public static async Task<ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>> GetMatchTeamCardList(long personId, bool withCoop)
            {
                var service = new ServiceProxy<string>("GetMatchTeamCardList");
                service.AddRequestParameter(personId);
                service.AddRequestParameter(withCoop);

                string response = await service.Get();

                XElement root = XDocument.Parse(response).Root.StripNameSpaces();

                List<PersonTeamAssignmentDTO> personTeamAssignment1 = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item1").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment1.Add(item);
                }
                List<PersonTeamAssignmentDTO> personTeamAssignment2 = new List<PersonTeamAssignmentDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item2").Descendants("PersonTeamAssignment"))
                {
                    PersonTeamAssignmentDTO item = new PersonTeamAssignmentDTO();
                    if (item.ParseXElement(element))
                        personTeamAssignment2.Add(item);
                }
                List<MatchDTO> match = new List<MatchDTO>();
                foreach (XElement element in root.Element("Data").Element("m_Item3").Descendants("Match"))
                {
                    MatchDTO item = new MatchDTO();
                    if (item.ParseXElement(element))
                        match.Add(item);
                }
                List<UserTeamDTO> userTeam = new List<UserTeamDTO>();
                try
                {
                    foreach (XElement element in root.Element("Data").Element("m_Item4").Descendants("UserTeam"))
                        userTeam.Add(new UserTeamDTO(element));
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                string message = root.Element("Message").GetString();

                return new ServiceResult<(List<PersonTeamAssignmentDTO>,
                List<PersonTeamAssignmentDTO>,
                List<MatchDTO>,
                List<UserTeamDTO>,
                string)>((personTeamAssignment1, personTeamAssignment2, match, userTeam, message));
            }
        }
    }
}
