namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// A team on a match team card: its club and team, which side it plays, and whether it is a
/// cooperation team of several clubs. The opponent is known by club and team only.
/// </summary>
public partial class TeamCardTeamModel
{
    public TeamCardTeamModel(int clubId, int teamId)
    {
        ClubID = clubId;
        TeamID = teamId;
    }

    public TeamCardTeamModel(Guid clubGuid, int clubId, int teamId, bool isHomeTeam, bool isAwayTeam, bool isCoop) : this(clubId, teamId)
    {
        ClubGuid = clubGuid;
        IsHomeTeam = isHomeTeam;
        IsAwayTeam = isAwayTeam;
        IsCoop = isCoop;
    }

    public Guid? ClubGuid { get; set; }

    public int? ClubID { get; set; }

    public int? TeamID { get; set; }

    public bool IsHomeTeam { get; set; }

    public bool IsAwayTeam { get; set; }

    public bool IsCoop { get; set; }
}
