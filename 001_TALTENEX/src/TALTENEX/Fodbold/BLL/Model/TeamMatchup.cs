using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.Model;

/// <summary>
/// What a match-up view shows: both teams with name and logo and, if ShowResult, their scores; or,
/// with OnlyText, just a text (and a referee icon).
/// </summary>
public partial class TeamMatchup
{
    public string HomeTeamName { get; set; }

    public string HomeTeamLogoUrl { get; set; }

    public string HomeTeamScore { get; set; }

    public string AwayTeamName { get; set; }

    public string AwayTeamLogoUrl { get; set; }

    public string AwayTeamScore { get; set; }

    public bool ShowResult { get; set; }

    public bool OnlyText { get; set; }

    public string Text { get; set; }

    public ImageReference RefereeIcon { get; set; }
}
