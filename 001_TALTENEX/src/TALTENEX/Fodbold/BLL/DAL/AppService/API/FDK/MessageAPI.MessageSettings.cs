/*
 * Reads and updates the message settings of the signed-in user. It covers the general setting,
 * per-team settings for a club and per-exercise-division settings. Each call takes the user ID
 * from AuthorizationUtils.LocalUser and the device ID from Lib.AppResources. Routes go through
 * ApiMethod, which is defined with controllerName in MessageAPI.cs, so every path here starts with
 * "Message/". Reads yield null on any failure or unparsed reply, and updates yield a
 * DBReturnStatus, with exceptions turned into a status by FromException.
 */
using System;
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
        /// Takes no arguments because both identifiers come from the signed-in user and the current
        /// device; a failure reading either is caught and yields null.
        /// </summary>
        public static async System.Threading.Tasks.Task<MessageSetting> GetMessageSetting()
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetMessageSetting"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Get();
                var r = new ServiceResult<MessageSetting>(sp.ParseResponse<MessageSetting>(response));
                
                // A parsed reply is unwrapped to one object through SingleOrDefault; null stands
                // for both a failed call and an unreadable reply.
                return r.Parsed ? r.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// The team is identified by both teamId and the club's Guid, and both are sent along with
        /// the user and device.
        /// </summary>
        public static async System.Threading.Tasks.Task<MessageSettingHOTeamMessage> GetMessageSettingHOTeamList(int teamId, Guid clubId)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("GetMessageSettingHOTeamList"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("teamId", teamId);
                sp.AddQueryStringParameter("clubId", clubId);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Get();
                var r = new ServiceResult<MessageSettingHOTeamMessage>(sp.ParseResponse<MessageSettingHOTeamMessage>(response));

                return r.Parsed ? r.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// The POST body is empty; the checkbox state goes as isChecked in the query string, next
        /// to the team, club, user and device.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> UpdateHOTeamOnlyMessageOnSignUp(int teamId, Guid clubId, bool isChecked)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("UpdateHOTeamOnlyMessageOnSignUp"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("teamId", teamId);
                sp.AddQueryStringParameter("clubId", clubId);
                sp.AddQueryStringParameter("isChecked", isChecked);
                sp.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                sp.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await sp.Post(PostPayload.Empty);
                
                // The parsed status is returned without a Parsed check, so how an unreadable reply
                // looks depends on ParseResponse.
                return sp.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
        
        /// <summary>
        /// Adds messageTypeId to the team and club keys, so one checkbox is set for a single
        /// message type of that team.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> UpdateMessageSettingHOTeamType(int messageTypeId, int teamId, Guid clubId, bool isChecked)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("UpdateMessageSettingHOTeamType"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("messageTypeId", messageTypeId);
                sp.AddQueryStringParameter("teamId", teamId);
                sp.AddQueryStringParameter("clubId", clubId);
                sp.AddQueryStringParameter("isChecked", isChecked);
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
        /// Setting is keyed by exercise division alone, with no team or club, plus the usual user
        /// and device.
        /// </summary>
        public static async System.Threading.Tasks.Task<DBReturnStatus> UpdateMessageSettingExerciseDivision(int exerciseDivisionId, bool isChecked)
        {
            try
            {
                var sp = new ServiceProxy<string>(ApiMethod("UpdateMessageSettingExerciseDivision"), Lib.TaltenexWebApi);
                sp.AddQueryStringParameter("exerciseDivisionId", exerciseDivisionId);
                sp.AddQueryStringParameter("isChecked", isChecked);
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
    }
}
