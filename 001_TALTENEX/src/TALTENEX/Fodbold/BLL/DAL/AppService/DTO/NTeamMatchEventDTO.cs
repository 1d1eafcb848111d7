/*
 * Models one match event, such as a card or a goal, read from the service's XML. NTeamMatchDTO
 * builds these through GetList over MatchEvent elements. ParseXElement fills the fields and
 * reports failure as false, and ParseXml and ParseListXml wrap it with completion or failure
 * events for direct responses.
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
    public class NTeamMatchEventDTO : BaseDTO
    {
        /// <summary>
        /// Each member carries an explicit value, so EventType depends on those values and not on
        /// declaration order; the EventTypeId text is converted to this enum by ToEnum.
        /// </summary>
        public enum MatchEventType
        {
            YellowCard_RedCard = 969,
            YellowCard2 = 970,
            RedCard = 971,
            YellowCard1 = 972,
            Goal = 974,
            OwnGoal = 975
        }

        public int MatchTime { get; set; }
        public MatchEventType EventType { get; set; }
        public string EventTypeName { get; set; }
        public int HomeScore { get; set; }
        public int AwayScore { get; set; }
        public NTeamPlayerDTO Player { get; set; }
        public string OpponentPlayerName { get; set; }
        public string Remark { get; set; }
        public ServiceResult<NTeamMatchEventDTO> Result { get; set; }

        public NTeamMatchEventDTO()
            : base()
        {
            IsTest = Config.Test.NTeam;
        }

        public NTeamMatchEventDTO(XElement xe)
        {
            ParseXElement(xe);
        }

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
        /// Unlike ParseXml, an exception here returns false without raising any event. A null list
        /// from GetList is reported through RaiseOnFailure, and true is still returned.
        /// </summary>
        private bool ParseListXml(string xml)
        {
            base.ParseXml(xml);
            try
            {
                xdoc = XDocument.Parse(xml);
                XElement root = xdoc.Root.StripNameSpaces();
                this.Result = new ServiceResult<NTeamMatchEventDTO>(GetList(root));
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
        /// Any exception while reading a field makes this return false, which makes GetList drop
        /// the event.
        /// </summary>
        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.MatchTime = xe.Element("MatchTime").GetInt();
                this.EventType = xe.Element("EventTypeId").GetString().ToEnum<MatchEventType>();
                this.EventTypeName = xe.Element("EventTypeName").GetString();
                this.HomeScore = xe.Element("HomeScore").GetInt();
                this.AwayScore = xe.Element("AwayScore").GetInt();
                // The XElement constructor swallows its own parse failure. A missing or bad Player
                // element therefore still gives a non-null NTeamPlayerDTO with default fields and
                // does not fail the event.
                this.Player = new NTeamPlayerDTO(xe.Element("Player"));
                this.OpponentPlayerName = xe.Element("OpponentPlayerName").GetString();
                this.Remark = xe.Element("Remark").GetString();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static List<NTeamMatchEventDTO> GetList(XElement xe)
        {
            try
            {
                List<NTeamMatchEventDTO> list = new List<NTeamMatchEventDTO>();
                // MatchEvent elements are matched at any depth below xe, and events that fail
                // ParseXElement are skipped. Null comes back only if an exception escapes, as when
                // xe is null.
                foreach (XElement element in xe.Descendants("MatchEvent"))
                {
                    NTeamMatchEventDTO instance = new NTeamMatchEventDTO();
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
