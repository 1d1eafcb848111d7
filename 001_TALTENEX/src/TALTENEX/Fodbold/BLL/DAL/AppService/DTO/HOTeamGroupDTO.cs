/*
 * Holds one team group parsed from XML. An instance is filled either by the XElement constructor
 * or by ParseXElement. The static GetList gathers every TeamGroup descendant of an element into a
 * list, and HOTeamMemberDTO builds one group from each member's TeamGroup element.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class HOTeamGroupDTO : BaseDTO
    {
        public int Id { get; set; }
        /// <summary>
        /// Has a private setter, so only ParseXElement fills it.
        /// </summary>
        public string Color { get; private set; }
        public string Name { get; set; }
        public int TeamGroupAccessId { get; set; }


        #region Constructors
        public HOTeamGroupDTO() { IsTest = Config.Test.HO; }

        /// <summary>
        /// Ignores the parse result. With a null element the first Element call throws inside the
        /// try, leaving Id at 0 and the strings null, and IsTest is not assigned.
        /// </summary>
        public HOTeamGroupDTO(XElement xe) { ParseXElement(xe); }
        #endregion


        #region Parsing
        #region Parsing methods

        public bool ParseXElement(XElement xe)
        {
            try
            {
                Id = xe.Element("Id").GetInt();
                Color = xe.Element("Color").GetString("");
                Name = xe.Element("Name").GetString("");
                TeamGroupAccessId = xe.Element("TeamGroupAccessId").GetInt();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Parsing - Static
        public static List<HOTeamGroupDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<HOTeamGroupDTO>() { };

                // Each TeamGroup element is parsed into a fresh instance and dropped if its parse
                // fails. An exception outside item parsing makes the whole call return null.
                foreach (var xPerson in xe.Descendants("TeamGroup"))
                {
                    var person = new HOTeamGroupDTO();
                    if (person.ParseXElement(xPerson))
                    {
                        list.Add(person);
                    }
                }

                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion
        #endregion
    }
}
