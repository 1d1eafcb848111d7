/*
 * Reads a practice or match time slot from XML: an optional DayOfWeek number, an optional start
 * date, and start and end TimeSpan values. ParseSingle reads the document root as one slot, and
 * ParseList gathers every TeamPracticeMatchTime element at any depth below it. GetSingle does the
 * field reads for both. Any exception there yields null rather than a partly filled slot, and only
 * malformed XML turns the ServiceResult into a failure.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamPracticeMatchTimeDTO
    {
        /// <summary>
        /// Nullable like StartDate, unlike the two TimeSpan fields; no range or day numbering is
        /// enforced here.
        /// </summary>
        public int? DayOfWeek { get; set; }
        public DateTime? StartDate { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan EndTime { get; set; }

        public static ServiceResult<TeamPracticeMatchTimeDTO> ParseSingle(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamPracticeMatchTimeDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamPracticeMatchTimeDTO>(false, ex);
            }
        }

        public static ServiceResult<TeamPracticeMatchTimeDTO> ParseList(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamPracticeMatchTimeDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamPracticeMatchTimeDTO>(false, ex);
            }
        }

        /// <summary>
        /// A failure in any of the four reads discards the whole slot and returns null.
        /// </summary>
        public static TeamPracticeMatchTimeDTO GetSingle(XContainer xc)
        {
            try
            {
                return new TeamPracticeMatchTimeDTO
                {
                    DayOfWeek = xc.Element("DayOfWeek").GetNullableInt(),
                    StartDate = xc.Element("StartDate").GetDateTime(),
                    StartTime = xc.Element("StartTime").GetTimeSpan(),
                    EndTime = xc.Element("EndTime").GetTimeSpan(),
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Entries keep document order, and a slot that failed to parse is still added, as null.
        /// </summary>
        public static List<TeamPracticeMatchTimeDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamPracticeMatchTimeDTO>();
                foreach (var item in xe.Descendants("TeamPracticeMatchTime"))
                {
                    list.Add(GetSingle(item));
                }
                return list;
            }
            catch
            {
                return null;
            }
        }
    }
}
