/*
 * Reads a person's contact details from XML. ParseList parses the text, strips namespaces from the
 * root and calls GetList. GetList fills a new ContactDTO from each Contact element at any depth
 * through ParseXElement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ContactDTO 
    {
        public string PersonEmail { get; set; }
        public string PersonFax { get; set; }
        public string PersonLastname { get; set; }
        public string PersonMobile { get; set; }
        public string PersonName { get; set; }
        public string PersonTelephone1 { get; set; }
        public string PersonTelephone2 { get; set; }

        /// <summary>
        /// Virtual so a derived type can read further fields. It returns false instead of throwing
        /// when any read fails, and the fields already set before the failure stay in place.
        /// </summary>
        public virtual bool ParseXElement(XElement xe)
        {
            try
            {
                PersonEmail = xe.Element("PersonEmail").GetString();
                PersonFax = xe.Element("PersonFax").GetString();
                PersonLastname = xe.Element("PersonLastname").GetString();
                PersonMobile = xe.Element("PersonMobile").GetString();
                PersonName = xe.Element("PersonName").GetString();
                PersonTelephone1 = xe.Element("PersonTelephone1").GetString();
                PersonTelephone2 = xe.Element("PersonTelephone2").GetString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region XML

        public static List<ContactDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<ContactDTO>();
                foreach (var i in xe.Descendants("Contact"))
                {
                    var tempReturn = new ContactDTO();
                    // Unlike the other list readers here, only contacts whose ParseXElement
                    // returned true are kept, so a failed entry is skipped rather than stored as
                    // null.
                    if (tempReturn.ParseXElement(i))
                        returnValue.Add(tempReturn);
                }
                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        public static ServiceResult<ContactDTO> ParseList(string xml)
        {
            try
            {
                // Only exceptions escaping the parse step or GetList reach the catch; GetList
                // returns null on its own failures instead of throwing.
                return new ServiceResult<ContactDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<ContactDTO>(success: false, exception: e);
            }
        }
        #endregion        

    }
}
