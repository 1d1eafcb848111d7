/*
 * Reads the recipients of a sent message from service XML, each with a person name and a list of
 * status strings. ParseList loads the document and strips its namespaces. GetList creates one item
 * per MessageSentReciever descendant, and ParseItemXElement fills that item in place; its boolean
 * result decides whether the item is kept.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO

{
    [JsonObject]
    public class MessageSentRecieverDTO : BaseGroupableDTO
    {

        public string PersonName { get; set; }
        public List<string> Status { get; set; }

        /// <summary>
        /// Not set by the parsing below, so it stays null unless another caller assigns it.
        /// </summary>
        public string StatusName { get; set; }


        #region Parse

        /// <summary>
        /// Returns false instead of throwing when a child cannot be read. Fields set before the
        /// failure keep their values.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                PersonName = xe.Element("PersonName").GetString();
                Status = xe.Element("lStatus").GetList<string>();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        
        public static List<MessageSentRecieverDTO> GetList(XElement xe)
        {
            try
            {
                var retVal = new List<MessageSentRecieverDTO>();
                var _items = xe.Descendants("MessageSentReciever");
                foreach (var xitem in _items)
                {
                    var _item = new MessageSentRecieverDTO();
                    // An item that fails to parse is dropped rather than added as null. Three
                    // elements with one unreadable element give a list of two.
                    if (_item.ParseItemXElement(xitem))
                    {
                        retVal.Add(_item);
                    }
                }
                return retVal;
            }
            catch (Exception ex) { return null; } 
        }

        public static ServiceResult<MessageSentRecieverDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<MessageSentRecieverDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MessageSentRecieverDTO>(false, ex);
            }


        }
        #endregion


    }
}
