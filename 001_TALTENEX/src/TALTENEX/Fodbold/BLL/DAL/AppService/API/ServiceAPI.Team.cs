/*
 * Groups team-related remote reads: statistics, player and contact lists, team info, and the
 * club's teams and assignments. Older endpoints are addressed by name with positional request
 * parameters or a posted PostPayload. The club, KO team and assignment calls use controller/method
 * paths on Lib.TaltenexWebApi with query-string values that include the device ID. Every method
 * catches all exceptions and returns null, and the ones that check Parsed also return null when
 * parsing fails.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{

    public static class Team
    {
        /// <summary>
        /// Type is posted unless type is -1, and Person is posted only when personId is positive
        /// and type is not 0. With the defaults (personId 0, type 0) the payload is Team, Pool and
        /// Type=0. With personId 7 and type 2 it adds Type=2 and Person=7. With personId 7 and type
        /// -1 it omits Type but still sends Person=7, since -1 is not 0.
        /// </summary>
        public static async Task<TeamStatisticsDTO?> GetTeamStatistics(int teamId, int poolId, long personId = 0, int type = 0)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetTeamStatistics");

                PostPayload pl = new PostPayload();
                pl.AddItem("Team", teamId);
                pl.AddItem("Pool", poolId);
                if (type != -1)
                    pl.AddItem("Type", type);

                if (personId > 0 && type != 0)
                    pl.AddItem("Person", personId);

                string data = await service.Post(pl);

                Console.WriteLine(data);

                var result = TeamStatisticsDTO.Parse(data);
                if (result.Parsed)
                    return result.Single;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The body goes straight to PersonTeamsStatisticsDTO.ParseList, so on a bad response the
        /// caller gets whatever that parser returns; only exceptions are mapped to null here.
        /// </summary>
        public static async Task<List<PersonTeamsStatisticsDTO>?> GetPersonTeamsStatistics(long personId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetPersonTeamsStatistics");

                PostPayload pl = new PostPayload();
                pl.AddItem("Person", personId);

                string data = await service.Post(pl);

                Console.WriteLine(data);

                return PersonTeamsStatisticsDTO.ParseList(data);
            }
            catch
            {
                return null;
            }
        }





        /// <summary>
        /// teamId and poolId are added as request parameters in that order. The parsed list is
        /// returned without a Parsed check.
        /// </summary>
        public static async Task<List<PlayerStatisticsDTO>?> GetPlayerStatistics(int teamId, int poolId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetPlayerStatistics");
                service.AddRequestParameter(teamId);
                service.AddRequestParameter(poolId);

                string data = await service.Get();

                Console.WriteLine(data);

                return PlayerStatisticsDTO.ParseList(data);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the single parsed TeamInfoDTO, or null when parsing fails or the call throws.
        /// </summary>
        public static async Task<TeamInfoDTO?> GetTeamInfo(int teamId, int poolId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetTeamInfo");
                service.AddRequestParameter(teamId);
                service.AddRequestParameter(poolId);

                string data = await service.Get();

                Console.WriteLine(data);

                var result = TeamInfoDTO.Parse(data);
                if (result.Parsed)
                    return result.Single;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Like GetPlayerStatistics, returns the parser's output directly and maps only exceptions
        /// to null.
        /// </summary>
        public static async Task<List<TeamContactDTO>?> GetTeamContacts(int teamId, int poolId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>("GetTeamContacts");
                service.AddRequestParameter(teamId);
                service.AddRequestParameter(poolId);

                string data = await service.Get();

                Console.WriteLine(data);

                return TeamContactDTO.ParseList(data);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The body is deserialized as List&lt;KOTeam&gt; and wrapped in
        /// ServiceResult&lt;KOTeam&gt;. ListOrDefault is returned only when Parsed is true, and
        /// null otherwise.
        /// </summary>
        public static async Task<List<KOTeam>?> GetListTeamsByClub(Guid clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Team", "GetListTeamsByClub"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<KOTeam>(service.ParseResponse<List<KOTeam>>(data));
                if (result.Parsed)

                    return result.ListOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches one team by id within the club. The wrapped result's SingleOrDefault is returned
        /// after a successful parse, otherwise null.
        /// </summary>
        public static async Task<KOTeam?> GetKOTeam(int id, Guid clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Team", "GetKOTeam"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("id", id);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<KOTeam>(service.ParseResponse<KOTeam>(data));
                if (result.Parsed)

                    return result.SingleOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Here the club is identified by an int rather than the Guid used by GetListTeamsByClub.
        /// The list is returned the same way, with null on a parse failure or exception.
        /// </summary>
        public static async Task<List<Assignment>?> GetListTeamAssignment(int clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Team", "GetListTeamAssignment"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<Assignment>(service.ParseResponse<List<Assignment>>(data));
                if (result.Parsed)

                    return result.ListOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }


    }
}
