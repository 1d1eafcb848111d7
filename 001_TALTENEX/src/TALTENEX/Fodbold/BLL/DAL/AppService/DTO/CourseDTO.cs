/*
 * Maps course XML into CourseDTO objects, both through the string methods and for
 * CoachLicenseRefreshmentDTO when it reads its course list. ParseSingle and the ParseList
 * overloads parse the text, strip namespaces from the root and pass it to GetSingle or GetList.
 * They wrap the outcome in a ServiceResult. GetList runs GetSingle on every Course element under
 * the given element, at any depth. GetSingle catches its own errors and returns null, so one bad
 * course does not fail the whole list.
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
    public class CourseDTO : BaseGroupableDTO
    {
        public string CourseDates { get; set; }

        public DateTime DateFrom { get; set; }

        public DateTime DateTo { get; set; }

        public string Days { get; set; }

        /// <summary>
        /// Nullable and read through GetNullableInt, while the other whole numbers here use GetInt.
        /// </summary>
        public int? Hours { get; set; }

        public int Id { get; set; }

        public string LocationAddress { get; set; }

        public string LocationCity { get; set; }

        public string LocationName { get; set; }

        public int LocationZipCode { get; set; }

        public string Name { get; set; }

        public string Number { get; set; }

        /// <summary>
        /// Settelment and SettlementId are both read as text from elements with exactly these
        /// names.
        /// </summary>
        public string Settelment { get; set; }

        public string SettlementId { get; set; }

        public string Status { get; set; }

        public string TimeFrom { get; set; }

        public string TimeTo { get; set; }

        public DateTime EvaluationDate { get; set; }

        #region Parser

        public static ServiceResult<CourseDTO> ParseSingle(string xml)
        {
            try
            {
                // GetSingle reads the course fields straight under the document root, because the
                // root element itself is passed as the container.
                return new ServiceResult<CourseDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CourseDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CourseDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<CourseDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CourseDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CourseDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                // The same element feeds both the out document and GetList. The catch sets
                // cleanedXml to null because an out parameter must be assigned on every path.
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                cleanedXml = xe.Document;
                return new ServiceResult<CourseDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<CourseDTO>(success: false, exception: e);
            }
        }

        public static CourseDTO GetSingle(XContainer xc)
        {
            try
            {
                // Element reads only direct children with an exact name, so a field nested deeper
                // or spelled differently is not found.
                var returnValue = new CourseDTO
                {
                    CourseDates = xc.Element("CourseDates").GetString(),
                    DateFrom = xc.Element("DateFrom").GetDateTime(),
                    DateTo = xc.Element("DateTo").GetDateTime(),
                    Days = xc.Element("Days").GetString(),
                    Hours = xc.Element("Hours").GetNullableInt(),
                    Id = xc.Element("Id").GetInt(),
                    LocationAddress = xc.Element("LocationAddress").GetString(),
                    LocationCity = xc.Element("LocationCity").GetString(),
                    LocationName = xc.Element("LocationName").GetString(),
                    LocationZipCode = xc.Element("LocationZipCode").GetInt(),
                    Name = xc.Element("Name").GetString(),
                    Number = xc.Element("Number").GetString(),
                    Settelment = xc.Element("Settelment").GetString(),
                    SettlementId = xc.Element("SettlementId").GetString(),
                    Status = xc.Element("Status").GetString(),
                    TimeFrom = xc.Element("TimeFrom").GetString(),
                    TimeTo = xc.Element("TimeTo").GetString(),
                    EvaluationDate =  xc.Element("EvaluationDate").GetDateTime()
                };
                return returnValue;
            }
            catch
            {
                return null;
            }
        }

        public static List<CourseDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<CourseDTO>();
                // Names must match exactly, so CourseList or CourseMember elements are not picked
                // up, and a course that fails in GetSingle is added as null. When
                // CoachLicenseRefreshmentDTO passes a missing CourseList, xe is null, the call
                // throws and the catch returns null.
                foreach (var i in xe.Descendants("Course"))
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
