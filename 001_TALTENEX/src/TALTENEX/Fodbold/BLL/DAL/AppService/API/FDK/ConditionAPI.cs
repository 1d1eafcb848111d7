/*
 * Wraps the Condition controller of the web API. Each method builds a ServiceProxy for
 * "Condition/<action>" against Lib.TaltenexWebApi and puts the user or person ID and the current
 * device ID in the query string. It then does a GET or a POST with an empty payload and parses the
 * reply. The two read methods let exceptions reach the caller, while the two save methods turn any
 * exception into a DBReturnStatus.
 */
using System;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public static class ConditionAPI
    {

        private static string controllerName = "Condition";  // Skal matche navnet på controlleren
        /// <summary>
        /// Joins the controller name and the action into a relative route, e.g.
        /// "GetCurrentCondition" gives "Condition/GetCurrentCondition".
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }

        public static async Task<Response<Condition>> GetCurrentCondition(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetCurrentCondition"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("UserID", userId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                // A null body from Get is not passed to ParseResponse; it is returned as a
                // Response carrying ServiceNullResponseException.
                if (result == null)
                {
                    return new Response<Condition>(new ServiceNullResponseException());
                }
                return new Response<Condition>(service.ParseResponse<Condition>(result));
            }
            catch (Exception ex)
            {
                // The exception is thrown again, so network and parse errors reach the caller
                // instead of being wrapped in the Response.
                throw ex;
            }
        }

        /// <summary>
        /// Same request shape as GetCurrentCondition; only the server action name differs.
        /// </summary>
        public static async Task<Response<Condition>> GetCurrentEnglishCondition(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("GetCurrentEnglishCondition"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("UserID", userId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                if (result == null)
                {
                    return new Response<Condition>(new ServiceNullResponseException());
                }
                return new Response<Condition>(service.ParseResponse<Condition>(result));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static async Task<DBReturnStatus> SaveUserConditionRead(int userId, int conditionId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("SaveUserConditionRead"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                service.AddQueryStringParameter("UserID", userId);
                service.AddQueryStringParameter("ConditionID", conditionId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                // Unlike the read calls, this write also sends the system unit ID taken from
                // AppResources.
                service.AddQueryStringParameter("SystemID", Lib.AppResources.GetSystemUnit().ID);
                // All parameters travel in the query string, and the POST body is
                // PostPayload.Empty.
                string result = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                // A failure comes back as a status value, so callers of the save methods get a
                // DBReturnStatus instead of an exception.
                return DBReturnStatus.FromException(ex);
            }
        }

        public static async Task<DBReturnStatus> SendConditions(decimal personId)
        {
            try
            {
                // The server action is SendConditionToPerson rather than SendConditions; the route
                // string, not the C# method name, decides the endpoint.
                var service = new ServiceProxy<string>(ApiMethod("SendConditionToPerson"), TALTENEX.Fodbold.BLL.Lib.TaltenexWebApi);
                // The person ID is a decimal sent as PersonID, whereas the read and save methods
                // above identify the user by an int UserID.
                service.AddQueryStringParameter("PersonID", personId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string result = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }   
        }
    }
}
