namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// One team's line in a pool's standings, read from the web API's JSON (GetPoolScore, and
    /// the lPoolScore arrays of GetSubPoolScores). LineTypeId, when set after a line, says which
    /// divider follows it (promotion or relegation line).
    /// </summary>
    public class PoolPositionDTO
    {
        public int Position { get; set; }
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public string LogoUrl { get; set; }
        public int Matches { get; set; }
        public int Score { get; set; }
        public int ScoreAgainst { get; set; }
        public int Point { get; set; }
        public bool HasLineAfter { get; set; }
        public int? LineTypeId { get; set; }

        /// <summary>
        /// Goals for and against as the standings show them, e.g. "12:5".
        /// </summary>
        public string GoalDiffText => $"{Score}:{ScoreAgainst}";
    }
}
