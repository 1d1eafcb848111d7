/*
 * Fetches a club's team assignments from the web API. A proxy is built for the
 * Team/GetListTeamAssignment route, given clubId and the current device's ID as query parameters,
 * and the response text is parsed into a list of Assignment.
 */
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.ZALRAVIK
{
    public static class TeamAPI
    {
        static string controllerName = "Team";
        /// <summary>
        /// Joins controller and method with a slash, e.g. "GetListTeamAssignment" becomes
        /// "Team/GetListTeamAssignment".
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }
        public static async Task<List<Assignment>> GetListTeamAssignment(Int32 clubId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("GetListTeamAssignment"), Lib.TaltenexWebApi);

                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var responseString = await service.Get();

                return service.ParseResponse<List<Assignment>>(responseString);
            }
            catch
            {
                // Any exception from building, sending or parsing ends here, so a null result
                // carries no cause.
                return null;
            }
        }
    }
}
