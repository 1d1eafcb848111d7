/*
 * Holds a team person, made up of an id and an assignment name parsed from XML, and is nested
 * inside HOTeamDTO and HOTeamMemberDTO. The XElement constructor fills an instance straight from
 * an element. GetList collects every TeamPerson descendant into a list and drops entries whose
 * parse fails. ParseSingleXml and ParseListXml follow the same event-raising pattern as the
 * sibling DTOs.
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
    public class HOTeamPersonDTO : BaseDTO
    {
        public int Id { get; private set; }
        public string TeamAssignmentName { get; private set; }

        #region Output
        /// <summary>
        /// Excluded from JSON, so serializing an instance leaves out the parsed list.
        /// </summary>
        [JsonIgnore]
        public List<HOTeamPersonDTO> ListOutput { get; private set; }
        #endregion


        #region Constructors
        public HOTeamPersonDTO() { IsTest = Config.Test.HO; }

        public HOTeamPersonDTO(XElement xe) 
        {
            // Ignores the result. With a null element the first Element call throws inside the
            // try, so the instance keeps Id 0 and a null TeamAssignmentName.
            ParseXElement(xe);            
        }
        #endregion


        #region Parsing
        #region Parsing single object
        void ParseSingleXml(string serviceResponse)
        {
            try
            {
                base.ParseXml(serviceResponse);

                xdoc = XDocument.Parse(serviceResponse);

                if (ParseXElement(xdoc.Root.StripNameSpaces()))
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }
            }
            catch (Exception ex)
            {
                RaiseOnFailure(ex, "Parsing error");
            }
        }
        #endregion


        #region Parsing list
        bool ParseListXml(string xml)
        {
            base.ParseXml(xml);

            try
            {
                xdoc = XDocument.Parse(xml);

                ListOutput = GetList(xdoc.Root.StripNameSpaces());
                if (ListOutput != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    RaiseOnFailure("Parsing error");
                }

                return true;
            }
            catch (Exception)
            {
                // An exception here only returns false; no failure event is raised.
                return false;
            }
        }
        #endregion

        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Reads the element named ID in capitals, where the sibling DTOs read Id.
                Id = xe.Element("ID").GetInt();
                TeamAssignmentName = xe.Element("TeamAssignmentName").GetString("");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion


        #region Parsing - Static

        public static List<HOTeamPersonDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<HOTeamPersonDTO>() { };

                // Each TeamPerson element at any depth becomes one instance, and a failed parse
                // drops only that entry.
                foreach (var xPerson in xe.Descendants("TeamPerson"))
                {
                    var person = new HOTeamPersonDTO();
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
    }
}
