/*
 * Models one communication channel of a notification setting, with whether the user may edit it
 * and whether it is signed off, and parses it from service XML. ParseSingle and ParseList load the
 * text and hand the namespace-stripped root to GetSingle or GetList. NotificationSettingDTO uses
 * GetList to fill its Types, and its TypeCommunicationNames reads SignOff and UserSettingId to
 * decide which channels are active.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class NotificationSettingTypeDTO : BaseGroupableDTO
    {
        public int UserSettingId { get; set; }
        public int CommunicationId { get; set; }
        public string CommunicationName { get; set; }
        public bool IsEditable { get; set; }
        public bool SignOff { get; set; }

        /// <summary>
        /// Not read by GetSingle, so parsed items keep 0 here.
        /// </summary>
        public int SettingID { get; set; }

        #region Parse

        public static ServiceResult<NotificationSettingTypeDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<NotificationSettingTypeDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NotificationSettingTypeDTO>(false, ex);
            }

        }

        public static ServiceResult<NotificationSettingTypeDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<NotificationSettingTypeDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NotificationSettingTypeDTO>(false, ex);
            }
        }

        public static NotificationSettingTypeDTO GetSingle(XContainer xc)
        {
            try
            {
                // Only UserSettingId, CommunicationId, CommunicationName, IsEditable and SignOff
                // are read, and any exception makes the result null.
                return new NotificationSettingTypeDTO
                {
                    UserSettingId = xc.Element("UserSettingId").GetInt(),
                    CommunicationId = xc.Element("CommunicationId").GetInt(),
                    CommunicationName = xc.Element("CommunicationName").GetString(),
                    IsEditable = xc.Element("IsEditable").GetBoolean(),
                    SignOff = xc.Element("SignOff").GetBoolean()
                };
            }
            catch
            {

                return null;
            }
        }

        public static List<NotificationSettingTypeDTO> GetList(XElement xe)
        {
            try
            {
                var retVal = new List<NotificationSettingTypeDTO>();

                var _items = xe.Descendants("NotificationSettingType");
                foreach (var xitem in _items)
                {
                    // Each NotificationSettingType descendant is read at any depth, and one that
                    // fails is added as null.
                    retVal.Add(GetSingle(xitem));
                }
                return retVal;
            }
            catch
            {

                return null;
            }
        }
        #endregion
    }
}
