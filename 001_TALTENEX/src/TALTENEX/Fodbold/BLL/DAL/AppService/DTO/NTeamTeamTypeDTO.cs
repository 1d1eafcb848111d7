/*
 * Represents a team type, an Id and a Name, and fetches the national-team team types for a gender
 * from the remote service. GetNationalTeamTeamTypes posts a Gender payload and routes the response
 * to ParseListXml. ParseListXml builds Result from every TeamType element via GetList and raises
 * completion or failure. ParseList does the same list parsing statically and returns a failed
 * ServiceResult instead of raising events. ParseXml reads a response root as a single team type.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;


namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class NTeamTeamTypeDTO : BaseDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public ServiceResult<NTeamTeamTypeDTO> Result { get; set; }

        public NTeamTeamTypeDTO()
            : base()
        {
            this.IsTest = Config.Test.NTeam;
        }

        /// <summary>
        /// This constructor does not set IsTest from Config.Test.NTeam, and it ignores the result
        /// of ParseXElement.
        /// </summary>
        public NTeamTeamTypeDTO(XElement xe)
        {
            this.ParseXElement(xe);
        }

        public void GetNationalTeamTeamTypes(int gender)
        {
            serviceMethod = "GetNationalTeamTeamTypes";

            PostPayload payload = new PostPayload();
            payload.AddItem("Gender", gender);

            // Success goes to ParseListXml, not to the ParseXml override, so the response is read
            // as a list of TeamType elements. Request errors are forwarded unchanged to
            // RaiseOnFailure.
            this.RunPostRequest
            (
                payload.ToXml(PostPayload.XmlEncoding.UTF_8, true),
                (serviceResponse) =>
                {
                    // Handle XML response
                    this.ParseListXml(serviceResponse);
                },
                (ex, description) =>
                {
                    this.RaiseOnFailure(ex, description);
                }
            );
        }

        /// <summary>
        /// Any exception, including malformed XML, becomes a ServiceResult built with false and the
        /// exception. No events fire, because the method is static.
        /// </summary>
        public static ServiceResult<NTeamTeamTypeDTO> ParseList(string xml)
        {
            try
            {
                var xdoc = XDocument.Parse(xml);
                xdoc.Root.StripNameSpaces();

                // A null list from GetList is passed straight to the ServiceResult constructor.
                return new ServiceResult<NTeamTeamTypeDTO>(NTeamTeamTypeDTO.GetList(xdoc.Root.StripNameSpaces()));
            }
            catch (Exception ex)
            {
                return new ServiceResult<NTeamTeamTypeDTO>(false, ex);
            }
        }

        protected override void ParseXml(string serviceResponse)
        {
            base.ParseXml(serviceResponse);

            try
            {
                this.xdoc = XDocument.Parse(serviceResponse);

                if (this.ParseXElement(this.xdoc.Root.StripNameSpaces()))
                    this.RaiseOnComplete();
                else
                    this.RaiseOnFailure("Parsing error");
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
            }
        }

        public bool ParseListXml(string xml)
        {
            // Unlike the player statistics version, the catch here raises a failure event before
            // returning false. True is still returned after the null-list failure event.
            base.ParseXml(xml);
            try
            {
                this.xdoc = XDocument.Parse(xml);

                this.Result = new ServiceResult<NTeamTeamTypeDTO>(NTeamTeamTypeDTO.GetList(this.xdoc.Root.StripNameSpaces()));

                if (this.Result.List != null)
                    this.RaiseOnComplete();
                else
                    this.RaiseOnFailure("Parsing error");

                return true;
            }
            catch (Exception ex)
            {
                this.RaiseOnFailure(ex, "Parsing error");
                return false;
            }
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                // Values fall back to the defaults 0 and the empty string. If only Name throws, Id
                // stays assigned.
                this.Id = xe.Element("Id").GetInt(0);
                this.Name = xe.Element("Name").GetString("");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            
        }

        public static List<NTeamTeamTypeDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<NTeamTeamTypeDTO>();
                // Descendants finds TeamType elements at any depth. Each one goes through the
                // parameterless constructor, so IsTest is set, and entries that fail ParseXElement
                // are skipped.
                foreach (var item in xe.Descendants("TeamType"))
                {
                    var m = new NTeamTeamTypeDTO();
                    if (m.ParseXElement(item))
                        list.Add(m);
                }

                return list;
            }
            catch (Exception)
            {
                // A null here, rather than an empty list, is what makes ParseListXml raise its
                // failure event.
                return null;
            }
        }
    }
}
