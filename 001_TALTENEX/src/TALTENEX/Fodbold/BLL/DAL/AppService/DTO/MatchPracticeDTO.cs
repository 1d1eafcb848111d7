/*
 * Parses practice match entries from service XML into MatchPracticeDTO objects. Each carries
 * match, pool, date, time, team names, title, stadium, settlement type and level. ParseSingle and
 * ParseList parse the text, strip namespaces and wrap either the result or the parsing exception
 * in a ServiceResult. GetSingle reads one element and hands Stadium, SettlementType and Level to
 * their own GetSingle methods. It then sets the inherited GroupDateTime from the date and time,
 * and any error gives null. MonthName looks up the Danish month name for Date.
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
    public class MatchPracticeDTO : BaseGroupableDTO
    {
        // <Id>int</Id>
        public int Id { get; set; }
        // <PoolId>int</PoolId>
        public int PoolId { get; set; }
        // <MatchId>int</MatchId>
        public int MatchId { get; set; }
        // <Date>string</Date> // yyyy-MM-dd
        public DateTime Date { get; set; }
        // <Time>string</Time> // 19:30:00
        public TimeSpan Time { get; set; }
         // <HomeTeamName>string</HomeTeamName>
        public string HomeTeamName { get; set; }
        // <AwayTeamName>string</AwayTeamName>
        public string AwayTeamName { get; set; }
        // <MatchRequest>
        //   <ID>int</ID>
        //   <Title>string</Title>
        // </MatchRequest>
        public string Title { get; set; }
        // <Stadium>
        //   See Stadium class for properties.
        // </Stadium>
        public Stadium Stadium { get; set; }
        // <SettlementType>
        //   Active, Currency, NoPayment
        // </SettlementType>
        public PracticeSettlementTypeDTO SettlementType { get; set; }
        // <Level>
        //   int(1-6)
        //   A-course = 1,B-course = 2,C1-course = 3,C2-course = 4,D1-course = 5,D2-course = 6
        // </Level>
        public PracticeLevelDTO Level { get; set; }

        /// <summary>
        /// Date.Month runs from 1 to 12, but the array is indexed from 0, hence the subtraction.
        /// For example, a March date reads index 2, and a Date left at its default has month 1 and
        /// reads index 0.
        /// </summary>
        public string MonthName
        {
            get { return AlreTor.BLL.Utilities.DateUtils.DanishMonthNames[Date.Month - 1]; }
        }

        public static ServiceResult<MatchPracticeDTO> ParseSingle(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                // The root element itself is read as the item. If GetSingle fails, the
                // ServiceResult is built around null rather than reaching the catch.
                return new ServiceResult<MatchPracticeDTO>(GetSingle(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchPracticeDTO>(false, ex);
            }
        }

        public static ServiceResult<MatchPracticeDTO> ParseList(string xml)
        {
            try
            {
                XDocument xdoc = XDocument.Parse(xml);
                XElement xe = xdoc.Root.StripNameSpaces();

                return new ServiceResult<MatchPracticeDTO>(GetList(xe));
            }
            catch (Exception ex)
            {
                return new ServiceResult<MatchPracticeDTO>(false, ex);
            }
        }

        public static MatchPracticeDTO GetSingle(XContainer xc)
        {
            try
            {
                // Title comes from the nested MatchRequest element. If MatchRequest is missing,
                // Element returns null and the chained Element call throws, so the catch below
                // turns the whole item into null.
                MatchPracticeDTO mpdto = new MatchPracticeDTO
                {
                    Id = xc.Element("Id").GetInt(0),
                    PoolId = xc.Element("PoolId").GetInt(0),
                    MatchId = xc.Element("MatchId").GetInt(0),
                    Date = xc.Element("Date").GetDateTime(),
                    Time = xc.Element("Time").GetTimeSpan(),
                    HomeTeamName = xc.Element("HomeTeamName").GetString(""),
                    AwayTeamName = xc.Element("AwayTeamName").GetString(""),
                    Title = xc.Element("MatchRequest").Element("Title").GetString(""),
                    Stadium = Stadium.GetSingle(xc.Element("Stadium")),
                    SettlementType = PracticeSettlementTypeDTO.GetSingle(xc.Element("SettlementType")),
                    Level = PracticeLevelDTO.GetSingle(xc.Element("Level"))
                };

                // GroupDateTime combines Date with the hour and minute of Time. For example, a
                // Time of 19:30:00 contributes 19 and 30, and any seconds are dropped.
                mpdto.GroupDateTime = mpdto.Date.Time(mpdto.Time.Hours, mpdto.Time.Minutes);

                return mpdto;
            }
            catch
            {
                return null;
            }
        }

        public static List<MatchPracticeDTO> GetList(XElement xe)
        {
            try
            {
                List<MatchPracticeDTO> al = new List<MatchPracticeDTO>();
                // Descendants matches MatchPractice elements at any depth in document order. A
                // child that GetSingle could not read is kept as a null entry.
                foreach (XElement item in xe.Descendants("MatchPractice"))
                {
                    al.Add(GetSingle(item));
                }
                return al;
            }
            catch
            {
                return null;
            }
        }
    }
}
