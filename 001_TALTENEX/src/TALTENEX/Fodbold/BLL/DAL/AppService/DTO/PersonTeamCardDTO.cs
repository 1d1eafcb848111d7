using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A person found by the team card person search (GetPersonTeamCard), read from a
    /// PersonTeamCard element. ABList ("A" or "B") is the list the person belongs to when the
    /// card is an A/B list; the rows are grouped by it. ShirtNumber is the number the person
    /// already has, if any.
    /// </summary>
    public class PersonTeamCardDTO : BaseDTO
    {
        public PersonDTO Person { get; set; }
        public string ABList { get; set; }
        public int? ShirtNumber { get; set; }
        public bool IsOnTeamCard { get; set; }
        public bool IsBlocked { get; set; }
        public string BlockedReason { get; set; }
        public bool HasQuarantine { get; set; }
        public string QuarantineText { get; set; }

        /// <summary>
        /// Returns false on the first read that throws; values read before it stay set.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                Person = new PersonDTO(xe.Element("Person"));
                ABList = xe.Element("ABList").GetString("");
                ShirtNumber = xe.Element("ShirtNumber").GetNullableInt();
                IsOnTeamCard = xe.Element("IsOnTeamCard").GetBoolean();
                IsBlocked = xe.Element("IsBlocked").GetBoolean();
                BlockedReason = xe.Element("BlockedReason").GetString("");
                HasQuarantine = xe.Element("HasQuarantine").GetBoolean();
                QuarantineText = xe.Element("QuarantineText").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static ServiceResult<PersonTeamCardDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<PersonTeamCardDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<PersonTeamCardDTO>(false, ex);
            }
        }

        /// <summary>
        /// Every PersonTeamCard element below xe; ones that fail to parse are left out.
        /// </summary>
        public static List<PersonTeamCardDTO> GetList(XElement xe)
        {
            var list = new List<PersonTeamCardDTO>();
            foreach (var x in xe.Descendants("PersonTeamCard"))
            {
                var item = new PersonTeamCardDTO();
                if (item.ParseXElement(x))
                    list.Add(item);
            }
            return list;
        }
    }
}
