/*
 * Holds a message type as an integer Id and a Name, read from XML by ParseItemXElement or set
 * through the constructors. Enum maps the Id onto MessageCenterMessageType and falls back to
 * Undefined when that conversion throws.
 */
using System;
using System.Text;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO

{
    [JsonObject]
    public class MessageTypeDTO:BaseDTO

    {
        
        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Kept out of JSON because it is computed from Id on every read.
        /// </summary>
        [JsonIgnore]
        public MessageCenterMessageType Enum { get {
                try
                {
                    return Id.ToEnum<MessageCenterMessageType>();
                }
                catch (Exception ex)
                {
                    return MessageCenterMessageType.Undefined;                    
                }
            } }

        #region Constructors

        /// <summary>
        /// IsTest comes from the message-center test switch in Config.
        /// </summary>
        public MessageTypeDTO()
        {
            IsTest = Config.Test.MessageCenter;
        }

        public MessageTypeDTO(XElement xe)
        {
            ParseItemXElement(xe);
        }
        /// <summary>
        /// Chains to the parameterless constructor first, so IsTest is set before Id and Name.
        /// </summary>
        public MessageTypeDTO(int id, string name):this() 
        {

            Id = id;
            Name = name;
        }
        #endregion


        #region Parse

        /// <summary>
        /// Returns false on any exception while reading Id or Name; fields already read keep their
        /// values.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                Name = xe.Element("Name").GetString();


                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }



        #endregion

    }
}
