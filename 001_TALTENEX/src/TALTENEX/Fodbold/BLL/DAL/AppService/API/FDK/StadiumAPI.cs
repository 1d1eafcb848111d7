/*
 * Fetches stadium data from the web API's Stadium controller. Each method builds the endpoint
 * path, adds its ids and the device ID as query-string parameters, sends a GET through
 * ServiceProxy and parses the JSON into a list. Any exception along the way is caught and turned
 * into a null result, so callers must handle null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public static class StadiumAPI
    {
        static readonly string controllerName = "Stadium";

        static string ApiMethod(string methodName)
        {
            // For example, ApiMethod("GetListByClub") returns "Stadium/GetListByClub".
            return $"{controllerName}/{methodName}";
        }

        public static async Task<List<StadiumBaseModel>> GetListByClub(int clubId)
        {
            try
            {
                // nameof ties the endpoint to the C# method name, so renaming the method also
                // changes the URL it requests.
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetListByClub)), Lib.TaltenexWebApi);

                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json = await service.Get();
                return service.ParseResponse<List<StadiumBaseModel>>(json);
            }
            catch
            { 
                // A failed request or parse yields null rather than an empty list.
                return null;
            }
        }

        public static async Task<List<KOField>> GetListKOFieldsByStadiumClub(int stadiumId, int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetListKOFieldsByStadiumClub)), Lib.TaltenexWebApi);

                service.AddQueryStringParameter("stadiumId", stadiumId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json = await service.Get();
                return service.ParseResponse<List<KOField>>(json);
            }
            catch
            {
                return null;
            }
        }
    }
}
