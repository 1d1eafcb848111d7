/*
 * Parses the XML filter for message receivers, which holds a list of sign-up statuses and a list
 * of team groups. ParseSingle and ParseList load the text, strip namespaces from the root and hand
 * it to GetSingle or GetList. They wrap the result, or a thrown exception, in a ServiceResult.
 * GetSingle delegates each of its two lists to the GetList of the item DTO.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO

{
    public class MessageReceiverFilterDTO

    {
        public List<HOTeamActivitySignUpStatusDTO> SignUpStatuses { get; set; }
        public List<HOTeamGroupDTO> TeamGroups { get; set; }


        #region Parse

        public static ServiceResult<MessageReceiverFilterDTO> ParseSingle(string xml)
        {
            try
            {
                return new ServiceResult<MessageReceiverFilterDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MessageReceiverFilterDTO>(false, ex);
            }

        }

        public static ServiceResult<MessageReceiverFilterDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<MessageReceiverFilterDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MessageReceiverFilterDTO>(false, ex);
            }
        }

        public static MessageReceiverFilterDTO GetSingle(XContainer xc)
        {
            try
            {
                // The lSignUpStatus and lTeamGroup elements are passed on as found, even when
                // absent. How a null element is handled is up to the item GetList methods, and any
                // exception here yields null.
                return new MessageReceiverFilterDTO
                {
                    SignUpStatuses = HOTeamActivitySignUpStatusDTO.GetList(xc.Element("lSignUpStatus")),
                    TeamGroups = HOTeamGroupDTO.GetList(xc.Element("lTeamGroup"))
                };
            }
            catch
            {

                return null;
            }
        }

        public static List<MessageReceiverFilterDTO> GetList(XElement xe)
        {
            try
            {
                var retVal = new List<MessageReceiverFilterDTO>();
                var _items = xe.Descendants("MessageReceiverFilter");
                foreach (var xitem in _items)
                {
                    // Every MessageReceiverFilter descendant is read, and one that fails is added
                    // as null rather than skipped.
                    retVal.Add(GetSingle(xitem));

                }
                return retVal;
            }
            catch { return null; }
        }

        #endregion


    }
}
