/*
 * Turns an XML payload of PoolBookingNonTALTENEX elements into objects, along the same path as
 * PoolBooking. ParseList parses the text, passes the root through StripNameSpaces and gives it to
 * GetList, which builds each matching element through GetSingle. Dates such as StartDate, EndDate
 * and DateOfAssign come through GetDateTime, and counts such as NumberOfDays come through GetInt.
 * A null from ParseList means the XML text itself could not be parsed.
 */
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class PoolBookingNonTALTENEX
    {
        public string AwayTeamName { get; set; }
        public DateTime DateOfAssign { get; set; }
        public string Description { get; set; }
        public DateTime EndDate { get; set; }
        public string HomeTeamName { get; set; }
        public string ID { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchId { get; set; }
        public Int32 NumberOfDays { get; set; }
        public string PlayerName { get; set; }
        public string PoolId { get; set; }
        public DateTime StartDate { get; set; }
        public string PoolName { get; set; }
        public string RowName { get; set; }
        public Int32 PersonTypeId { get; set; }
        public string PersonTypeName { get; set; }
        /// <summary>
        /// Builds one non-TALTENEX booking. Every field is read through GetString, GetDateTime or
        /// GetInt rather than Value and Parse, but any exception they throw still turns the whole
        /// entry into null.
        /// </summary>
        public static PoolBookingNonTALTENEX GetSingle(XContainer xc)
        {
            try
            {
                // The initializer runs top to bottom, so the first element whose helper throws
                // stops the remaining reads, and the catch returns null for the entry.
                return new PoolBookingNonTALTENEX
                {
                    AwayTeamName = xc.Element("AwayTeamName").GetString(),
                    DateOfAssign = xc.Element("DateOfAssign").GetDateTime(),
                    Description = xc.Element("Description").GetString(),
                    EndDate = xc.Element("EndDate").GetDateTime(),
                    HomeTeamName = xc.Element("HomeTeamName").GetString(),
                    ID = xc.Element("ID").GetString(),
                    MatchDate = xc.Element("MatchDate").GetDateTime(),
                    MatchId = xc.Element("MatchId").GetString(),
                    NumberOfDays = xc.Element("NumberOfDays").GetInt(),
                    PlayerName = xc.Element("PlayerName").GetString(),
                    PoolId = xc.Element("PoolId").GetString(),
                    StartDate = xc.Element("StartDate").GetDateTime(),
                    PoolName = xc.Element("PoolName").GetString(),
                    RowName = xc.Element("RowName").GetString(),
                    PersonTypeId = xc.Element("PersonTypeId").GetInt(),
                    PersonTypeName = xc.Element("PersonTypeName").GetString()
                };
            }
            catch { return null; }
        }

        /// <summary>
        /// XDocument.Parse throws on malformed text, and that exception is caught here and returned
        /// as null. After a successful parse, Root is always an element.
        /// </summary>
        public static List<PoolBookingNonTALTENEX> ParseList(string xml)
        {
            try
            {
                return GetList(XDocument.Parse(xml).Root.StripNameSpaces());
            }
            catch { return null; }
        }

        /// <summary>
        /// Searches all descendants named PoolBookingNonTALTENEX and skips entries that fail to
        /// parse, so one bad row does not discard the rest of the list.
        /// </summary>
        public static List<PoolBookingNonTALTENEX> GetList(XElement xe)
        {
            try
            {
                List<PoolBookingNonTALTENEX> retVal = new List<PoolBookingNonTALTENEX>();

                // Descendants matches by exact name at any depth below xe. A root element with
                // this name is not included itself, but nested elements with this name are.
                foreach (XElement xe1 in xe.Descendants("PoolBookingNonTALTENEX"))
                {
                    PoolBookingNonTALTENEX entry = PoolBookingNonTALTENEX.GetSingle(xe1);
                    if (entry != null)
                        retVal.Add(entry);
                }
                // With no matching elements this is an empty list, not null.
                return retVal;
            }
            catch (Exception) { return null; }
        }
    }
}
