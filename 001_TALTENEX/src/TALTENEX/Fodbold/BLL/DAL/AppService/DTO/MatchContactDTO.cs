/*
 * Represents one contact attached to a match, made up of a person, role details and an assignment
 * name, and loads the list of contacts. GetList posts the match, pool, row, team and stadium ids
 * to GetRefMatchContact. ParseListXml then builds Result from the static GetList, which turns each
 * MatchContact element into an instance through ParseItemXElement. Elements that fail to parse are
 * skipped, and completion is raised only when the resulting list is non-null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchContactDTO : BaseGroupableDTO
    {
	    public MatchContactDTO()
	    {           
            this.IsTest = Config.Test.Match;
	    }

        /// <summary>
        /// Builds an instance directly from an element. The bool from ParseItemXElement is ignored,
        /// so a failed parse leaves defaults in place. This constructor does not set IsTest.
        /// </summary>
        public MatchContactDTO(XElement xe)
        {
            this.ParseItemXElement(xe);
        }

        public PersonDTO Person { get; set; }
        
        public string RoleName { get; set; }
        public string RoleIcon { get; set; }
        public int RoleTypeId { get; set; }
        public string RoleShortName { get; set; }
        
        public string AssignmentName { get; set; }

        public ServiceResult<MatchContactDTO> Result { get; set; }

        public void GetList(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId)
        {
            serviceMethod = "GetRefMatchContact";
      
            var payload = new PostPayload();
            payload.AddItem("Match", matchId);
            payload.AddItem("Pool", poolId);
            payload.AddItem("Row", rowId);
            payload.AddItem("HomeTeam", homeTeamId);
            payload.AddItem("AwayTeam", awayTeamId);
            payload.AddItem("Stadium", stadiumId);
            // This request always asks the service not to show the referee contact.
            payload.AddItem("ShowRefContact", false);

            string payloadXml = payload.ToXml(PostPayload.XmlEncoding.UTF_8, true);
            Console.WriteLine("POST PAYLOAD: {0}{1}", System.Environment.NewLine, payloadXml);
            this.RunPostRequest(payloadXml, serviceResponse => ParseListXml(serviceResponse), (ex, des) => { RaiseOnFailure(ex, des); });
        }

        /// <summary>
        /// ParseXml runs before the try, so an exception from it is not turned into a false return.
        /// Inside the try, an exception returns false and raises neither completion nor failure.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            this.ParseXml(xml);

            try
            {
                this.xdoc = XDocument.Parse(xml);
                this.Result = new ServiceResult<MatchContactDTO>(GetList(xdoc.Root.StripNameSpaces()));
                if (this.Result.List != null)
                {
                    RaiseOnComplete();
                }
                else
                {
                    // A null list from the static GetList is reported as a parsing failure, but
                    // the method still returns true.
                    RaiseOnFailure("Parsing error");
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true when every field was read. Person is assigned first, so if a later step
        /// throws, the object keeps the fields already set and false is returned.
        /// </summary>
        public bool ParseItemXElement(XElement xe)
        {
            try
            {
                this.Person = new PersonDTO(xe.Element("Person"));

                RoleName = xe.Element("RoleName").GetString("");
                RoleIcon = xe.Element("RoleIcon").GetString("");                
                RoleTypeId = xe.Element("RoleTypeId").GetInt(0);
                RoleShortName = xe.Element("RoleShortName").GetString("");

                AssignmentName = xe.Element("AssignmentName").GetString("");
                                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Collects MatchContact elements at any depth and keeps only those that parse. For three
        /// elements where the second fails, a list of two is returned. An exception outside a
        /// single item's parse gives null rather than a partial list.
        /// </summary>
        public static List<MatchContactDTO> GetList(XElement xe)
        {
            try
            {              
                List<MatchContactDTO> list = new List<MatchContactDTO>();
                foreach (var c in xe.Descendants("MatchContact"))
                {
                    MatchContactDTO i = new MatchContactDTO();
                
                    if (i.ParseItemXElement(c))
                    {
                        list.Add(i);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
