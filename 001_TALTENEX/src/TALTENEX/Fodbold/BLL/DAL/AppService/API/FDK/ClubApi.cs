/*
 * Reads club data from the web API's Club controller: clubs in a union, one KO club by GUID, a
 * club's cooperation list, and a club's KO departments or teams for a sport. Each method builds a
 * "Club/<method>" route, adds query parameters with lowercase keys, sends a GET and returns the
 * parsed DTO directly. Any exception is swallowed and null is returned, so callers get no error
 * details and must check for null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public static class ClubAPI
    {
        /// <summary>
        /// Every route in this class is built from this value. It is not readonly, so changing it
        /// redirects all of them.
        /// </summary>
        private static string controllerName = "Club";

        private static string ApiMethod(string methodName)
        {
            // For example, "GetKOClub" becomes "Club/GetKOClub".
            return $"{controllerName}/{methodName}";
        }

        public static async Task<List<ClubModel>> GetListByUnion(int unionId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetListByUnion"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"unionId", unionId);
                // Only GetListByUnion and GetKOClub send the device ID. The three lookups further
                // down omit it.
                service.AddQueryStringParameter(@"deviceId", Lib.AppResources.GetDevice().ID);
                string responseString = await service.Get();

                return service.ParseResponse<List<ClubModel>>(responseString);
            }
            catch
            {
                // The bare catch drops the exception. A network error, a parse failure and a
                // failure to read the device ID all come back as the same null.
                return null;
            }
        }

        public static async Task<KOClub> GetKOClub(Guid clubGuid)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetKOClub"), Lib.TaltenexWebApi);
                // The Guid argument is sent under the key "clubId", the same key the later methods
                // use for their Guid clubId.
                service.AddQueryStringParameter(@"clubId", clubGuid);
                service.AddQueryStringParameter(@"deviceId", Lib.AppResources.GetDevice().ID);
                string responseString = await service.Get();

                return service.ParseResponse<KOClub>(responseString);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets club cooperation list (for single club cooperation tournament) for Draw.
        /// The result is a mix of list of clubs, and list of club teams (encoded as squads)
        /// </summary>
        /// <returns>List of ClubModel</returns>
        public static async Task<List<ClubModel>> GetClubCoopList(Guid clubId, int teamId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetClubCoopList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"clubId", clubId);
                // Unlike the other methods, this one adds a team ID next to the club GUID, and no
                // device ID.
                service.AddQueryStringParameter(@"teamId", teamId);
                string responseString = await service.Get();

                return service.ParseResponse<List<ClubModel>>(responseString);
            }
            catch
            {
                return null;
            }
        }

         public static async Task<List<KOClubDepartment>> GetKOClubDepartmentList(Guid clubId, int sportId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetKOClubDepartmentList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"clubId", clubId);
                // GetKOClubDepartmentList and GetKOClubTeamList send identical parameters. They
                // differ only in route and result type.
                service.AddQueryStringParameter(@"sportId", sportId);
                string responseString = await service.Get();

                return service.ParseResponse<List<KOClubDepartment>>(responseString);
            }
            catch
            {
                return null;
            }
        }

        public static async Task<List<KOClubTeam>> GetKOClubTeamList(Guid clubId, int sportId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetKOClubTeamList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter(@"clubId", clubId);
                service.AddQueryStringParameter(@"sportId", sportId);
                string responseString = await service.Get();

                return service.ParseResponse<List<KOClubTeam>>(responseString);
            }
            catch
            {
                return null;
            }
        }
    }
}
