/*
 * Asks the service whether a person may open the team card for a given match, pool and team. The
 * outcome comes back as a DBReturnDTO, and exceptions are caught rather than thrown.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class MatchTeamCard
        {
            public static async Task<DBReturnDTO> GetHasAccessToMatchTeamCard(int matchId, int poolId, int teamId, long personId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetHasAccessToMatchTeamCard");

                    PostPayload payload = new PostPayload();
                    payload.AddItem("Match", matchId);
                    payload.AddItem("Pool", poolId);
                    payload.AddItem("Team", teamId);
                    payload.AddItem("Person", personId);

                    // The request is a POST with named items Match, Pool, Team and Person. The raw
                    // reply is echoed to the console before parsing.
                    string response = await service.Post(payload);

                    Console.WriteLine(response);

                    DBReturnDTO result = DBReturnDTO.FromResponse(response);

                    if (result.Parsed)
                        return result;
                    // An unparsed reply is still returned, but with IsSuccess forced to false so
                    // it cannot read as success.
                    result.IsSuccess = false;
                    return result;
                }
                catch (Exception ex)
                {
                    // Any failure while posting or parsing is turned into a DBReturnDTO by
                    // FromException.
                    return DBReturnDTO.FromException(ex);
                }
            }
        }
    }
}
