/*
 * Fetches the list of operation statuses from the web API's App controller and wraps it in a
 * Response. Any exception becomes an error Response instead of being thrown.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    /// <summary>
    /// AppAPI
    /// </summary>
    public class AppAPI
    {
        private static readonly string controllerName = "App";

        private static string ApiMethod(string methodName)
        {
            // Joins the controller and method into a relative route, so "GetOperationStatuses"
            // becomes "App/GetOperationStatuses".
            return $"{controllerName}/{methodName}";
        }

        /// <summary>
        /// GetOperationStatuses
        /// </summary>
        /// <returns>List of OperationStatus</returns>
        public static async Task<Response<List<OperationStatus>>> GetOperationStatuses()
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod(@"GetOperationStatuses"), Lib.TaltenexWebApi);
                string responseString = await service.Get();
                // No Parsed check is made here, unlike the PlayerBooking readers in BookingAPI, so
                // the parse result is wrapped as it comes.
                return new Response<List<OperationStatus>>(service.ParseResponse<List<OperationStatus>>(responseString));
            }
            catch (Exception ex)
            {
                return new Response<List<OperationStatus>>(ex);
            }
        }
    }
}
