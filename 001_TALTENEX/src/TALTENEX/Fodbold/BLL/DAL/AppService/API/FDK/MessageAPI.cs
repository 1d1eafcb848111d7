/*
 * Holds the shared route builder for the Message controller, together with the
 * notification-setting calls. A single setting or the full list can be read, and a communication
 * type can be added to or removed from a setting. Reads take the user from
 * AuthorizationUtils.LocalUser and the device from Lib.AppResources and return null on any
 * failure. Writes return a DBReturnStatus, and exceptions are mapped through FromException.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    public static partial class MessageAPI
    {
        /// <summary>
        /// Used by both files of this partial class, so changing it moves the settings calls as
        /// well.
        /// </summary>
        private static string controllerName = "Message";

        /// <summary>
        /// For example, "GetMessageSetting" becomes "Message/GetMessageSetting", resolved against
        /// Lib.TaltenexWebApi.
        /// </summary>
        private static string ApiMethod(string methodName)
        {
            return controllerName + "/" + methodName;
        }

        /// <summary>
        /// Calls the same GetNotificationSettingList route as the list method, adds
        /// notificationSettingId, and parses the reply as one NotificationSetting.
        /// </summary>
        public static async System.Threading.Tasks.Task<NotificationSetting> GetNotificationSetting(int notificationSettingId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetNotificationSettingList"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                sp.AddQueryStringParameter("notificationSettingId", notificationSettingId);
                var response = await sp.Get();
                var r = new ServiceResult<NotificationSetting>(sp.ParseResponse<NotificationSetting>(response));

                return r.Parsed ? r.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
        
        public static async System.Threading.Tasks.Task<List<NotificationSetting>> GetNotificationSettingList()
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetNotificationSettingList"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Get();
                // The reply is parsed as a List<NotificationSetting> inside a
                // ServiceResult<NotificationSetting> and read back through ListOrDefault.
                var r = new ServiceResult<NotificationSetting>(sp.ParseResponse<List<NotificationSetting>>(response));

                return r.Parsed ? r.ListOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// The setting is addressed by id and linked to communicationTypeId with an empty-bodied
        /// POST.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> InsertNotificationSettingCommunication(int id, int communicationTypeId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("InsertNotificationSettingCommunication"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("id", id);
                sp.AddQueryStringParameter("communicationTypeId", communicationTypeId);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Post(PostPayload.Empty);
                return sp.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
        
        /// <summary>
        /// The link is removed by its userSettingId with the DELETE verb; unlike the other calls in
        /// this class, no userId is sent, only the device ID.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> DeleteNotificationSettingCommunication(int userSettingId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("DeleteNotificationSettingCommunication"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userSettingId", userSettingId);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Delete();
                return sp.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
    }
}
