/*
 * Holds the details shown for a national-team match as plain settable properties with no logic:
 * team type and gender, ticket, stream and score links, spectators, both team sides, players,
 * events and coaches.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class NationalMatch
    {
        public bool IsNationalMatch { get; set; }

        public NTeamTeamTypeDTO TeamType { get; set; }

        public string TeamTypeName { get; set; }

        public string GenderName { get; set; }

        public Gender Gender { get; set; }

        public string TicketLink { get; set; }

        public bool TicketSoldOut { get; set; }

        public string PositionLink { get; set; }

        public string LiveScoreLink { get; set; }

        public int Spectators { get; set; }

        public TeamSide TeamSide { get; set; }

        public TeamSide OpponentTeamSide { get; set; }

        /// <summary>
        /// Players and MatchEvents have no initializer, so they stay null until a caller assigns
        /// them.
        /// </summary>
        public List<NTeamMatchPlayerDTO> Players { get; set; }

        public string TvChannelStreamLink { get; set; }

        public string LocalRemarks { get; set; }

        public List<NTeamMatchEventDTO> MatchEvents { get; set; }

        /// <summary>
        /// Each coach is kept as three loose strings: first name, last name and image URL.
        /// </summary>
        public string HeadCoachFirstName { get; set; }
        public string HeadCoachLastName { get; set; }
        public string HeadCoachImageUrl { get; set; }

        public string AssistentCoachFirstName { get; set; }
        public string AssistentCoachLastName { get; set; }
        public string AssistentCoachImageUrl { get; set; }
    }
}
