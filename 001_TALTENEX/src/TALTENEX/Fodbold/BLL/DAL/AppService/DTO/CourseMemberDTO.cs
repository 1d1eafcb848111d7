/*
 * Reads course member entries, with an arrival flag and the person and registration details, from
 * XML into CourseMemberDTO objects. The string methods parse the text and strip namespaces from
 * the root. GetSingle then maps child elements to properties, and GetList does so for every
 * CourseMember element at any depth. Results are wrapped in a ServiceResult.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Text;
using AlreTor.BLL;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

#endregion

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class CourseMemberDTO : BaseGroupableDTO
    {

        public bool HasArrived { get; set; }

        public string PersonId { get; set; }

        public string PersonName { get; set; }

        /// <summary>
        /// Stored as an int here, whereas CourseDTO keeps its SettlementId as a string.
        /// </summary>
        public int SettlementId { get; set; }

        public DateTime Registered { get; set; }

        public string RegisteredBy { get; set; }

        /// <summary>
        /// Filled from the PersonImage element, not from an element named ProfileImagePath.
        /// </summary>
        public string ProfileImagePath { get; set; }
        #region Parser

        public static ServiceResult<CourseMemberDTO> ParseSingle(string xml)
        {
            try
            {
                // The root element is passed to GetSingle, so a single member's fields must sit
                // directly under the document root. A failed field read gives a null value inside
                // the result rather than a failed result.
                return new ServiceResult<CourseMemberDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CourseMemberDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CourseMemberDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<CourseMemberDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CourseMemberDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CourseMemberDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                // The caller receives the document that owns the element GetList reads. On failure
                // it is set to null so the out parameter is always assigned.
                cleanedXml = xe.Document;
                return new ServiceResult<CourseMemberDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<CourseMemberDTO>(success: false, exception: e);
            }
        }

        public static CourseMemberDTO GetSingle(XContainer xc)
        {
            try
            {
                // Any field that fails to read drops the whole member: the catch returns null
                // instead of a partly filled object.
                var returnValue = new CourseMemberDTO
                {
                    HasArrived = xc.Element("HasArrived").GetBoolean(),
                    PersonId = xc.Element("PersonId").GetString(),
                    PersonName = xc.Element("PersonName").GetString(),
                    SettlementId = xc.Element("SettlementId").GetInt(),
                    ProfileImagePath = xc.Element("PersonImage").GetString(),
                    Registered = xc.Element("Registered").GetDateTime(),
                    RegisteredBy = xc.Element("RegisteredBy").GetString()
                };
                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        public static List<CourseMemberDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<CourseMemberDTO>();
                // A member that fails to read is stored as null. If xe itself is null, the call
                // throws and GetList returns null.
                foreach (var i in xe.Descendants("CourseMember"))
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
