/*
 * Holds a list of player statistics records together with display settings (stat order, header,
 * footer texts and tap links) for a view to bind to. Each public setter goes through ReactiveUI's
 * RaiseAndSetIfChanged, which notifies listeners only when the new value differs from the stored
 * one. The constructors write the backing fields directly, so no change notifications fire while
 * the object is being built.
 */
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using System.Collections.Generic;
using PlayerStats = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PlayerStatisticsDTO;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class PlayerStatisticsViewModel : ViewModelBase
{
    private List<PlayerStats> playerStatistics;
    /// <summary>
    /// Display order of stat columns; stays null when the first constructor is used.
    /// </summary>
    private Stat[] statsDisplayOrder;
    /// <summary>
    /// Stays null when the constructor taking only a stat order is used.
    /// </summary>
    private string listHeader;
    /// <summary>
    /// Neither footer nor tap link is set by any constructor, so all four stay null until assigned
    /// through their properties.
    /// </summary>
    private string[] basicViewFooter;
    private string[] detailedViewFooter;
    private string basicViewFooterTapLink;
    private string detailedViewFooterTapLink;
    #region Public properties
    public List<PlayerStats> PlayerStatistics {
        get => playerStatistics;
        set => this.RaiseAndSetIfChanged(ref playerStatistics, value);
    }
    public Stat[] StatsDisplayOrder {
        get => statsDisplayOrder;
        set => this.RaiseAndSetIfChanged(ref statsDisplayOrder, value);
    }
    public string ListHeader {
        get => listHeader;
        set => this.RaiseAndSetIfChanged(ref listHeader, value);
    }
    public string[] BasicViewFooter {
        get => basicViewFooter;
        set => this.RaiseAndSetIfChanged(ref basicViewFooter, value);
    }
    public string[] DetailedViewFooter {
        get => detailedViewFooter;
        set => this.RaiseAndSetIfChanged(ref detailedViewFooter, value);
    }
    public string BasicViewFooterTapLink {
        get => basicViewFooterTapLink;
        set => this.RaiseAndSetIfChanged(ref basicViewFooterTapLink, value);
    }
    public string DetailedViewFooterTapLink {
        get => detailedViewFooterTapLink;
        set => this.RaiseAndSetIfChanged(ref detailedViewFooterTapLink, value);
    }
    #endregion

    #region Public dependency properties
    /// <summary>
    /// Has no change notification and a private setter, so its value comes only from the
    /// constructor and a bound view won't see later changes.
    /// </summary>
    public bool ShowProfileImage { get; private set; }
    #endregion
    #region Constructors
    public PlayerStatisticsViewModel(List<PlayerStats> playerStatistics, string listHeader, bool showProfileImage) {
        this.playerStatistics = playerStatistics;
        this.listHeader = listHeader;
        ShowProfileImage = showProfileImage;
    }

    public PlayerStatisticsViewModel(List<PlayerStats> playerStatistics, Stat[] statsDisplayOrder, bool showProfileImage) {
        this.playerStatistics = playerStatistics;
        this.statsDisplayOrder = statsDisplayOrder;
        ShowProfileImage = showProfileImage;
    }

    public PlayerStatisticsViewModel(List<PlayerStats> playerStatistics, Stat[] statsDisplayOrder, string listHeader, bool showProfileImage) {
        this.playerStatistics = playerStatistics;
        this.statsDisplayOrder = statsDisplayOrder;
        this.listHeader = listHeader;
        ShowProfileImage = showProfileImage;
    }
    #endregion

    #region Subtypes
    /// <summary>
    /// Stat kinds a view can show; StatsDisplayOrder lists them in the order they appear.
    /// </summary>
    public enum Stat {
        Person,
        Matches,
        Goals,
        Assists,
        YellowCards,
        RedCards,
        MOMs,
        TeamTypeName,
        MatchCount,
        MatchWon,
        MatchLost,
        MatchDrawn,
        ScoreOwn,
        ScoreOpponent,
        Inserts,
        Substituts
    }
    #endregion
}
