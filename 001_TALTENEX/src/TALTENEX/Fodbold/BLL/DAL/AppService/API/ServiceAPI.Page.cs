/*
 * Fetches per-page data from the web API: the header for a named page, in two overloads, and the
 * list of ads for a page. Both header overloads always send the device ID and page name. They add
 * PersonId and each context ID only when it holds a value, so zero or Guid.Empty means "not in
 * this context" and the key is left out. The first overload identifies team and club by integer
 * IDs, while the second sends KOTeamId and a Guid KOClubId to the same API method. A parse failure
 * becomes a ServiceResult that holds a ServiceResponseException.
 */
using System;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        /// <summary>
        /// Holds static methods only, with no shared state between calls.
        /// </summary>
        public static class Page
        {
            /// <summary>
            /// Example: with teamId 12, every other ID 0 and a signed-in person whose ID is above
            /// zero, the request carries DeviceId, PageName, PersonId and TeamId=12 only.
            /// </summary>
            public static async Task<ServiceResult<PageHeaderDTO>> GetPageHeader(string pageName, int teamId, int poolId, int clubId, int matchId)
            {
                var service = new ServiceProxy<string>(ApiMethod("Page", "GetPageHeader"), Lib.TaltenexWebApi)
                                    .AddQueryStringParameter("DeviceId", Lib.AppResources.GetDevice().ID)
                                    .AddQueryStringParameter("PageName", pageName);
                // Negative IDs are left out as well, because each check tests for a value strictly
                // greater than zero.
                if (Lib.AppResources.GetCurrentPersonID() > 0)
                {
                    service.AddQueryStringParameter("PersonId", Lib.AppResources.GetCurrentPersonID());
                }
                if (teamId > 0)
                {
                    service.AddQueryStringParameter("TeamId", teamId);
                }
                if (poolId > 0)
                {
                    service.AddQueryStringParameter("PoolId", poolId);
                }
                if (clubId > 0)
                {
                    service.AddQueryStringParameter("ClubId", clubId);
                }
                if (matchId > 0)
                {
                    service.AddQueryStringParameter("MatchId", matchId);
                }
                var response = await service.Get();
                var result = new ServiceResult<PageHeaderDTO>(service.ParseResponse<PageHeaderDTO>(response));
                return result.Parsed ? result : new ServiceResult<PageHeaderDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// The overload is chosen by the type of the fourth argument: an int selects ClubId,
            /// and a Guid selects this KO variant.
            /// </summary>
            public static async Task<ServiceResult<PageHeaderDTO>> GetPageHeader(string pageName, int koTeamId, int poolId, Guid koClubId, int matchId)
            {
                var service = new ServiceProxy<string>(ApiMethod("Page", "GetPageHeader"), Lib.TaltenexWebApi)
                                    .AddQueryStringParameter("DeviceId", Lib.AppResources.GetDevice().ID)
                                    .AddQueryStringParameter("PageName", pageName);
                if (Lib.AppResources.GetCurrentPersonID() > 0)
                {
                    service.AddQueryStringParameter("PersonId", Lib.AppResources.GetCurrentPersonID());
                }
                if (koTeamId > 0)
                {
                    service.AddQueryStringParameter("KOTeamId", koTeamId);
                }
                if (poolId > 0)
                {
                    service.AddQueryStringParameter("PoolId", poolId);
                }
                if (koClubId != Guid.Empty)
                {
                    // The Guid is sent in the default string form that Guid.ToString() produces.
                    service.AddQueryStringParameter("KOClubId", koClubId.ToString());
                }
                if (matchId > 0)
                {
                    service.AddQueryStringParameter("MatchId", matchId);
                }
                var response = await service.Get();
                var result = new ServiceResult<PageHeaderDTO>(service.ParseResponse<PageHeaderDTO>(response));
                return result.Parsed ? result : new ServiceResult<PageHeaderDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// The ads query sends lower-case "pagename" plus deviceId. Null is returned on a parse
            /// failure and on any exception alike.
            /// </summary>
            public static async Task<List<PageAdsModel>> GetListPageAds(string pageName)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Page", "GetListPageAds"), Lib.TaltenexWebApi)
                        .AddQueryStringParameter("pagename", pageName)
                        .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                    var result = await service.Get();
                    var serviceResult = new ServiceResult<PageAdsModel>(service.ParseResponse<List<PageAdsModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

        }
    }
}
