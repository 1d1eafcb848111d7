/*
 * Read helpers over a unified match model: logo URL passthroughs, a summary of a tied match
 * decided on penalties, and a check that both team ids are set.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL;

public static class UnifiedMatchExtensions
{
    public static string? HomeTeamLogoUrl(this UnifiedMatch item)
    {
        return item.HomeTeamLogoUrl;
    }

    public static string? AwayTeamLogoUrl(this UnifiedMatch item)
    {
        return item.AwayTeamLogoUrl;
    }

    /// <summary>
    /// Worked example: display scores "2" and "2" with penalties 5 and 4 give (true, Home, "2", 5,
    /// 4). WinnerScore is the winner's regular display score, not the penalty score. Penalties 3
    /// and 3 give (false, None, null, 3, 3), because no side wins.
    /// </summary>
    public static (bool IsValid, TeamSide Winner, string WinnerScore, int PenaltyHome, int PenaltyAway) GetPenaltyResultInfo(this UnifiedMatch match)
    {
        var home = match.DisplayHomeScore;
        var away = match.DisplayAwayScore;
        // All of these conditions must hold, namely a tied match, both display scores visible, and
        // both penalty scores present; otherwise the all-empty tuple at the end is returned.
        if (match.IsTied && home.HasVisibleCharacters() && away.HasVisibleCharacters() && match.PenaltyHomeScore.HasValue && match.PenaltyAwayScore.HasValue)
        {
            TeamSide winner = TeamSide.None;
            if (match.PenaltyHomeScore.HasValue && match.PenaltyAwayScore.HasValue)
            {
                if (match.PenaltyHomeScore.Value > match.PenaltyAwayScore.Value) winner = TeamSide.Home;
                else if (match.PenaltyHomeScore.Value < match.PenaltyAwayScore.Value) winner = TeamSide.Away;
            }

            // With no winner the score is null, so IsValid comes out false even though the penalty
            // counts are still returned.
            var winnerScore = winner switch
            {
                TeamSide.Home => home,
                TeamSide.Away => away,
                _ => null
            };

            return (winnerScore.HasVisibleCharacters(), winner, winnerScore, match.PenaltyHomeScore.GetValueOrZero(), match.PenaltyAwayScore.GetValueOrZero());
        }

        return (false, TeamSide.None, null, 0, 0);
    }

    /// <summary>
    /// Returns true if both HomeTeamId and AwayTeamId are not null and greater than 0.
    /// </summary>
    public static bool HasBothTeamIDs(this UnifiedMatch item)
    {
        return item.HomeTeamId != null && item.HomeTeamId.ToInt() > 0 && item.AwayTeamId != null && item.AwayTeamId.ToInt() > 0;
    }
}
