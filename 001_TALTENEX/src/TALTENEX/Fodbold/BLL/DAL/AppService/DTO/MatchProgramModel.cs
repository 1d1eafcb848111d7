/*
 * Holds the display data for one match in a match program: the two teams with their logos and
 * dropped flags, the stadium, the match state, the result text, media image links and penalty
 * scores. It has no logic of its own, and every value is set from outside through public setters.
 */
#region

using System;
using static TALTENEX.Fodbold.BLL.DAL.AppService.Config;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;

#endregion

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

public class MatchProgramModel
{
    public int MatchId { get; set; }
    public int PoolId { get; set; }
    public DateTime MatchDate { get; set; }
    public string MatchTime { get; set; }
    public string HomeTeamName { get; set; }
    public string HomeTeamLogoUrl { get; set; }
    public string AwayTeamName { get; set; }
    public string AwayTeamLogoUrl { get; set; }
    public bool HomeTeamDropped { get; set; }
    public bool AwayTeamDropped { get; set; }
    public string StadiumName { get; set; }
    /// <summary>
    /// Nullable, so a match with no known state or live-score status can be told apart from one
    /// whose id is 0.
    /// </summary>
    public int? MatchStateId { get; set; }
    public string MatchStateShortName { get; set; }
    public int? LiveScoreStatusId { get; set; }
    public bool ShowResult { get; set; }
    public string MatchResult { get; set; }
    public bool IsMatchPlayed { get; set; }
    public bool HasMatchVideo { get; set; }
    public string MatchVideoImgUrl { get; set; }
    public string LiveScoreImgUrl { get; set; }
    public int? PenaltyHomeScore { get; set; }
    public int? PenaltyAwayScore { get; set; }
}
