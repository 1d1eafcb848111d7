using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
    /// <summary>
    /// The match of a person's activity; MatchTime is the kickoff as text, apart from MatchDate.
    /// </summary>
    public class MatchActivity
    {
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string StadiumName { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
    }
}
