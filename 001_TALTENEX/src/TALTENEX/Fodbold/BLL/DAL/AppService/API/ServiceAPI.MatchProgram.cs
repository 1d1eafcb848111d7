/*
 * Fetches match programs from the Taltenex web API's Match endpoints, with one method per way of
 * selecting matches: by pool, by team within a pool, by stadium and date range, by user and date
 * range, by location, by live-score user, and matches currently live. Each method builds a
 * ServiceProxy for its endpoint, adds query-string parameters, awaits a GET, parses the body as a
 * list of that method's DTO type and wraps it in a ServiceResult. The methods share no state.
 * Optional filters are added only when they pass a check and are otherwise left out of the query
 * string. When parsing fails, the caller gets a ServiceResult holding a new
 * ServiceResponseException.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class MatchProgram
        {
            public static async Task<ServiceResult<MatchProgramDTO>> GetMatchProgramPool(int poolId)
            {
                // The endpoint address comes from ApiMethod with the Match controller name and the
                // base address in Lib.TaltenexWebApi. The device ID and pool ID are then appended
                // as query parameters.
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramPool"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("poolId", poolId);

                string response = await service.Get();

                // The body is parsed as a list of DTOs and that parse result goes into the
                // ServiceResult constructor. The Parsed flag on the wrapped result decides which
                // value the method returns.
                ServiceResult<MatchProgramDTO> result = new ServiceResult<MatchProgramDTO>(service.ParseResponse<List<MatchProgramDTO>>(response));

                // On a failed parse, the wrapped result is discarded and replaced by one holding a
                // fresh ServiceResponseException.
                return result.Parsed ? result : new ServiceResult<MatchProgramDTO>(new ServiceResponseException());
            }
            public static async Task<ServiceResult<MatchProgramDTO>> GetMatchProgramTeam(int teamId, int poolId)
            {
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramTeam"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // teamId comes first in the signature, but poolId is added to the query string
                // before teamId.
                service.AddQueryStringParameter("poolId", poolId);
                service.AddQueryStringParameter("teamId", teamId);

                string response = await service.Get();

                ServiceResult<MatchProgramDTO> result = new ServiceResult<MatchProgramDTO>(service.ParseResponse<List<MatchProgramDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramDTO>(new ServiceResponseException());
            }
            public static async Task<ServiceResult<MatchProgramExtendedDTO>> GetMatchProgramStadium(int stadiumId, long dateFrom, long dateTo)
            {
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramStadium"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("stadiumId", stadiumId);
                // dateFrom and dateTo are sent unchanged as startDate and endDate. No conversion
                // or range check happens here.
                service.AddQueryStringParameter("startDate", dateFrom);
                service.AddQueryStringParameter("endDate", dateTo);

                string response = await service.Get();

                ServiceResult<MatchProgramExtendedDTO> result = new ServiceResult<MatchProgramExtendedDTO>(service.ParseResponse<List<MatchProgramExtendedDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramExtendedDTO>(new ServiceResponseException());
            }
            public static async Task<ServiceResult<MatchProgramExtendedDTO>> GetMatchProgramUser(int userId, long dateFrom, long dateTo, int? type)
            {
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("startDate", dateFrom);
                service.AddQueryStringParameter("endDate", dateTo);
                // type is a nullable int, so this lifted comparison is false for null as well as
                // for zero and negatives. For example, type = 0 or null leaves the parameter out,
                // while type = 2 sends type=2.
                if (type > 0)
                    service.AddQueryStringParameter("type", type);

                string response = await service.Get();

                ServiceResult<MatchProgramExtendedDTO> result = new ServiceResult<MatchProgramExtendedDTO>(service.ParseResponse<List<MatchProgramExtendedDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramExtendedDTO>(new ServiceResponseException());
            }
            /// <summary>
            /// latitude, longitude, days and distance are always sent. The four nullable filters
            /// default to null and are each added only when they have a value.
            /// </summary>
            public static async Task<ServiceResult<MatchProgramExtendedDTO>> GetMatchProgramLocation(decimal latitude, decimal longitude, int days, int distance, int? divisionGroup = null, int? gender = null, int? tournamentTypeCategory = null, int? userId = null)
            {
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramLocation"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // decimal.ToString() follows the current culture, which may use a comma as the
                // decimal separator. For example, 55.6761 formats as "55,6761" under such a
                // culture, and Replace turns it back into "55.6761" so the query carries a dot.
                service.AddQueryStringParameter("latitude", latitude.ToString().Replace(",", "."));
                service.AddQueryStringParameter("longitude", longitude.ToString().Replace(",", "."));
                service.AddQueryStringParameter("days", days);
                service.AddQueryStringParameter("distance", distance);
                if (divisionGroup.HasValue)
                    service.AddQueryStringParameter("divisionGroup", divisionGroup);
                if (gender.HasValue)
                    service.AddQueryStringParameter("gender", gender);
                if (tournamentTypeCategory.HasValue)
                    service.AddQueryStringParameter("tournamentTypeCategory", tournamentTypeCategory);
                if (userId.HasValue)
                    service.AddQueryStringParameter("userId", userId);

                string response = await service.Get();

                ServiceResult<MatchProgramExtendedDTO> result = new ServiceResult<MatchProgramExtendedDTO>(service.ParseResponse<List<MatchProgramExtendedDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramExtendedDTO>(new ServiceResponseException());
            }
            public static async Task<ServiceResult<MatchProgramLiveScoreDTO>> GetMatchProgramLiveScoreUser(int userId)
            {
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramLiveScoreUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("userId", userId);

                string response = await service.Get();

                // This method uses its own DTO type, MatchProgramLiveScoreDTO, but keeps the same
                // parse-or-exception pattern.
                ServiceResult<MatchProgramLiveScoreDTO> result = new ServiceResult<MatchProgramLiveScoreDTO>(service.ParseResponse<List<MatchProgramLiveScoreDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramLiveScoreDTO>(new ServiceResponseException());
            }
            public static async Task<ServiceResult<MatchProgramExtendedDTO>> GetMatchProgramIsLive(int? union = null, int? division = null, int? gender = null, string clubName = null, int? userId = null)
            {
                // Unlike the other methods here, no deviceId is added. Every parameter is an
                // optional filter, so a call with all defaults adds no query-string parameters.
                var service = new ServiceProxy<string>(ServiceAPI.ApiMethod("Match", "GetMatchProgramIsLive"), Lib.TaltenexWebApi);
                if (union.HasValue)
                    service.AddQueryStringParameter("union", union);
                if (division.HasValue)
                    service.AddQueryStringParameter("division", division);
                // Gender is sent only when it is non-negative: null and -1 are left out, while 0
                // is sent as gender=0.
                if (gender.HasValue && gender.Value >= 0)
                    service.AddQueryStringParameter("gender", gender);
                // clubName is sent only when the HasVisibleCharacters check passes.
                if (clubName.HasVisibleCharacters())
                    service.AddQueryStringParameter("clubName", clubName);
                if (userId.HasValue)
                    service.AddQueryStringParameter("userId", userId);

                string response = await service.Get();

                ServiceResult<MatchProgramExtendedDTO> result = new ServiceResult<MatchProgramExtendedDTO>(service.ParseResponse<List<MatchProgramExtendedDTO>>(response));

                return result.Parsed ? result : new ServiceResult<MatchProgramExtendedDTO>(new ServiceResponseException());
            }
        }
    }
}
