/*
 * Maps XML holding a match number, a position number and whether the person is on the match into
 * PositionStatisticsDTO objects. ParseSingle and ParseList take raw XML, strip namespaces from the
 * root and hand the element to GetSingle or GetList. GetList calls GetSingle once for each
 * PositionStatistics element. ParseSingle reports parse failures through a ServiceResult, while
 * the other methods return null.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PositionStatisticsDTO : BaseDTO
    {
        public int MatchNumber { get; set; }

        public int PositionNumber { get; set; }

        public bool PersonOnMatch { get; set; }

        /// <summary>
        /// Only XDocument.Parse or StripNameSpaces can reach this catch, because GetSingle swallows
        /// its own errors. A failed field read therefore gives a ServiceResult built from a null
        /// item.
        /// </summary>
        public static ServiceResult<PositionStatisticsDTO> ParseSingle(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                PositionStatisticsDTO item = GetSingle(xe);
                return new ServiceResult<PositionStatisticsDTO>(item);
            }
            catch (System.Exception ex)
            {
                return new ServiceResult<PositionStatisticsDTO>(false, ex);
            }
        }

        public static PositionStatisticsDTO GetSingle(XContainer xc)
        {
            try
            {
                PositionStatisticsDTO i = new PositionStatisticsDTO()
                {
                    MatchNumber = xc.Element("MatchNumber").GetInt(),
                    PositionNumber = xc.Element("PositionNumber").GetInt(),
                    PersonOnMatch = xc.Element("PersonOnMatch").GetBoolean()
                };
                return i;
            }
            catch
            {
                return null;
            }
        }

        public static List<PositionStatisticsDTO> ParseList(string xml)
        {
            try
            {
                XElement xe = XDocument.Parse(xml).Root.StripNameSpaces();
                return GetList(xe);
            }
            catch
            {
                return null;
            }
        }

        public static List<PositionStatisticsDTO> GetList(XElement xe)
        {

            try
            {
                var itemList = new List<PositionStatisticsDTO>();
                // A null element gives an empty list here instead of reaching the catch.
                if (xe != null)
                {
                    // The name searched for is PositionStatistics, without the DTO suffix of the
                    // class name.
                    foreach (XElement element in xe.Descendants("PositionStatistics"))
                    {
                        var item = PositionStatisticsDTO.GetSingle(element);
                        if (item != null) itemList.Add(item);
                    }
                }
                return itemList;
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
    }
}
