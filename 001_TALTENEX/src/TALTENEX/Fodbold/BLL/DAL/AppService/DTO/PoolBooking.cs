/*
 * Turns an XML payload of pool bookings into PoolBooking objects. ParseList parses the text and
 * hands the root, after StripNameSpaces, to GetList. GetList finds every PoolBooking element at
 * any depth and builds each one through GetSingle. Malformed text gives null, while a document
 * with no booking elements gives an empty list. Entries that fail to build are dropped rather than
 * failing the whole list.
 */
using AlreTor.BLL;
using AlreTor.BLL.Utilities;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PoolBooking
    {
        public string AwayTeamName { get; set; }
        public string CurrentPoolId { get; set; }
        public string HomeTeamName { get; set; }
        public string ID { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchId { get; set; }
        /// <summary>
        /// GetSingle does not fill Matches or isLast, so parsed entries leave them at null and
        /// false.
        /// </summary>
        public List<MatchDTO> Matches { get; set; }
        public string PersonID { get; set; }
        public string PlayerName { get; set; }
        public string PoolId { get; set; }
        public Int32 Days { get; set; }
        public Int32 SumPoint { get; set; }
        public string TeamId { get; set; }
        public string TeamName { get; set; }
        public Int32 PersonTypeId { get; set; }
        public string PersonTypeName { get; set; }
        public bool isLast { get; set; }
        /// <summary>
        /// Most fields use Value and Int32.Parse. A missing element raises NullReferenceException,
        /// and a non-integer Days or SumPoint such as "3.5" raises FormatException. Either one
        /// turns the whole entry into null. MatchDate is read through
        /// DateUtils.ParseISO8601ExtendedDateString.
        /// </summary>
        public static PoolBooking GetSingle(XContainer xc)
        {
            try
            {
                return new PoolBooking
                {
                    AwayTeamName = xc.Element("AwayTeamName").Value,
                    CurrentPoolId = xc.Element("CurrentPoolId").Value,
                    HomeTeamName = xc.Element("HomeTeamName").Value,
                    ID = xc.Element("ID").Value,
                    MatchDate = DateUtils.ParseISO8601ExtendedDateString(xc.Element("MatchDate").Value),
                    MatchId = xc.Element("MatchId").Value,
                    PersonID = xc.Element("PersonID") .Value,
                    PlayerName = xc.Element("PlayerName").Value,
                    PoolId = xc.Element("PoolId").Value,
                    Days = Int32.Parse(xc.Element("Days").Value),
                    SumPoint = Int32.Parse(xc.Element("SumPoint").Value),
                    TeamId = xc.Element("TeamId").Value,
                    TeamName = xc.Element("TeamName").Value,
                    PersonTypeId = xc.Element("PersonTypeId").GetInt(),
                    PersonTypeName = xc.Element("PersonTypeName").GetString(),
                };
            }
            catch { return null; }
        }

        public static List<PoolBooking> ParseList(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch { return null; }
        }

        public static List<PoolBooking> GetList(XElement xe)
        {
            try
            {
                List<PoolBooking> retVal = new List<PoolBooking>();

                foreach (XElement xe1 in xe.Descendants("PoolBooking"))
                {
                    PoolBooking entry = PoolBooking.GetSingle(xe1);
                    // Null results from GetSingle are skipped, so one bad booking costs only that
                    // entry.
                    if (entry != null)
                        retVal.Add(entry);
                }
                return retVal;
            }
            catch (Exception) { return null; }
        }
    }
}
