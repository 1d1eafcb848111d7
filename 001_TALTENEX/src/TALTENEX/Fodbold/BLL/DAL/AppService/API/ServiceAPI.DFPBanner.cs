using System;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class DFPBanner
        {
            /// <summary>
            /// Whether banners are shown (Value 1 shows them) and the ad publisher's id (Data). A
            /// failed call comes back as a DBReturnDTO that is no success.
            /// </summary>
            public static async Task<DBReturnDTO> ShowDFPBanner()
            {
                try
                {
                    var service = new ServiceProxy<string>("ShowDFPBanner");
                    var response = await service.Get();
                    return service.ResponseOK
                        ? DBReturnDTO.FromResponse(response)
                        : DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
        }
    }
}
