/*
 * Carries a referee's reported score for a match, split into ordinary time, optional extra time
 * and optional penalties, plus a status text. ParseXElement fills it from an XML element, and the
 * XElement constructor calls it. The parameterless constructor reads no XML and instead sets
 * IsTest from Test.Referee.
 */
using System;
using System.Xml.Linq;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using static TALTENEX.Fodbold.BLL.DAL.AppService.Config;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    [JsonObject]
    public class MatchRefereeResultDTO : BaseDTO
    {
        
        public int ID { get; set; }

        public int HomeTeamId { get; set; }

        public int OrdinaryHomeScore { get; set; }
        public int OrdinaryAwayScore { get; set; }

        public int? ExtraTimeHomeScore { get; set; }
        public int? ExtraTimeAwayScore { get; set; }

        public int? PenaltyHomeScore { get; set; }
        public int? PenaltyAwayScore { get; set; }

        public string StatusText { get; set; }

        public MatchRefereeResultDTO()
        {
            IsTest = Test.Referee;
        }

        public MatchRefereeResultDTO(XElement xe)
        {
            ParseXElement(xe);
        }

        public bool ParseXElement(XElement xe)
        {
            try
            {
                ID = xe.Element("Id").GetInt();
                // A zero read from "Id" triggers a second read of "ID", so either spelling of the
                // element fills the id; a real id of 0 also takes this path.
                if (ID == 0) ID = xe.Element("ID").GetInt();

                OrdinaryHomeScore = xe.Element("OrdinaryHomeScore").GetInt();
                OrdinaryAwayScore = xe.Element("OrdinaryAwayScore").GetInt();

                ExtraTimeHomeScore = xe.Element("ExtraTimeHomeScore").GetNullableInt();
                ExtraTimeAwayScore = xe.Element("ExtraTimeAwayScore").GetNullableInt();

                PenaltyHomeScore = xe.Element("PenaltyHomeScore").GetNullableInt();
                PenaltyAwayScore = xe.Element("PenaltyAwayScore").GetNullableInt();

                StatusText = xe.Element("StatusText").GetString();

                return true;
            }
            catch (Exception)
            {
                // An exception stops reading at the failing element. Fields assigned before it
                // keep their new values, the rest keep their old ones, and only the false result
                // reports the failure.
                return false;
            }
        }
    }
}
