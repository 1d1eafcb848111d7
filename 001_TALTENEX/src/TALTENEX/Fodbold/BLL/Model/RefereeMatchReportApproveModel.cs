namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// A referee's approval of a match report: the match, pool and reporting person, and the scores
/// entered for ordinary time, extra time and penalties (null where nothing was entered).
/// </summary>
public partial class RefereeMatchReportApproveModel
{
    public RefereeMatchReportApproveModel(int match, int pool, int user)
    {
        Match = match;
        Pool = pool;
        User = user;
    }

    public int Match { get; set; }

    public int Pool { get; set; }

    public int User { get; set; }

    public int? OrdinaryHomeScore { get; set; }

    public int? OrdinaryAwayScore { get; set; }

    public int? ExtraTimeHomeScore { get; set; }

    public int? ExtraTimeAwayScore { get; set; }

    public int? PenaltyHomeScore { get; set; }

    public int? PenaltyAwayScore { get; set; }
}
