/*
 * Holds match calls to two kinds of back end. The older methods name only a service method, send
 * positional request parameters or a PostPayload, and read an XML or text reply. The newer ones
 * route through ApiMethod to Lib.TaltenexWebApi with named query strings and typed parsing.
 * GetMatchWithPerson, GetMatchContacts, GetMatchCheckApp and UpdateMatchResult catch every
 * exception and wrap it in their result. GetMatch, GetMatchExtended, HasTeamCardAccess and
 * HasLiveScoreAccess have no try block, so request and parse exceptions reach the caller, while a
 * reply that does not parse becomes a ServiceResponseException result.
 */
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.LiveMatch;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class Match
    {
        /// <summary>
        /// Fetches one match as seen by a person. The result holds either the match, a
        /// ServiceNullResponseException when no real match came back, or the caught exception.
        /// </summary>
        public static async Task<ServiceResult<MatchDTO>> GetMatchWithPerson(int matchId, long personId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchWithPerson");
                service.AddRequestParameter(matchId);
                service.AddRequestParameter(0);
                service.AddRequestParameter(personId);

                var res = await service.Get();
                Console.WriteLine(res);

                var document = XDocument.Parse(res);
                document.Root.StripNameSpaces();
                var match = new MatchDTO(res);

                // Only a positive Id counts as a found match; an Id of 0 or below is returned as a
                // null-response failure.
                if (match.Id.ToInt() > 0)
                    return new ServiceResult<MatchDTO>(match);

                return new ServiceResult<MatchDTO>(new ServiceNullResponseException());
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchDTO>(ex);
            }
        }

        /// <summary>
        /// Posts the match, pool, row, both teams and the stadium to GetRefMatchContact, then
        /// builds the contact list from the XML root with MatchContactDTO.GetList. isRefMatch is
        /// sent as ShowRefContact and defaults to false.
        /// </summary>
        public static async Task<ServiceResult<MatchContactDTO>> GetMatchContacts(int matchId, int poolId, int rowId,
            int homeTeamId, int awayTeamId, int stadiumId, bool isRefMatch = false)
        {
            try
            {
                var service = new ServiceProxy<string>("GetRefMatchContact");

                var payload = new PostPayload();
                payload.AddItem("Match", matchId);
                payload.AddItem("Pool", poolId);
                payload.AddItem("Row", rowId);
                payload.AddItem("HomeTeam", homeTeamId);
                payload.AddItem("AwayTeam", awayTeamId);
                payload.AddItem("Stadium", stadiumId);
                payload.AddItem("ShowRefContact", isRefMatch);

                var res = await service.Post(payload);
                Console.WriteLine(res);

                var document = XDocument.Parse(res);
                var root = document.Root.StripNameSpaces();

                return new ServiceResult<MatchContactDTO>(MatchContactDTO.GetList(root));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchContactDTO>(ex);
            }
        }

        /// <summary>
        /// Separates an HTTP failure from a reply: when ResponseOK holds, the body is read by
        /// FromResponse, and otherwise the result is built from the proxy's ResponseMessage.
        /// </summary>
        public static async Task<DBReturnDTO> GetMatchCheckApp(int matchId, int deviceId, int userId)
        {
            try
            {
                var service = new ServiceProxy<string>("GetMatchCheckApp");
                service.AddRequestParameter(matchId);
                service.AddRequestParameter(deviceId);
                service.AddRequestParameter(userId);

                var res = await service.Get();
                Console.WriteLine(res);

                if (service.ResponseOK)
                {
                    return DBReturnDTO.FromResponse(res);
                }

                return DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
            }
            catch (Exception e)
            {
                return DBReturnDTO.FromException(e);
            }
        }

        /// <summary>
        /// Fetches one match as the FDK Match type. The name is written out in full because inside
        /// this class a bare Match would mean the enclosing ServiceAPI.Match class.
        /// </summary>
        public static async Task<ServiceResult<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Match>> GetMatch(int matchId, int poolId)
        {
            var service = new ServiceProxy<string>(ApiMethod($"{nameof(Match)}", "GetMatch"),
                Lib.TaltenexWebApi);
            service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
            service.AddQueryStringParameter("matchId", matchId);
            service.AddQueryStringParameter("poolId", poolId);

            var res = await service.Get();
            var parsedRes =
                new ServiceResult<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Match>(
                    service.ParseResponse<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Match>(res!));

            // An unparsed reply is swapped for a result holding a new ServiceResponseException, so
            // the parse result itself is discarded and callers meet one failure shape.
            return parsedRes.Parsed ? parsedRes : new ServiceResult<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Match>(new ServiceResponseException());
        }
        

        /// <summary>
        /// Follows the same route and parameter pattern as GetMatch, but the MatchExtended type
        /// argument is nullable, so a parsed result may still hold null.
        /// </summary>
        public static async Task<ServiceResult<MatchExtended?>> GetMatchExtended(int matchId, int poolId)
        {
            var service = new ServiceProxy<string>(ApiMethod($"{nameof(Match)}", "GetMatchExtended"),
                Lib.TaltenexWebApi);
            service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
            service.AddQueryStringParameter("matchId", matchId);
            service.AddQueryStringParameter("poolId", poolId);

            var res = await service.Get();
            var parsedRes =
                new ServiceResult<MatchExtended?>(
                    service.ParseResponse<MatchExtended?>(res!));

            return parsedRes.Parsed ? parsedRes : new ServiceResult<MatchExtended?>(new ServiceResponseException());
        }

        /// <summary>
        /// Asks the service about a person's team card assignment for a match and returns it as a
        /// MatchAssignment. HasLiveScoreAccess below differs only in its route name.
        /// </summary>
        public static async Task<ServiceResult<MatchAssignment>> HasTeamCardAccess(
            int matchId,
            int poolId,
            long personId)
        {
            var service = new ServiceProxy<string>(ApiMethod($"{nameof(Match)}", "HasTeamCardAccess"),
                Lib.TaltenexWebApi);
            service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
            service.AddQueryStringParameter("matchId", matchId);
            service.AddQueryStringParameter("poolId", poolId);
            service.AddQueryStringParameter("personId", personId);

            var res = await service.Get();
            var parsedRes =
                new ServiceResult<MatchAssignment>(
                    service.ParseResponse<MatchAssignment>(res!));

            return parsedRes.Parsed ? parsedRes : new ServiceResult<MatchAssignment>(new ServiceResponseException());
        }

        /// <summary>
        /// Has the same shape as HasTeamCardAccess, against the HasLiveScoreAccess route. Like the
        /// other ApiMethod calls here, a failing request throws to the caller.
        /// </summary>
        public static async Task<ServiceResult<MatchAssignment>> HasLiveScoreAccess(
            int matchId,
            int poolId,
            long personId)
        {
            var service = new ServiceProxy<string>(ApiMethod($"{nameof(Match)}", "HasLiveScoreAccess"),
                Lib.TaltenexWebApi);
            service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
            service.AddQueryStringParameter("matchId", matchId);
            service.AddQueryStringParameter("poolId", poolId);
            service.AddQueryStringParameter("personId", personId);

            var res = await service.Get();
            var parsedRes =
                new ServiceResult<MatchAssignment>(
                    service.ParseResponse<MatchAssignment>(res!));

            return parsedRes.Parsed ? parsedRes : new ServiceResult<MatchAssignment>(new ServiceResponseException());
        }

        /// <summary>
        /// Posts a match score. The device id and LocalUser.UserID are read when the payload is
        /// built rather than taken from parameters.
        /// </summary>
        public static async Task<ServiceResult<DBReturnDTO>> UpdateMatchResult(int matchId, int poolId, int homeScore,
            int awayScore, int? penaltyHomeScore = null, int? penaltyAwayScore = null)
        {
            try
            {
                var method = new ServiceProxy<string>("UpdateMatchResult");

                var payload = new PostPayload();
                payload.AddItem("Match", matchId);
                payload.AddItem("Pool", poolId);
                payload.AddItem("HomeScore", homeScore);
                payload.AddItem("AwayScore", awayScore);
                payload.AddItem("Device",
                    Lib.AppResources.GetDeviceID());
                payload.AddItem("User",
                    TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalUser.UserID);

                // Penalty scores are added only when given. For example, 2-2 with penalties 4-3
                // sends both penalty keys, while 1-0 sends neither.
                if (penaltyHomeScore.HasValue)
                {
                    payload.AddItem("PenaltyHomeScore", penaltyHomeScore.Value);
                }

                if (penaltyAwayScore.HasValue)
                {
                    payload.AddItem("PenaltyAwayScore", penaltyAwayScore.Value);
                }

                var res = await method.Post(payload);
                Console.WriteLine(res);

                // The reply text goes straight into a DBReturnDTO. Parsed on the wrapper then
                // decides whether it is kept or replaced by FromParseException.
                var parsedRes = new ServiceResult<DBReturnDTO>(
                    new DBReturnDTO(res));

                return parsedRes.Parsed ? parsedRes : new ServiceResult<DBReturnDTO>(DBReturnDTO.FromParseException());
            }
            catch (Exception e)
            {
                // The exception is wrapped first in a DBReturnDTO and then in a ServiceResult, so
                // failures carry the same outer shape as a success.
                return new ServiceResult<DBReturnDTO>(DBReturnDTO.FromException(e));
            }
        }
    } // End class
} // End partial class
