/*
 * Reads entries that pair a person with a header text and a statistics count from XML. Although it
 * inherits BaseDTO, it is filled only through static methods, and none of them raise events.
 * ParseSingle wraps one root-level item in a ServiceResult, whereas ParseList returns a bare list
 * or null. GetList skips items that fail, so its list holds only fully built entries.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class TeamProfilesStatisticsDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }
        public string HeaderText { get; set; }
        public int StatsCount { get; set; }

        public static ServiceResult<TeamProfilesStatisticsDTO> ParseSingle(string xml)
        {
            try
            {
                var xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return new ServiceResult<TeamProfilesStatisticsDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<TeamProfilesStatisticsDTO>(false, ex);
            }
        }

        /// <summary>
        /// If the nested PersonDTO constructor or any field read throws, the whole entry becomes
        /// null.
        /// </summary>
        public static TeamProfilesStatisticsDTO GetSingle(XContainer xc)
        {
            try
            {
                return new TeamProfilesStatisticsDTO
                {
                    Person = new PersonDTO(xc.Element("Person")),
                    HeaderText = xc.Element("HeaderText").GetString(""),
                    StatsCount = xc.Element("StatsCount").GetInt(0)
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for malformed XML and an empty list when no TeamProfilesStatistics elements
        /// exist, so callers must check for both.
        /// </summary>
        public static List<TeamProfilesStatisticsDTO> ParseList(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch
            {
                return null;
            }
        }

        public static List<TeamProfilesStatisticsDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<TeamProfilesStatisticsDTO>();
                // A null element yields an empty list instead of an exception.
                if (xe != null)
                {
                    foreach (var item in xe.Descendants("TeamProfilesStatistics"))
                    {
                        var dummy = GetSingle(item);
                        // Failed items are dropped here, so the list can be shorter than the
                        // number of matched elements.
                        if (dummy != null)
                        {
                            list.Add(dummy);
                        }
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
