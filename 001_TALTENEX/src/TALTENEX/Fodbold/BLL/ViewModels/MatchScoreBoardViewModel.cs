/*
 * Holds the bindable state of a match scoreboard: team names, logo URLs, nullable scores, an
 * extras object and a live flag. Each of these raises a ReactiveUI change notification when set to
 * a new value. The layout variant is fixed at construction and defaults to Basic. Logo kind and
 * the tap and user-action callbacks are plain properties assigned by the caller, and nothing in
 * this class invokes them.
 */
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class MatchScoreBoardViewModel : ViewModelBase
{
    #region Types

    /// <summary>
    /// Values are set explicitly, so casting to or from int gives 0 through 6 regardless of
    /// declaration order.
    /// </summary>
    public enum LayoutVariant
    {
        Basic = 0,
        MatchInfo = 1,
        LivescoreView = 2,
        LivescoreReport = 3,
        NTeamMatchInfo = 4,
        NTeamMatchEvents = 5,
        RefereeReport = 6
    }

    public enum LogoKind
    {
        ClubLogo,
        Flag
    }
    #endregion

    #region Declarations

    private string homeTeam;
    private string awayTeam;
    private int? homeScore;
    private int? awayScore;
    private string homeTeamLogoUrl;
    private string awayTeamLogoUrl;
    private object extras;
    private bool isLiveMatch;

    #endregion

    #region Properties
    public LayoutVariant Layout { get; private set; }

    public LogoKind Logo { get; set; }

    public Action HomeLogoTapped { get; set; }

    public Action AwayLogoTapped { get; set; }
    public Action UserAction1 { get; set; }

    public Action UserAction2 { get; set; }

    public Action UserAction3 { get; set; }

    public Action UserAction4 { get; set; }

    public Action UserAction5 { get; set; }

    public Action UserAction6 { get; set; }

    public string HomeTeam
    {
        get => this.homeTeam;
        set => this.RaiseAndSetIfChanged(ref this.homeTeam, value);
    }

    public string AwayTeam
    {
        get => this.awayTeam;
        set => this.RaiseAndSetIfChanged(ref this.awayTeam, value);
    }

    public string HomeTeamLogoUrl
    {
        get => this.homeTeamLogoUrl;
        set => this.RaiseAndSetIfChanged(ref this.homeTeamLogoUrl, value);
    }

    public string AwayTeamLogoUrl
    {
        get => this.awayTeamLogoUrl;
        set => this.RaiseAndSetIfChanged(ref this.awayTeamLogoUrl, value);
    }

    public int? HomeScore
    {
        get => this.homeScore;
        set => this.RaiseAndSetIfChanged(ref this.homeScore, value);
    }

    public int? AwayScore
    {
        get => this.awayScore;
        set => this.RaiseAndSetIfChanged(ref this.awayScore, value);
    }

    /// <summary>
    /// A null score shows as "-", otherwise as the number's text; for example, 3 gives "3". The
    /// value is computed on each read and has no change notification of its own.
    /// </summary>
    public string HomeScoreDisplay => this.HomeScore.HasValue ? HomeScore.ToString() : "-";

    public string AwayScoreDisplay => this.AwayScore.HasValue ? AwayScore.ToString() : "-";

    public object Extras
    {
        get => this.extras;
        set => this.RaiseAndSetIfChanged(ref this.extras, value);
    }

    public bool IsLiveMatch
    {
        get => this.isLiveMatch;
        set => this.RaiseAndSetIfChanged(ref this.isLiveMatch, value);
    }
    #endregion

    #region Constructor

    public MatchScoreBoardViewModel(LayoutVariant layout)
    {
        this.Layout = layout;
    }

    /// <summary>
    /// Parameterless construction delegates to the layout overload with Basic.
    /// </summary>
    public MatchScoreBoardViewModel() : this(LayoutVariant.Basic) { }
    #endregion
}
