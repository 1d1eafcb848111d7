/*
 * Fetches union data from the web API with GET requests, either one union by id or the list
 * returned by GetListUnionContact. Each call builds a ServiceProxy for the named API method and
 * adds the device ID as a query parameter. It then awaits the response body and wraps the parsed
 * result in a ServiceResult. An exception or a result whose Parsed flag is false both become null,
 * so callers cannot tell a failed request from an unparsed response.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.User;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class Union
    {
        public static async Task<UnionModel> GetUnion(int id)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("Union", "GetUnion"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("id", id);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var responseBody = await service.Get();

                var serviceResult = new ServiceResult<UnionModel>(service.ParseResponse<UnionModel>(responseBody));
                return (serviceResult.Parsed) ? serviceResult.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }

        public static async Task<List<UnionModel>> GetListUnionContact()
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("Union", "GetListUnionContact"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var responseBody = await service.Get();

                // ServiceResult is typed on the element UnionModel while the body is parsed as a
                // List, and ListOrDefault hands that list back.
                var serviceResult = new ServiceResult<UnionModel>(service.ParseResponse<List<UnionModel>>(responseBody));
                return (serviceResult.Parsed) ? serviceResult.ListOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
    }

}
