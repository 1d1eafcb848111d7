/*
 * Holds two nested lists for a team activity: the task entries for a person and the members.
 * ParseXElement fills both by delegating to the static GetList methods of HOTeamTaskDTO and
 * HOTeamMemberDTO on the named child elements. ParseSingleXml treats a service response as one
 * such record, while ParseListXml and the static GetList treat it as many
 * TeamActivityPersonMembers elements stored in ListOutput. Both private parsers call the base
 * ParseXml before building their own XDocument, and both report the result through the base
 * completion and failure events. The parameterless constructor is the only one that sets IsTest,
 * from the HO test flag.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class HOTeamActivityPersonMembersDTO : BaseDTO
    {
        
        public List<HOTeamTaskDTO> TeamActivityTaskPerson { get; private set; }
        
        public List<HOTeamMemberDTO> Members { get; private set; }
        
        public List<HOTeamActivityPersonMembersDTO> ListOutput { get; private set; }
        public HOTeamActivityPersonMembersDTO()
        {
            IsTest = Config.Test.HO;
        }
        
        public HOTeamActivityPersonMembersDTO(XElement xe)
        {
            // Any parse failure is swallowed here; the lists stay null, or only the task list is
            // set if the members lookup throws.
            ParseXElement(xe);
        }
        private void ParseSingleXml(string serviceResponse)
        {
            try
            {
                // Inside the try, so an exception from the base parser becomes a failure event
                // rather than escaping.
                base.ParseXml(serviceResponse);
                xdoc = XDocument.Parse(serviceResponse);

                // The root itself is the record here, not a container of TeamActivityPersonMembers
                // elements.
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
        private bool ParseListXml(string xml)
        {
            // Outside the try, so exceptions from the base parser propagate to the caller.
            base.ParseXml(xml);
            try
            {
            
                xdoc = XDocument.Parse(xml);
                // A null list means GetList caught an exception; an empty list still raises
                // completion.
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
                // An exception in this block is reported only through the false return value; no
                // failure event is raised.
                return false;
            }
        } 
        
        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Each list comes from the child DTO's own GetList on the named child element;
                // what a missing child yields is up to those methods.
                TeamActivityTaskPerson = HOTeamTaskDTO.GetList(xe.Element("TeamActivityTaskPerson"));
                Members = HOTeamMemberDTO.GetList(xe.Element("Members"));

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        public static List<HOTeamActivityPersonMembersDTO> GetList(XElement xe)
        {
            try
            {
                List<HOTeamActivityPersonMembersDTO> list = new List<HOTeamActivityPersonMembersDTO>();
                // There is no empty-text check before scanning; a root with no matching
                // descendants simply gives an empty list.
                foreach (var element in xe.Descendants("TeamActivityPersonMembers")) {
                
                    HOTeamActivityPersonMembersDTO result = new HOTeamActivityPersonMembersDTO();
                    // Elements whose parse throws are dropped instead of failing the whole list.
                    if (result.ParseXElement(element))
                    {
                        list.Add(result);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                // Reached when the scan throws, for instance on a null xe; callers read null as a
                // parsing failure.
                return null;
            }
        }
    }
}
