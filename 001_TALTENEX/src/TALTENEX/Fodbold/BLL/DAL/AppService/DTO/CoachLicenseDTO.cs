/*
 * Builds coach license records from XML text and wraps the outcome in a ServiceResult. ParseSingle
 * and both ParseList overloads parse the text and call StripNameSpaces on the root. They then hand
 * the root to GetSingle, or to GetList, which runs GetSingle on every CoachLicense element.
 * GetSingle reads the fields and the nested Person, then clears a Person whose ID is 0. Each layer
 * catches its own exceptions, so a field that fails to read yields null rather than a failed
 * result.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Text;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System.Xml.Linq;
using WalletLib.BLL.Models;

#endregion

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
      public class CoachLicenseDTO : CardModel
      {
          public string BackCardImgUrl { get; set; }
          public string BirthPlace { get; set; }
          public string FrontCardImgUrl { get; set; }
          public bool IsValid { get; set; }
          public int Number { get; set; }
          public PersonDTO Person { get; set; }
          public int TypeCategory { get; set; }
          public int TypeId { get; set; }
          public string TypeName { get; set; }
          public int TypePriority { get; set; }
          public DateTime ValidFrom { get; set; }
          public DateTime ValidTo { get; set; }
          public string WalletCollapseImgUrl { get; set; }

        #region Parsing

        public static ServiceResult<CoachLicenseDTO> ParseSingle(string xml)
        {
            try
            {
                    // The root element itself is passed as the container, so the license fields
                    // must be direct children of the document root. GetSingle catches its own
                    // errors, so this catch only sees failures raised before it, such as malformed
                    // XML rejected by XDocument.Parse.
                    return new ServiceResult<CoachLicenseDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CoachLicenseDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CoachLicenseDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<CoachLicenseDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CoachLicenseDTO>(success: false, exception: e);
            }
        }

        /// <summary>
        /// Also returns the document behind the element that GetList reads, so a caller can inspect
        /// the XML that was parsed. On failure it is set to null, because an out parameter must be
        /// assigned on every path.
        /// </summary>
        public static ServiceResult<CoachLicenseDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                cleanedXml = xe.Document;
                return new ServiceResult<CoachLicenseDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<CoachLicenseDTO>(success: false, exception: e);
            }
        }

        public static CoachLicenseDTO GetSingle(XContainer xc)
        {
            try
            {
                var returnValue = new CoachLicenseDTO
                {
                    BackCardImgUrl = xc.Element("BackCardImgUrl").GetString(),
                    BirthPlace = xc.Element("BirthPlace").GetString(),
                    FrontCardImgUrl = xc.Element("FrontCardImgUrl").GetString(),
                    IsValid = xc.Element("IsValid").GetBoolean(),
                    Number = xc.Element("Number").GetInt(),
                    Person =  new PersonDTO(xc.Element("Person")),
                    TypeCategory = xc.Element("TypeCategory").GetInt(),
                    TypeId = xc.Element("TypeId").GetInt(),
                    TypeName = xc.Element("TypeName").GetString(),
                    TypePriority = xc.Element("TypePriority").GetInt(),
                    ValidFrom = xc.Element("ValidFrom").GetDateTime(),
                    ValidTo = xc.Element("ValidTo").GetDateTime(),
                    WalletCollapseImgUrl = xc.Element("WalletCollapseImgUrl").GetString()
                };
                if (returnValue.Person != null)
                {
                    // A Person built from the response with ID 0 is replaced by null, so callers
                    // test Person for null instead of checking the ID.
                    if (returnValue.Person.ID == 0)
                    {
                        returnValue.Person = null;
                    }
                }
                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        public static List<CoachLicenseDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<CoachLicenseDTO>();
                // Descendants matches CoachLicense elements at any depth, in document order.
                // GetSingle returns null instead of throwing, so a license that fails to read adds
                // a null entry and the loop goes on.
                foreach (var i in xe.Descendants("CoachLicense"))
                {
                    returnValue.Add(GetSingle(i));
                }
                return returnValue;
            }
            catch
            {
                // Reached, for example, when xe is null, since calling Descendants on it throws.
                return null;
            }
        }
        #endregion
      }
}
