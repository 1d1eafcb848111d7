using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A person's assignment (role) on a team, read from a PersonTeamAssignment element: the
    /// team, the assignment and the person, with the team card flags used when officials are
    /// picked for a card.
    /// </summary>
    public class PersonTeamAssignmentDTO : BaseDTO
    {
        public int TeamId { get; set; }
        public int AssignmentId { get; set; }
        public string AssignmentName { get; set; }
        public PersonDTO Person { get; set; }
        public bool IsOnTeamCard { get; set; }
        public bool IsBlocked { get; set; }
        public string BlockedReason { get; set; }

        /// <summary>
        /// Returns false on the first read that throws; values read before it stay set.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                TeamId = xe.Element("TeamId").GetInt(0);
                AssignmentId = xe.Element("AssignmentId").GetInt(0);
                AssignmentName = xe.Element("AssignmentName").GetString("");
                Person = new PersonDTO(xe.Element("Person"));
                IsOnTeamCard = xe.Element("IsOnTeamCard").GetBoolean();
                IsBlocked = xe.Element("IsBlocked").GetBoolean();
                BlockedReason = xe.Element("BlockedReason").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static ServiceResult<PersonTeamAssignmentDTO> ParseList(string xml)
        {
            try
            {
                return new ServiceResult<PersonTeamAssignmentDTO>(GetList(XDocument.Parse(xml).Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<PersonTeamAssignmentDTO>(false, ex);
            }
        }

        /// <summary>
        /// Every PersonTeamAssignment element below xe; ones that fail to parse are left out.
        /// </summary>
        public static List<PersonTeamAssignmentDTO> GetList(XElement xe)
        {
            var list = new List<PersonTeamAssignmentDTO>();
            foreach (var x in xe.Descendants("PersonTeamAssignment"))
            {
                var item = new PersonTeamAssignmentDTO();
                if (item.ParseXElement(x))
                    list.Add(item);
            }
            return list;
        }
    }
}
