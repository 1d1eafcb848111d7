/*
 * Defines plain data holders for one match in a programme. MatchProgramDTO carries the match and
 * pool ids, date and time, both teams with logos and dropped flags, and the stadium. It also
 * carries the state, live score status, result, video and penalty scores. MatchProgramExtendedDTO
 * adds a row name, a pool name and a distance to the stadium. Neither type has logic of its own.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchProgramDTO : BaseDTO
    {
        public int MatchId { get; set; } // <MatchID>int</MatchID>
        public int PoolId { get; set; } // <PoolID>int</PoolID>
        public DateTime MatchDate { get; set; } // <MatchDate>DateTime</MatchDate>
        public string MatchTime { get; set; } // <MatchTime>string</MatchTime>
        public string HomeTeamName { get; set; } // <HomeTeamName>string</HomeTeamName>
        public string HomeTeamLogoUrl { get; set; } // <HomeTeamLogo>string</HomeTeamLogo>
        public string AwayTeamName { get; set; } // <AwayTeamName>string</AwayTeamName>
        public string AwayTeamLogoUrl { get; set; } // <AwayTeamLogo>string</AwayTeamLogo>
        public bool HomeTeamDropped { get; set; } // <HomeTeamDropped>bool</HomeTeamDropped>
        public bool AwayTeamDropped { get; set; } // <AwayTeamDropped>bool</AwayTeamDropped>
        public string StadiumName { get; set; } // <StadiumName>string</StadiumName>
        /// <summary>
        /// The state and live score ids are nullable, so they can hold no value as well as a
        /// number.
        /// </summary>
        public int? MatchStateId { get; set; } // <MatchStateId>int</MatchStateId>
        public string MatchStateShortName { get; set; } // <MatchStateShortName>string</MatchStateShortName>
        public int? LiveScoreStatusId { get; set; } // <LiveScoreStatus>int</LiveScoreStatus>
        public bool ShowResult { get; set; } // <ShowResult>bool</ShowResult>
        public string MatchResult { get; set; } // <MatchResult>string</MatchResult>
        public bool IsMatchPlayed { get; set; } // <IsMatchPlayed>bool</IsMatchPlayed>
        public bool HasMatchVideo { get; set; }
        public string MatchVideoImgUrl { get; set; }
        public string LiveScoreImgUrl { get; set; } // <LiveScoreImgUrl>string</LiveScoreImgUrl>
        /// <summary>
        /// The penalty scores are nullable, so they can hold no value as well as a score of 0.
        /// </summary>
        public int? PenaltyHomeScore { get; set; }  // <PenaltyHomeScore />
        public int? PenaltyAwayScore { get; set; }  // <PenaltyAwayScore />
    }

    /// <summary>
    /// Inherits every MatchProgramDTO property and adds three of its own.
    /// </summary>
    public class MatchProgramExtendedDTO : MatchProgramDTO
    {
        public string RowName { get; set; } // <RowName>string</RowName>
        public string PoolName { get; set; } // <PoolName>string</PoolName>
        /// <summary>
        /// A nullable double, so it can hold a fractional distance or no value at all.
        /// </summary>
        public double? DistanceToStadium { get; set; } // <DistanceToStadium>int</DistanceToStadium>
    }
}
