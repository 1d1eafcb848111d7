namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// A match result: the score after play and, after a draw, the penalty shoot-out. Sent on the
/// message bus to update a match header, and handed to the result report.
/// </summary>
public partial class MatchScore
{
    public MatchScore(int home, int away)
    {
        MatchHome = home;
        MatchAway = away;
    }

    public MatchScore(int home, int away, int matchId) : this(home, away)
    {
        MatchId = matchId;
    }

    public int MatchId { get; set; }

    public int MatchHome { get; set; }

    public int MatchAway { get; set; }

    /// <summary>
    /// Null when no shoot-out was played.
    /// </summary>
    public int? PenaltyShootoutHome { get; set; }

    public int? PenaltyShootoutAway { get; set; }

    public MatchScore SetPenaltyShootout(int home, int away)
    {
        PenaltyShootoutHome = home;
        PenaltyShootoutAway = away;
        return this;
    }
}
