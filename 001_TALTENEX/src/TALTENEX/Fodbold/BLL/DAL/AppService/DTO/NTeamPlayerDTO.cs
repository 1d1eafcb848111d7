/*
 * Models a national-team player, with personal data, club, position, image and a list of
 * statistics, and fetches it from the service. GetNationalTeamPlayerInfo posts the player id, and
 * the success callback runs ParseXml, which fills this instance through ParseXElement, wraps it in
 * Result and raises completion. Any failure goes to RaiseOnFailure. NTeamMatchEventDTO and
 * NTeamMatchPlayerDTO use the same ParseXElement through the XElement constructor. GetList and
 * Parse build instances from XML without a request.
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
    public class NTeamPlayerDTO : BaseDTO
    {
        public int Id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTime DateOfBirth { get; set; }
        public int Height { get; set; }
        public int Weight { get; set; }
        public string ClubName { get; set; }
        public string PositionName { get; set; }
        public string ProfileImageUrl { get; set; }
        public List<NTeamPlayerStatisticsDTO> Statistics { get; set; }
        public ServiceResult<NTeamPlayerDTO> Result { get; set; }

        public NTeamPlayerDTO()
            : base()
        {
            IsTest = Config.Test.NTeam;
        }

        /// <summary>
        /// Used for nested Player elements. A null or malformed element gives an instance with
        /// default values, because the parse result is ignored and exceptions stay inside
        /// ParseXElement.
        /// </summary>
        public NTeamPlayerDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// serviceMethod is assigned before RunPostRequest is called, and the id is sent under the
        /// Player key of the payload.
        /// </summary>
        public void GetNationalTeamPlayerInfo(int player)
        {
            serviceMethod = "GetNationalTeamPlayerInfo";
            PostPayload payload = new PostPayload();
            payload.AddItem("Player", player);
            RunPostRequest(payload.ToXml(), (serviceResponse) => { ParseXml(serviceResponse); }, (ex, description) => { RaiseOnFailure(ex, description); });
        }

        /// <summary>
        /// Result is set to this instance only after ParseXElement succeeds. When the failure event
        /// fires, Result is still unassigned or holds an earlier value.
        /// </summary>
        protected override void ParseXml(string serviceResponse)
        {
            base.ParseXml(serviceResponse);
            try
            {
                xdoc = XDocument.Parse(serviceResponse);
                XElement root = xdoc.Root.StripNameSpaces();
                if (ParseXElement(root))
                {
                    Result = new ServiceResult<NTeamPlayerDTO>(this);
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
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                XElement root = xdoc.Root.StripNameSpaces();
                this.Result = new ServiceResult<NTeamPlayerDTO>(GetList(root));
                if (this.Result.List != null)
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
                return false;
            }
        }

        /// <summary>
        /// Any exception while reading fields returns false and leaves the fields assigned before
        /// it in place; Statistics is read last, from the lStatistics element.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.Id = xe.Element("Id").GetInt();
                this.FirstName = xe.Element("FirstName").GetString();
                this.LastName = xe.Element("LastName").GetString();
                this.DateOfBirth = xe.Element("DateOfBirth").GetDateTime();
                this.Height = xe.Element("Height").GetInt();
                this.Weight = xe.Element("Weight").GetInt();
                this.ClubName = xe.Element("ClubName").GetString();
                this.PositionName = xe.Element("PositionName").GetString();
                this.ProfileImageUrl = xe.Element("ProfileImageUrl").GetString();
                this.Statistics = NTeamPlayerStatisticsDTO.GetList(xe.Element("lStatistics"));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<NTeamPlayerDTO> GetList(XElement xe)
        {
            try
            {
                List<NTeamPlayerDTO> list = new List<NTeamPlayerDTO>();
                // Descendants matches Player elements at any depth, so Player elements nested
                // inside other Player elements are listed as well. Failed parses are skipped, and
                // a null xe gives null.
                foreach (XElement element in xe.Descendants("Player"))
                {
                    NTeamPlayerDTO instance = new NTeamPlayerDTO();
                    if (instance.ParseXElement(element))
                    {
                        list.Add(instance);
                    }
                }
                return list;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// XDocument.Parse runs before the try, so malformed response text throws to the caller,
        /// while a parse that returns false gives null.
        /// </summary>
        public static NTeamPlayerDTO Parse(string response)
        {
            XElement xe = XDocument.Parse(response).Root.StripNameSpaces();
            try
            {
                NTeamPlayerDTO instance = new NTeamPlayerDTO();
                if (instance.ParseXElement(xe))
                {
                    return instance;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
