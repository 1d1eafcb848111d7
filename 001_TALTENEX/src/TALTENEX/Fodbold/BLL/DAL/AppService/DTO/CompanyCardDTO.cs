/*
 * Turns company card XML into CompanyCardDTO objects. The string methods parse the text and call
 * StripNamespaces on the root. GetSingle then reads one card from direct child elements, and
 * GetList applies it to every CompanyCard element found at any depth. Results come back in a
 * ServiceResult, and errors inside GetSingle become null entries instead of a failed result.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Text;
using AlreTor.BLL;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using WalletLib.BLL.Models;

#endregion

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// Id and Number are not declared here; GetSingle assigns them on members inherited from
    /// CardModel, with Number set from a string.
    /// </summary>
    public class CompanyCardDTO : CardModel
    {
        public string CompanyName { get; set; }

        public PersonDTO Person { get; set; }

        public PersonDTO ShareCardPerson { get; set; }

        public DateTime? ShareCardPersonCreated { get; set; }

        public string FrontImgUrl { get; set; }
        public string BackImgUrl { get; set; }
        public string BackText { get; set; }
        public string BackUrl { get; set; }


        #region Parsing

        public static ServiceResult<CompanyCardDTO> ParseSingle(string xml)
        {
            try
            {
                // The root element is the card itself here, so its fields are read as direct
                // children of the document root.
                return new ServiceResult<CompanyCardDTO>(GetSingle(XDocument.Parse(xml).Root.StripNamespaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CompanyCardDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CompanyCardDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<CompanyCardDTO>(GetList(XDocument.Parse(xml).Root.StripNamespaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CompanyCardDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CompanyCardDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNamespaces();
                // The caller gets the document owning the element that GetList reads; the catch
                // sets it to null so the out parameter is assigned on every path.
                cleanedXml = xe.Document;
                return new ServiceResult<CompanyCardDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<CompanyCardDTO>(success: false, exception: e);
            }
        }

        public static CompanyCardDTO GetSingle(XContainer xc)
        {
            try
            {
                var returnValue = new CompanyCardDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Number = xc.Element("Number").GetString(),
                    CompanyName = xc.Element("CompanyName").GetString(),
                    Person = new PersonDTO(xc.Element("Person")),
                    ShareCardPerson = new PersonDTO(xc.Element("ShareCardPerson")),
                    ShareCardPersonCreated = xc.Element("ShareCardPersonCreated").GetDateTime(),
                    FrontImgUrl = xc.Element("FrontImgUrl").GetString(),
                    BackImgUrl = xc.Element("BackImgUrl").GetString(),
                    BackText = xc.Element("BackText").GetString(),
                    BackUrl = xc.Element("BackUrl").GetString()
                };
                // Only ShareCardPerson is cleared when its ID is 0, so callers can test it for
                // null. Person is kept as built even when its ID is 0.
                if (returnValue.ShareCardPerson.ID == 0)
                {
                    returnValue.ShareCardPerson = null;
                }
                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        public static List<CompanyCardDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<CompanyCardDTO>();
                // Each matched card goes through GetSingle, and a card that fails to read is added
                // as null. If xe is null, the call throws and GetList returns null.
                foreach (var i in xe.Descendants("CompanyCard"))
                {
                    returnValue.Add(GetSingle(i));
                }
                return returnValue;
            }
            catch
            {
                return null;
            }
        }
        #endregion

    }
}
