/*
 * Models a notification setting with its category and the communication types it can use, parsed
 * from service XML. ParseSingle and ParseList load the text and pass the namespace-stripped root
 * to GetSingle or GetList. These read one setting or every NotificationSetting descendant, with
 * the Types list filled by NotificationSettingTypeDTO.GetList. TypeCommunicationNames then turns
 * the parsed Types into a comma-separated label of the active channels, or a localized off text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class NotificationSettingDTO : BaseGroupableDTO
    {
        
        public int ID { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public string CategoryName { get; set; }
        public int CategoryPriority { get; set; }
        public int UserSettingId { get; set; }
        public List<NotificationSettingTypeDTO> Types { get; set; }
        public string Remark { get; set; }

        #region Parse

        public static ServiceResult<NotificationSettingDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<NotificationSettingDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NotificationSettingDTO>(false, ex);
            }

        }

        public static ServiceResult<NotificationSettingDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<NotificationSettingDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NotificationSettingDTO>(false, ex);
            }
        }

        /// <summary>
        /// Any exception while reading a field, including one from the nested Types parsing, makes
        /// the whole setting null.
        /// </summary>
        public static NotificationSettingDTO GetSingle(XContainer xc)
        {
            try
            {
                return new NotificationSettingDTO
                {
                    ID = xc.Element("ID").GetInt(),
                    Name = xc.Element("Name").GetString(),
                    Priority = xc.Element("Priority").GetInt(),
                    CategoryName = xc.Element("CategoryName").GetString(),
                    CategoryPriority = xc.Element("CategoryPriority").GetInt(),
                    UserSettingId = xc.Element("UserSettingId").GetInt(),
                    Types = NotificationSettingTypeDTO.GetList(xc.Element("lTypes")),
                    Remark=xc.Element("Remark").GetString()

                };
            }
            catch
            {

                return null;
            }
        }

        public static List<NotificationSettingDTO> GetList(XElement xe)
        {
            try
            {
                var retVal = new List<NotificationSettingDTO>();
                var _items = xe.Descendants("NotificationSetting");
                foreach (var xitem in _items)
                {
                    // A setting that fails GetSingle is added as null, not skipped.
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
        #region functions

        /// <summary>
        /// True only when some type's CommunicationName equals "App Notifikation" exactly, case
        /// included. A null or empty Types gives false.
        /// </summary>
        public bool GetIsAppNotificationsEnabled()
        {
            bool _doesContainAppNotifications = false;
            Types?.ForEach(x =>
            {
                if (x.CommunicationName == "App Notifikation")
                    _doesContainAppNotifications = true;
            });
            return _doesContainAppNotifications;
        }

        /// <summary>
        /// Example: types A (SignOff true, UserSettingId 0), B (true, 5), C (false, 3) and D
        /// (false, 0) give "A, C". No types, or none passing the filter, gives the
        /// "messagesettings_off" text from TXT.
        /// </summary>
        public string TypeCommunicationNames()
        {
            GetIsAppNotificationsEnabled();
            if (Types.NullOrEmpty())                
            {
                return TXT.Get("messagesettings_off");
            }
            // && binds tighter than ||. A type therefore counts when it is signed off with a
            // UserSettingId of 0, or not signed off with a positive UserSettingId.
            var assigned = Types.Where(x => x.SignOff && x.UserSettingId == 0 || (!x.SignOff && x.UserSettingId > 0));
            if (assigned.NullOrEmpty())
            {
                return TXT.Get("messagesettings_off");
            }
            var retVal = "";

            assigned.ForEach(x => {

                retVal += x.CommunicationName;
                // Last re-runs the filter and returns the final entry, which is how the separator
                // is left off the end.
                if (x != assigned.Last())
                {
                    retVal += ", ";
                }
            });
            if(CategoryName == "Holdkort")
            {
                SSLogger.Log("");
            }

            return retVal;
        }

        #endregion
    }
}
