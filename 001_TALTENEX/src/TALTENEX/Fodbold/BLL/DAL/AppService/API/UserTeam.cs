/*
 * Loads the teams linked to a user from the web API with a GET. It sends the device ID, the user
 * id and whether to include archived teams, which is true unless withArchived is false. A parsed
 * list comes back in its ServiceResult, and an unparsed one becomes a ServiceResult built from a
 * ServiceResponseException.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class UserTeam
    {
        /// <summary>
        /// Returns a list of UserTeam DTOs from the service
        /// </summary>
        public static async Task<ServiceResult<Fodbold.BLL.DAL.AppService.DTO.FDK.UserTeam>> GetListUserTeam(int userId, bool withArchived = true)
        {
            // This method has no try/catch, so exceptions from the proxy or the device lookup
            // reach the caller. The route is under User, not UserTeam.
            var service = new ServiceProxy<string>(ApiMethod("User", "GetListUserTeam"), Lib.TaltenexWebApi);
            service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
            service.AddQueryStringParameter("userId", userId);
            service.AddQueryStringParameter("withArchived", withArchived);

            var responseBody = await service.Get();

            var serviceResult = new ServiceResult<Fodbold.BLL.DAL.AppService.DTO.FDK.UserTeam>(
                service.ParseResponse<List<Fodbold.BLL.DAL.AppService.DTO.FDK.UserTeam>>(responseBody)
            );

            return (serviceResult.Parsed) ? serviceResult : new ServiceResult<Fodbold.BLL.DAL.AppService.DTO.FDK.UserTeam>(new ServiceResponseException());
        }
    }
}
