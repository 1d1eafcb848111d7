/*
 * Models one player's appearance in a match, with shirt number, captaincy, type text and card
 * flags, plus the player record built by NTeamPlayerDTO. NTeamMatchDTO collects these through
 * GetList over MatchPlayer elements. ParseXml and ParseListXml raise completion or failure events
 * for direct responses.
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
    public class NTeamMatchPlayerDTO : BaseDTO
    {
        public NTeamPlayerDTO Player { get; set; }
        public int ShirtNumber { get; set; }
        public bool IsCaptain { get; set; }
        public string TypeName { get; set; }
        public bool YellowCard { get; set; }
        public bool SecondYellowCard { get; set; }
        public bool RedCard { get; set; }
        public ServiceResult<NTeamMatchPlayerDTO> Result { get; set; }

        public NTeamMatchPlayerDTO()
            : base()
        {
            IsTest = Config.Test.NTeam;
        }

        /// <summary>
        /// No IsTest assignment happens here and a failed parse is not reported, so the instance
        /// holds only the fields set before the failure.
        /// </summary>
        public NTeamMatchPlayerDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        /// <summary>
        /// Result is not assigned on this path even on success; success is signalled only by the
        /// completion event.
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

        /// <summary>
        /// A thrown exception returns false with no event raised. A null list from GetList raises
        /// failure and still returns true.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                XElement root = xdoc.Root.StripNameSpaces();
                this.Result = new ServiceResult<NTeamMatchPlayerDTO>(GetList(root));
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
        /// Player is built first. Because its constructor swallows errors, it never fails this
        /// parse, so only the later fields can make this return false.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.Player = new NTeamPlayerDTO(xe.Element("Player"));
                this.ShirtNumber = xe.Element("ShirtNumber").GetInt();
                this.IsCaptain = xe.Element("IsCaptain").GetBoolean();
                this.TypeName = xe.Element("TypeName").GetString();
                this.YellowCard = xe.Element("YellowCard").GetBoolean();
                this.SecondYellowCard = xe.Element("SecondYellowCard").GetBoolean();
                this.RedCard = xe.Element("RedCard").GetBoolean();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<NTeamMatchPlayerDTO> GetList(XElement xe)
        {
            try
            {
                List<NTeamMatchPlayerDTO> list = new List<NTeamMatchPlayerDTO>();
                // Descendants searches all depths below xe for MatchPlayer, and entries that fail
                // to parse are left out. A null xe throws inside the try, so null is returned.
                foreach (XElement element in xe.Descendants("MatchPlayer"))
                {
                    NTeamMatchPlayerDTO instance = new NTeamMatchPlayerDTO();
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
    }
}
