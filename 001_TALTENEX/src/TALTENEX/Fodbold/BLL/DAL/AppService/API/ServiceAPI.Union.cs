/*
 * Fetches the list of unions from Union/GetListUnion, sending only the device ID. Returns the
 * parsed list, or null when parsing fails or any exception is thrown.
 */
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class Union
    {
        /// <summary>
        /// The body is read as List&lt;UnionBaseModel&gt; and wrapped in
        /// ServiceResult&lt;UnionBaseModel&gt;. ListOrDefault is returned only when Parsed is true.
        /// </summary>
        public static async Task<List<UnionBaseModel>?> GetListUnion()
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("Union", "GetListUnion"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<UnionBaseModel>(service.ParseResponse<List<UnionBaseModel>>(data));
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
