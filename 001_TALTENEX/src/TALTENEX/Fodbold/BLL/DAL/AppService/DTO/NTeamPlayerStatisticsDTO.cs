/*
 * Holds one player's match statistics for a team type, parsed from XML service responses, and
 * raises the base class's completion or failure events. ParseXElement fills the properties from
 * the child elements of one record. ParseXml reads a whole response root as a single record, while
 * ParseListXml and GetList turn every PlayerStatistics element into an instance collected in
 * Result. A record that fails to parse gives a false return, a skipped list entry or a failure
 * event rather than an exception.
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
    public class NTeamPlayerStatisticsDTO : BaseDTO
    {
        public string TeamTypeName { get; set; }
        public int MatchCount { get; set; }
        public int MatchWon { get; set; }
        public int MatchLost { get; set; }
        public int MatchDrawn { get; set; }
        public int ScoreOwn { get; set; }
        public int ScoreOpponent { get; set; }
        public int Goals { get; set; }
        public int Inserts { get; set; }
        public int Substituts { get; set; }
        public int YellowCard { get; set; }
        public int RedCard { get; set; }

        /// <summary>
        /// Only ParseListXml fills this; single-record parsing leaves it untouched.
        /// </summary>
        public ServiceResult<NTeamPlayerStatisticsDTO> Result { get; set; }

        public NTeamPlayerStatisticsDTO()
            : base()
        {
            // IsTest is set from Config.Test.NTeam only in this constructor, and GetList builds
            // its entries through it.
            this.IsTest = Config.Test.NTeam;
        }

        /// <summary>
        /// This constructor does not set IsTest, and it ignores the bool from ParseXElement, so a
        /// failed parse leaves a partly filled object with no signal.
        /// </summary>
        public NTeamPlayerStatisticsDTO(XElement xe)
        {
            this.ParseXElement(xe);
        }

        protected override void ParseXml(string serviceResponse)
        {
            // The base parser runs first on the raw response, and then the same text is parsed
            // again here into xdoc.
            base.ParseXml(serviceResponse);

            try
            {
                this.xdoc = XDocument.Parse(serviceResponse);

                // A false return and an exception both end in a failure event; the exception path
                // also passes the exception along.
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

        private bool ParseListXml(string xml)
        {
            // Returns true even after a failure event for a missing list. It returns false only
            // when an exception is caught, and that path raises no event.
            base.ParseXml(xml);
            try
            {
                this.xdoc = XDocument.Parse(xml);

                this.Result = new ServiceResult<NTeamPlayerStatisticsDTO>(NTeamPlayerStatisticsDTO.GetList(this.xdoc.Root.StripNameSpaces()));

                if (this.Result.List != null)
                    this.RaiseOnComplete();
                else
                    this.RaiseOnFailure("Parsing error");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                this.TeamTypeName = xe.Element("TeamTypeName").GetString("");
                // Each value falls back to the default passed to GetInt or GetString. The counts
                // are stored independently, so MatchCount is not checked against MatchWon +
                // MatchLost + MatchDrawn.
                this.MatchCount = xe.Element("MatchCount").GetInt(0);
                this.MatchWon = xe.Element("MatchWon").GetInt(0);
                this.MatchLost = xe.Element("MatchLost").GetInt(0);
                this.MatchDrawn = xe.Element("MatchDrawn").GetInt(0);
                
                this.ScoreOwn = xe.Element("ScoreOwn").GetInt(0);
                this.ScoreOpponent = xe.Element("ScoreOpponent").GetInt(0);
                this.Goals = xe.Element("Goals").GetInt(0);
                this.Inserts = xe.Element("Inserts").GetInt(0);
                this.Substituts = xe.Element("Substituts").GetInt(0);
                this.YellowCard = xe.Element("YellowCard").GetInt(0);
                this.RedCard = xe.Element("RedCard").GetInt(0);
                return true;
            }
            catch (Exception)
            {
                // Properties assigned before the exception stay set. For example, a throw on
                // MatchWon keeps TeamTypeName and MatchCount.
                return false;
            }

        }

        public static List<NTeamPlayerStatisticsDTO> GetList(XElement xe)
        {
            try
            {
                var list = new List<NTeamPlayerStatisticsDTO>();
                // Descendants matches PlayerStatistics elements at any depth, in document order. A
                // record whose ParseXElement returns false is dropped without notice.
                foreach (var item in xe.Descendants("PlayerStatistics"))
                {
                    var m = new NTeamPlayerStatisticsDTO();
                    if (m.ParseXElement(item))
                        list.Add(m);
                }

                return list;
            }
            catch (Exception)
            {
                // A null here, rather than the empty list returned when nothing matches, is what
                // ParseListXml checks for.
                return null;
            }
        }
    }
}
