/*
 * Turns service XML into message receivers. ParseSingle and ParseList load the text, strip
 * namespaces from the root and pass it to GetSingle or GetList. They wrap the outcome, or any
 * exception thrown while loading, in a ServiceResult. GetSingle reads one receiver's child
 * elements and then builds ReceiverID from the parsed values. GetList runs GetSingle over every
 * MessageReceiver descendant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO

{
    [JsonObject]
    public class MessageReceiverDTO

    {
        public PersonDTO Person { get; set; }
        public string ShowText { get; set; }
        public List<long> RelationPersonId { get; set; }
        public HOTeamDTO.TeamRole Role { get; set; }

        public string[] NotificationSettingTypes {get;internal set;}
        public bool IsSelected { get; set; }

        /// <summary>
        /// Composite key that GetSingle builds from parsed values; it is not read from the XML.
        /// </summary>
        public string ReceiverID { get; internal set; }

        #region Parse

        public static ServiceResult<MessageReceiverDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<MessageReceiverDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MessageReceiverDTO>(false, ex);
            }

        }

        public static ServiceResult<MessageReceiverDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<MessageReceiverDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MessageReceiverDTO>(false, ex);
            }
        }

        public static MessageReceiverDTO GetSingle(XContainer xc)
        {
            try
            {
                // Any exception while reading a child lands in the catch below, and the whole
                // receiver becomes null. For instance, a missing RelationPersonId element makes
                // the Descendants call throw.
                var retVal = new MessageReceiverDTO
                {
                    Person = new PersonDTO(xc.Element("Person")),
                    ShowText = xc.Element("ShowText").GetString(),
                    RelationPersonId = xc.Element("RelationPersonId").Descendants().Select(x => x.Value.ToLong()).ToList(),
                    Role = xc.Element("Role").GetString().ToEnum<HOTeamDTO.TeamRole>(ignoreCase: true),

                    NotificationSettingTypes = xc.Element("lNotificationSettingType").GetList<string>().ToArray()
                };

                // Example: Person.ID 12, a Role whose enum text is X and RelationPersonId [7, 9]
                // give "12_X_7_9". With no relation ids the key stays "12_X".
                retVal.ReceiverID = $"{retVal.Person.ID}_{retVal.Role}";
                retVal.RelationPersonId?.ForEach(x => retVal.ReceiverID += $"_{x}");

                return retVal;
            }
            catch
            {

                return null;
            }
        }

        /// <summary>
        /// Collects every MessageReceiver element at any depth below the given element.
        /// </summary>
        public static List<MessageReceiverDTO> GetList(XElement xe)
        {
            try
            {

                var retVal = new List<MessageReceiverDTO>();
                var _items = xe.Descendants("MessageReceiver");
                foreach (var xitem in _items)
                {
                    // A receiver that fails in GetSingle is added as null, so callers can meet
                    // null entries. A document without MessageReceiver elements yields an empty
                    // list.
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
