/*
 * Wraps the national-team remote operations. Each method builds a ServiceProxy for a named
 * operation, puts its arguments in a PostPayload, posts it, writes the raw response to the console
 * and hands that string to a DTO parser. FetchTeamTypes reports failures in a tuple. Search,
 * GetMatch and GetPlayer wrap their results in ServiceResult and turn a null parse into a
 * ServiceResponseParseException. GetMatchesAndICal posts the same request as Search and also reads
 * two extra values out of the XML. No state is kept between calls, so they can be made in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        /// <summary>
        /// Holds only static methods and no fields, so each call stands alone.
        /// </summary>
        public static class NTeam
        {
            /// <summary>
            /// Every exception is caught and returned as (false, null, message). On a parse failure
            /// the list that the parser produced is still returned, together with the localized
            /// "response_parse_error" text, so callers must check the flag rather than the list.
            /// </summary>
            public static async Task<(bool AuthSuccess, List<DTO.NTeamTeamTypeDTO> value, string errorMessage)> FetchTeamTypes(Gender gender)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetNationalTeamTeamTypes");
                    var pp = new PostPayload();
                    // The enum travels as its integer value, so the service relies on the
                    // numbering of the Gender members.
                    pp.AddItem("Gender", (int)gender);
                    var response = await service.Post(pp);
                    Console.WriteLine(response);
                    var parseResult = NTeamTeamTypeDTO.ParseList(response);
                    if (parseResult.Parsed)
                    {
                        return (true, parseResult.List, null);
                    }
                    else
                    {
                        return (false, parseResult.List, TXT.Get("response_parse_error"));
                    }
                }
                catch(Exception e)
                {
                    return (false, null, e.Message);
                }
            }

            /// <summary>
            /// There is no try/catch here, so transport and parse exceptions reach the caller. Only
            /// a null list from ParseList becomes a failed ServiceResult.
            /// </summary>
            public static async Task<ServiceResult<NTeamMatchDTO>> Search(int yearFrom, int yearTo, Gender gender, int teamType)
            {
                var service = new ServiceProxy<string>("GetNationalTeamMatches");
                var pp = new PostPayload();
                pp.AddItem("YearFrom", yearFrom);
                pp.AddItem("YearTo", yearTo);
                pp.AddItem("Gender", (int)gender);
                pp.AddItem("TeamType", teamType);
                var response = await service.Post(pp);
                Console.WriteLine(response);
                var list = NTeamMatchDTO.ParseList(response);
                return list != null ? new ServiceResult<NTeamMatchDTO>(list) : new ServiceResult<NTeamMatchDTO>(false, new ServiceResponseParseException());
            }

            /// <summary>
            /// Builds the same payload as Search against the same operation and adds two values
            /// read straight from the response XML.
            /// </summary>
            public static async Task<(List<NTeamMatchDTO> matches, string calMessage, string calUrl)> GetMatchesAndICal(int yearFrom, int yearTo, Gender gender, int teamType)
            {
                var service = new ServiceProxy<string>("GetNationalTeamMatches");
                var pp = new PostPayload();
                pp.AddItem("YearFrom", yearFrom);
                pp.AddItem("YearTo", yearTo);
                pp.AddItem("Gender", (int)gender);
                pp.AddItem("TeamType", teamType);
                var response = await service.Post(pp);
                // Namespaces are stripped so that the plain local names m_Item2 and m_Item3 match.
                // The response must contain both elements, because FirstOrDefault yields null when
                // one is missing and reading Value then throws; if an element repeats, only the
                // first is used.
                var root = XDocument.Parse(response).Root.StripNameSpaces();
                var fileName = root.Descendants("m_Item2").FirstOrDefault().Value;
                var fileContent = root.Descendants("m_Item3").FirstOrDefault().Value;
                Console.WriteLine(response);
                // The second tuple slot gets the m_Item2 text and the third the m_Item3 text. The
                // same response string is parsed again here for the match list, which may be null.
                return (NTeamMatchDTO.ParseList(response), fileName, fileContent);
            }

            /// <summary>
            /// A null from NTeamMatchDTO.Parse becomes a failed result, and exceptions from Post
            /// propagate unchanged.
            /// </summary>
            public static async Task<ServiceResult<NTeamMatchDTO>> GetMatch(int matchId)
            {
                var service = new ServiceProxy<string>("GetNationalTeamMatchInfo");
                var pp = new PostPayload();
                pp.AddItem("Match", matchId);
                var response = await service.Post(pp);
                Console.WriteLine(response);
                var o = NTeamMatchDTO.Parse(response);
                return o != null ? new ServiceResult<NTeamMatchDTO>(o) : new ServiceResult<NTeamMatchDTO>(false, new ServiceResponseParseException());
            }

            /// <summary>
            /// Follows the same pattern as GetMatch, keyed by "Player" instead of "Match".
            /// </summary>
            public static async Task<ServiceResult<NTeamPlayerDTO>> GetPlayer(int playerId)
            {
                var service = new ServiceProxy<string>("GetNationalTeamPlayerInfo");
                var pp = new PostPayload();
                pp.AddItem("Player", playerId);
                var response = await service.Post(pp);
                Console.WriteLine(response);
                var o = NTeamPlayerDTO.Parse(response);
                return o != null ? new ServiceResult<NTeamPlayerDTO>(o) : new ServiceResult<NTeamPlayerDTO>(false, new ServiceResponseParseException());
            }
        }
    }
}
