/*
 * Loads the local person's wallet cards by posting that person's ID to the "GetWalletCardList"
 * service method, with the platform and app version in the query string. Returns the parsed list,
 * or null if anything throws.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class Wallet
        {
            public static async Task<List<WalletCardDTO>> GetWalletCardList()
            {
                try
                {
                    // The platform enum is sent as its integer value. A null app version is passed
                    // on as null by the null-conditional rather than throwing.
                    ServiceProxy<string> service = new ServiceProxy<string>("GetWalletCardList");

                    // Params

                    // Platform
                    service.AddQueryStringParameter("platformId", (int)Global.AppPlatform);

                    // AppVersion
                    service.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());

                    // Payload
                    PostPayload payload = new PostPayload();

                    // Payload Person
                    payload.AddItem("Person", AuthorizationUtils.LocalPerson.ID);

                    // Response
                    string response = await service.Post(payload);

                    // If LocalPerson is null, reading its ID throws before the post, and the catch
                    // below returns null without sending anything.
                    return WalletCardDTO.ParseList(response);
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
