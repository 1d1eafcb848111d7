/*
 * Wraps the server's Menu controller so the app can read and change a user's menu list, favourites
 * and main menu item. Each method builds a route through ApiMethod, adds its arguments as
 * query-string parameters, and sends the call with a ServiceProxy against Lib.TaltenexWebApi. It
 * then parses the reply into the expected type. Menus that parse get their icon names rewritten by
 * MenuUtils before they are returned. Errors are never thrown to the caller: they come back as a
 * failed Response or ServiceResult, as DBReturnStatus.FromException, or as null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Utils;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{ 
    public class MenuAPI
    {
        /// <summary>
        /// Prefix shared by all seven routes in this class; changing it moves every call to another
        /// controller.
        /// </summary>
        private static string controllerName = "Menu";
        
        /// <summary>
        /// Builds the relative route, e.g. "GetMenuList" becomes "Menu/GetMenuList", resolved
        /// against Lib.TaltenexWebApi.
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }

        /// <summary>
        /// The query keys here are capitalised (UserId, DeviceId), unlike the lower-case keys the
        /// other methods send.
        /// </summary>
        public static async System.Threading.Tasks.Task<Response<List<Menu>>> GetMenuList(int userId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetMenuList"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("UserId", userId);
                // The device ID is read on every call, so a device change takes effect at once; a
                // failure while reading it lands in the catch below.
                sp.AddQueryStringParameter("DeviceId", Lib.AppResources.GetDevice().ID);
                string response = await sp.Get();
                var r = new Response<List<Menu>>(sp.ParseResponse<List<Menu>>(response));

                // Icon names are rewritten only after a successful parse, so MenuUtils is never
                // handed the data of a failed reply; an unparsed Response is still returned as it
                // stands.
                if (r.Parsed)
                {
                    MenuUtils.OverrideIconNames(r.Data);
                }

                return r;
            }
            catch (Exception ex)
            {
                // The exception is wrapped instead of rethrown, so callers must inspect the
                // Response rather than rely on try/catch.
                return new Response<List<Menu>>(ex);
            }
        }

        /// <summary>
        /// showall is forwarded as the showAll query parameter, and the route is GetFavoriteList
        /// rather than the method's own name.
        /// </summary>
        public static async System.Threading.Tasks.Task<Response<List<MenuUser>>> GetFavoriteMenuList(int userId, bool showall)
        {
            try
            {
                int deviceId = Lib.AppResources.GetDevice().ID;
                // When the device ID is 0 no request is sent at all; the caller gets a failed
                // Response holding a new ServiceResponseException.
                if (deviceId == 0)
                {
                    return new Response<List<MenuUser>>(new ServiceResponseException());
                }
                var sp = new ServiceProxy<string>(ApiMethod("GetFavoriteList"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("deviceId", deviceId);
                sp.AddQueryStringParameter("showAll", showall);
                string response = await sp.Get();
                var r = new Response<List<MenuUser>>(sp.ParseResponse<List<MenuUser>>(response));

                if (r.Parsed)
                {
                    MenuUtils.OverrideIconNames(r.Data);
                }

                return r;
            }
            catch (Exception ex)
            {
                return new Response<List<MenuUser>>(ex);
            }
        }
        
        /// <summary>
        /// The POST has an empty body, so userId, menuId and priority travel only in the query
        /// string.
        /// </summary>
        public static async System.Threading.Tasks.Task<ServiceResult<DBReturnStatus>> InsertUserMenu(int userId, int menuId, int priority)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("InsertUserMenu"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("menuId", menuId);
                sp.AddQueryStringParameter("priority", priority);
                var response = await sp.Post(PostPayload.Empty);
                var r = new ServiceResult<DBReturnStatus>(sp.ParseResponse<DBReturnStatus>(response));

                // An unparsed reply is swapped for a fresh failed result, so Parsed on the
                // returned value is true only when the server's answer could be read.
                return r.Parsed ? r : new ServiceResult<DBReturnStatus>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new ServiceResult<DBReturnStatus>(ex);
            }
        }
        
        /// <summary>
        /// Sends the same three parameters as InsertUserMenu and differs only in route.
        /// </summary>
        public static async System.Threading.Tasks.Task<ServiceResult<DBReturnStatus>> UpdateUserMenu(int userId, int menuId, int priority)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("UpdateUserMenu"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("menuId", menuId);
                sp.AddQueryStringParameter("priority", priority);
                var response = await sp.Post(PostPayload.Empty);
                var r = new ServiceResult<DBReturnStatus>(sp.ParseResponse<DBReturnStatus>(response));

                return r.Parsed ? r : new ServiceResult<DBReturnStatus>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new ServiceResult<DBReturnStatus>(ex);
            }
        }

        /// <summary>
        /// Uses the HTTP DELETE verb with both identifiers in the query string, and maps an
        /// unreadable reply to failure in the same way as the insert and update calls.
        /// </summary>
        public static async System.Threading.Tasks.Task<ServiceResult<DBReturnStatus>> DeleteUserMenu(int userId, int menuId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("DeleteUserMenu"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("menuId", menuId);
                var response = await sp.Delete();
                var r = new ServiceResult<DBReturnStatus>(sp.ParseResponse<DBReturnStatus>(response));

                return r.Parsed ? r : new ServiceResult<DBReturnStatus>(new ServiceResponseException());
            }
            catch (Exception ex)
            {
                return new ServiceResult<DBReturnStatus>(ex);
            }
        }

        /// <summary>
        /// Returns null both when the call throws and when the reply parses to nothing, so callers
        /// cannot tell those two cases apart.
        /// </summary>
        public static async System.Threading.Tasks.Task<Menu> GetUserMenuMainItem(int userId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetUserMenuMainItem"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string response = await sp.Get();
                System.SSLogger.Log("UserMenuMainItem fetched");

                Menu r = sp.ParseResponse<Menu>(response);

                // The null check keeps OverrideIconName from running on an empty parse.
                if (r != null)
                {
                    MenuUtils.OverrideIconName(r);
                }

                return r;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Unlike the insert, update and delete calls, this one also sends deviceId. It returns the
        /// parsed DBReturnStatus directly, with no Parsed check, and turns exceptions into a status
        /// through FromException.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> UpdateUserMenuMainItem(int userId, int menuId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("UpdateUserMenuMainItem"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", userId);
                sp.AddQueryStringParameter("menuId", menuId);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Post(PostPayload.Empty);
                return sp.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
    }
}
