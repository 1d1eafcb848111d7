using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A team a person has statistics for (GetPersonTeamsStatistics): the team in a row and pool,
    /// whether the person is a player or a coach on it, and the persons whose contact person
    /// statistics the person may see.
    /// </summary>
    public class PersonTeamsStatisticsDTO : BaseDTO
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public string ClubLogoImagePath { get; set; }
        public bool IsPlayer { get; set; }
        public bool IsCoach { get; set; }
        public List<PersonDTO> HOContactPersons { get; set; }

        /// <summary>
        /// Null when the element does not parse.
        /// </summary>
        public static PersonTeamsStatisticsDTO GetSingle(XElement xe)
        {
            try
            {
                return new PersonTeamsStatisticsDTO
                {
                    TeamId = xe.Element("TeamId").GetInt(0),
                    TeamName = xe.Element("TeamName").GetString(""),
                    RowId = xe.Element("RowId").GetInt(0),
                    RowName = xe.Element("RowName").GetString(""),
                    PoolId = xe.Element("PoolId").GetInt(0),
                    PoolName = xe.Element("PoolName").GetString(""),
                    ClubLogoImagePath = xe.Element("ClubLogoImagePath").GetString(""),
                    IsPlayer = xe.Element("IsPlayer").GetBoolean(),
                    IsCoach = xe.Element("IsCoach").GetBoolean(),
                    HOContactPersons = PersonDTO.GetList(xe.Element("HOContactPersons"))
                };
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Null when the reply is not XML.
        /// </summary>
        public static List<PersonTeamsStatisticsDTO> ParseList(string xml)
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
        /// Every PersonTeamsStatistics element below xe; teams that fail to parse are left out.
        /// </summary>
        public static List<PersonTeamsStatisticsDTO> GetList(XElement xe)
        {
            var list = new List<PersonTeamsStatisticsDTO>();
            foreach (var x in xe.Descendants("PersonTeamsStatistics"))
            {
                var item = GetSingle(x);
                if (item != null)
                    list.Add(item);
            }
            return list;
        }
    }
}
