/*
 * Reads coach license refreshment entries from XML, each carrying a list of courses parsed by
 * CourseDTO. The string entry points parse the text, strip namespaces from the root and pass it to
 * GetSingle or GetList. They return a ServiceResult that is unsuccessful only when an exception
 * escapes that step. GetList collects every CoachLicenseRefreshment element at any depth and maps
 * each one through GetSingle.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Text;
using AlreTor.BLL;
using System.Xml.Linq;
using AlreTor.BLL.DAL.Remote.Service;

#endregion

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
      public class CoachLicenseRefreshmentDTO
      {

          public int Id { get; set; }
          public string Name { get; set; }
          public string SummaryText { get; set; }
          public List<CourseDTO> CourseList { get; set; }
          public string RefreshmentText { get; set; }


        #region Parsing

        public static ServiceResult<CoachLicenseRefreshmentDTO> ParseSingle(string xml)
        {
            try
            {
                    return new ServiceResult<CoachLicenseRefreshmentDTO>(GetSingle(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CoachLicenseRefreshmentDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CoachLicenseRefreshmentDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<CoachLicenseRefreshmentDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception e)
            {
                return new ServiceResult<CoachLicenseRefreshmentDTO>(success: false, exception: e);
            }
        }

        public static ServiceResult<CoachLicenseRefreshmentDTO> ParseList(string xml, out XDocument cleanedXml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                // The out value is the document owning the element that GetList reads. The catch
                // sets it to null so the parameter is assigned on every path.
                cleanedXml = xe.Document;
                return new ServiceResult<CoachLicenseRefreshmentDTO>(GetList(xe));
            }
            catch (Exception e)
            {
                cleanedXml = null;
                return new ServiceResult<CoachLicenseRefreshmentDTO>(success: false, exception: e);
            }
        }

        public static CoachLicenseRefreshmentDTO GetSingle(XContainer xc)
        {
            try
            {
                // The CourseList element is handed to CourseDTO.GetList, which collects the Course
                // elements beneath it. If CourseList is absent, Element returns null, that GetList
                // catches the resulting exception and returns null, and CourseList ends up null
                // rather than empty.
                var returnValue = new CoachLicenseRefreshmentDTO
                {
                    Id = xc.Element("Id").GetInt(),
                    Name = xc.Element("Name").GetString(),
                    SummaryText = xc.Element("SummaryText").GetString(),
                    RefreshmentText = xc.Element("RefreshmentText").GetString(),
                    CourseList = CourseDTO.GetList(xc.Element("CourseList"))
                };
                return returnValue;
            }
            catch
            {
                // Any failing field discards the whole entry. Callers get null, and GetList stores
                // that null in its result.
                return null;
            }
        }

        public static List<CoachLicenseRefreshmentDTO> GetList(XElement xe)
        {
            try
            {
                var returnValue = new List<CoachLicenseRefreshmentDTO>();
                foreach (var i in xe.Descendants("CoachLicenseRefreshment"))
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
