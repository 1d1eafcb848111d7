using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// One player's counts for a team in a pool (GetPlayerStatistics), or the logged-in player's
    /// own counts inside a team statistic (its PlayerStatistic element). StatsCount is not read
    /// from the service: the statistics view copies the chosen count into it.
    /// </summary>
    public class PlayerStatisticsDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }
        public int Matches { get; set; }
        public int Goals { get; set; }
        public int Assists { get; set; }
        public int YellowCards { get; set; }
        public int RedCards { get; set; }
        public int MOMs { get; set; }
        public int SubstitutionIn { get; set; }
        public int SubstitutionOut { get; set; }
        public int StatsCount { get; set; }

        public PlayerStatisticsDTO() { }

        /// <summary>
        /// The parse result is ignored; a malformed element leaves the counts at 0.
        /// </summary>
        public PlayerStatisticsDTO(XElement xe)
        {
            ParseItemXElement(xe);
        }

        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                Person = new PersonDTO(xe.Element("Person"));
                Matches = xe.Element("Matches").GetInt(0);
                Goals = xe.Element("Goals").GetInt(0);
                Assists = xe.Element("Assists").GetInt(0);
                YellowCards = xe.Element("YellowCards").GetInt(0);
                RedCards = xe.Element("RedCards").GetInt(0);
                MOMs = xe.Element("MOMs").GetInt(0);
                SubstitutionIn = xe.Element("SubstitutionIn").GetInt(0);
                SubstitutionOut = xe.Element("SubstitutionOut").GetInt(0);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Null when the reply is not XML.
        /// </summary>
        public static List<PlayerStatisticsDTO> ParseList(string xml)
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

        /// <summary>
        /// Every PlayerStatistics element below xe; a null xe gives an empty list, and players
        /// that fail to parse are left out.
        /// </summary>
        public static List<PlayerStatisticsDTO> GetList(XElement xe)
        {
            var list = new List<PlayerStatisticsDTO>();
            if (xe == null)
                return list;
            foreach (var x in xe.Descendants("PlayerStatistics"))
            {
                var item = new PlayerStatisticsDTO();
                if (item.ParseItemXElement(x))
                    list.Add(item);
            }
            return list;
        }
    }
}
