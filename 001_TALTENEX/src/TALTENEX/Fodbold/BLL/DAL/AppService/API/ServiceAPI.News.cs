/*
 * Calls the news endpoints of the web API. Most methods combine ApiMethod("News", ...) with
 * Lib.TaltenexWebApi, append the device ID and, where needed, the current user ID as query-string
 * parameters, then send a GET or an empty-bodied POST and parse the reply into a ServiceResult.
 * When parsing fails, the unparsed result is dropped and replaced by one that holds a
 * ServiceResponseException. GetFeedList also reads the locally stored NewsFeedSubscription rows.
 * GetNewsUnionList and DeleteUnion use the named-operation form of ServiceProxy and catch every
 * exception instead of letting it reach the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.ErrorHandling;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static class News
        {
            /// <summary>
            /// The item is selected by taltenexId together with the device ID. Transport exceptions
            /// are not caught.
            /// </summary>
            public static async Task<ServiceResult<DTO.NewsItem>> Get(string taltenexId)
            {
                var service = new ServiceProxy<string>(ApiMethod("News", "Get"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID)
                    .AddQueryStringParameter("taltenexId", taltenexId);
                var response = await service.Get();
                var result = new ServiceResult<DTO.NewsItem>(service.ParseResponse<DTO.NewsItem>(response));
                // The parsed result is returned only when Parsed is true; otherwise a new result
                // that holds only a ServiceResponseException is returned.
                return result.Parsed ? result : new ServiceResult<DTO.NewsItem>(new ServiceResponseException());
            }

            public static async Task<ServiceResult<DTO.News>> GetList(string[] unionCodes)
            {
                var service = new ServiceProxy<string>(ApiMethod("News", "GetList"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // Adds one "union" parameter per code, in array order. A null array throws at this
                // foreach, and an empty one sends no union filter.
                foreach(var unionCode in unionCodes)
                {
                    service.AddQueryStringParameter("union", unionCode);
                }
                var response = await service.Get();
                var result = new ServiceResult<DTO.News>(service.ParseResponse<System.Collections.Generic.List<DTO.News>>(response));
                return result.Parsed ? result : new ServiceResult<DTO.News>(new ServiceResponseException());
            }

            /// <summary>
            /// All arguments are optional and each one is sent only when it has a value.
            /// </summary>
            public static async Task<ServiceResult<DTO.News>> GetFeedList(string[] unionCodes = null, decimal? latitude = null, decimal? longitude = null)
            {
                // In dev-debug builds, when neither coordinate is given, fixed coordinates are
                // filled in so that location-based results can be tried without a real location.
                // If only one coordinate is given, nothing is filled in.
                if (Global.IsDevDebug && latitude == null && longitude == null)
                {
                    latitude = 56.4500072133322m;
                    longitude = 9.40716323443633m;
                }

                // Stored subscriptions take priority: when any exist, their UnionId values replace
                // the unionCodes argument entirely. When none are stored, the argument is kept,
                // and a null argument sends no union filter.
                var subscriptions = NewsFeedSubscription.GetAll().ToList();
                if (subscriptions.NotNullAndAny())
                {
                    unionCodes = subscriptions.Select(x => x.UnionId).ToArray();
                }

                var service = new ServiceProxy<string>(ApiMethod("News", "GetFeedList"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // userId is sent only when the current user ID is above zero, so a request without
                // a signed-in user carries only the device ID.
                if (Lib.AppResources.GetCurrentUserID() > 0)
                {
                    service.AddQueryStringParameter("userId", Lib.AppResources.GetCurrentUserID());
                }
                if (latitude != null)
                {
                    service.AddQueryStringParameter("latitude", latitude.Value);
                }
                if (longitude != null)
                {
                    service.AddQueryStringParameter("longitude", longitude.Value);
                }
                if (unionCodes != null)
                {
                    foreach(var unionCode in unionCodes)
                    {
                        service.AddQueryStringParameter("union", unionCode);
                    }
                }
                var response = await service.Get();
                var result = new ServiceResult<DTO.News>(service.ParseResponse<System.Collections.Generic.List<DTO.News>>(response));
                return result.Parsed ? result : new ServiceResult<DTO.News>(new ServiceResponseException());
            }

            /// <summary>
            /// Unlike GetFeedList, this call sends userId unconditionally, even when the current
            /// user ID is zero.
            /// </summary>
            public static async Task<ServiceResult<FavoriteNews>> GetFavoriteList()
            {
                var service = new ServiceProxy<string>(ApiMethod("News", "GetFavoriteList"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("userId", Lib.AppResources.GetCurrentUserID())
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<FavoriteNews>(service.ParseResponse<System.Collections.Generic.List<FavoriteNews>>(response));
                return result.Parsed ? result : new ServiceResult<FavoriteNews>(new ServiceResponseException());
            }

            public static async Task<ServiceResult<DBReturnDTO>> InsertUpdateFavorite(int unionId, bool? notification = null)
            {
                var service = new ServiceProxy<string>(ApiMethod("News", "InsertUpdateFavorite"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("unionId", unionId)
                    .AddQueryStringParameter("userId", Lib.AppResources.GetCurrentUserID())
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // When notification is null, the key is left out and the request carries only the
                // union, user and device IDs.
                if (notification != null)
                {
                    service.AddQueryStringParameter("notification", notification.Value);
                }

                // All arguments travel in the query string, and the POST body is empty.
                var response = await service.Post(PostPayload.Empty);
                var result = new ServiceResult<DBReturnDTO>(service.ParseResponse<DBReturnDTO>(response));
                return result.Parsed ? result : new ServiceResult<DBReturnDTO>(new ServiceResponseException());
            }
             
            /// <summary>
            /// Sends the same three identifying parameters as InsertUpdateFavorite, without a
            /// notification flag.
            /// </summary>
            public static async Task<ServiceResult<DBReturnDTO>> DeleteFavorite(int unionId)
            {             
                var service = new ServiceProxy<string>(ApiMethod("News", "DeleteFavorite"), Lib.TaltenexWebApi)
                    .AddQueryStringParameter("unionId", unionId)
                    .AddQueryStringParameter("userId", Lib.AppResources.GetCurrentUserID())
                    .AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var response = await service.Post(PostPayload.Empty);
                var result = new ServiceResult<DBReturnDTO>(service.ParseResponse<DBReturnDTO>(response));
                return result.Parsed ? result : new ServiceResult<DBReturnDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// Returns null both on a parse failure and on any exception, so callers cannot tell
            /// these cases apart. A non-null empty list means the reply parsed and contained no
            /// unions.
            /// </summary>
            public static async Task<System.Collections.Generic.List<NewsUnionDTO>> GetNewsUnionList()
            {
                try
                {
                    var service = new ServiceProxy<string>("GetNewsUnionList");

                    var result = await service.Post(PostPayload.Empty);
                    var serviceResult = NewsUnionDTO.ParseList(result);

                    return serviceResult.Parsed ? serviceResult.List : null;
                }
                catch
                {
                    return null;
                }
            }

            public static async Task<ServiceResult<DBReturnDTO>> DeleteUnion(string union)
            {
                try
                {
                    var service = new ServiceProxy<string>("DeleteOrderNews");
                    // Request parameters are positional: the device ID goes first and the union
                    // second, and swapping these lines changes what the service receives.
                    service.AddRequestParameter(Lib.AppResources.GetDeviceID().ToString());
                    service.AddRequestParameter(union);
                    var result = await service.Get();
                    // The parsed document is thrown away, so parsing serves only as a check. A
                    // reply that is not well-formed XML throws and ends in the catch as a failure;
                    // any reply that parses counts as success.
                    XDocument.Parse(result).Root.StripNameSpaces();

                    return new ServiceResult<DBReturnDTO>(new DBReturnDTO
                    {
                        IsSuccess = true
                    });
                }
                catch(Exception e)
                {
                    // The exception is kept in ErrorInfo instead of being rethrown.
                    return new ServiceResult<DBReturnDTO>(false, new ErrorInfo
                    {
                        Exception = e
                    });
                }
            }
        }
    }
}
