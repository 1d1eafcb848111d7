/*
 * Turns each kind of team statistics model into the labelled rows that the base card draws. Every
 * class names its model in the configuration through ConfiguredModel and lists that model's fields
 * in GetRows. GetRows checks the model's type first and yields nothing when the model is of
 * another kind, so a wrong model gives a card with only its title. The row names are fixed strings
 * and the values are formatted here or taken from the model's display properties.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.TeamStatistics;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class PlayerStatisticListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public PlayerStatisticListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        /// <summary>
        /// Used only when the tile's data carries no stats model.
        /// </summary>
        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.PlayerStatisticsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            // Any model that is not a PlayerStatisticsStatsModel yields no rows, so the card shows
            // only its title.
            if (model is not PlayerStatisticsStatsModel m)
                yield break;
            yield return ("Kampe", m.Matches.ToString());
            yield return ("Mål", m.Goals.ToString());
            yield return ("Assists", m.Assists.ToString());
            yield return ("Indskiftninger", m.SubstitutionIn.ToString());
            yield return ("Udskiftninger", m.SubstitutionOut.ToString());
            yield return ("Gule kort", m.YellowCards.ToString());
            yield return ("Røde kort", m.RedCards.ToString());
        }
    }

    public class TeamStatisticsTeamDetailsListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsTeamDetailsListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.TeamDetailsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not TeamDetailsStatsModel m)
                yield break;
            yield return ("Spillere", m.NumberOfPlayers.ToString());
            // The averages come ready-formatted from the model's Display properties; only counts
            // are formatted here, with ToString.
            yield return ("Gns. alder", m.AvgAgeDisplay);
            yield return ("Gns. højde", m.AvgHeightDisplay);
            yield return ("Gns. vægt", m.AvgWeightDisplay);
        }
    }

    public class TeamStatisticsFormationsListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsFormationsListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.FormationsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not FormationsStatsModel m)
                yield break;
            // Uses SubModels when present, or the model itself as a single entry, ordered by
            // Priority. Each line is won-draw-lost, so 5 wins, 2 draws and 1 loss shows as
            // "5-2-1".
            foreach (var f in (m.SubModels ?? new[] { m }).OrderBy(x => x.Priority))
                yield return (f.Name, $"{f.Wons}-{f.Draws}-{f.Losses}");
        }
    }

    public class TeamStatisticsGoalsAndCardsListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsGoalsAndCardsListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        /// <summary>
        /// Reads MatchDetailsStatsModel, the same configured model as
        /// TeamStatisticsMatchDetailsListItemTileView, but shows its goals and cards.
        /// </summary>
        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.MatchDetailsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not MatchDetailsStatsModel m)
                yield break;
            yield return ("Mål", m.Goals.ToString());
            yield return ("Mål imod", m.GoalsAgainst.ToString());
            yield return ("Gule kort", m.YellowCards.ToString());
            yield return ("Røde kort", m.RedCards.ToString());
        }
    }

    public class TeamStatisticsGoalStatisticsListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsGoalStatisticsListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.GoalStatisticsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not GoalStatisticsStatsModel m)
                yield break;
            // Counts the goal lists, and a null list counts as 0.
            yield return ("Mål", (m.Goals?.Count ?? 0).ToString());
            yield return ("Mål imod", (m.GoalsAgainst?.Count ?? 0).ToString());
        }
    }

    public class TeamStatisticsMatchCountListitemTileView : TeamStatisticsListItemTileViewBase
    {
        /// <summary>
        /// Does not override ConfiguredModel, so the base returns null and the rows come only from
        /// the tile's data.
        /// </summary>
        public TeamStatisticsMatchCountListitemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not MatchCountStatsModel m)
                yield break;
            yield return ("Kampe", m.Matches.ToString());
            yield return ("Vundne", m.Wons.ToString());
            yield return ("Uafgjorte", m.Draws.ToString());
            yield return ("Tabte", m.Losses.ToString());
        }
    }

    public class TeamStatisticsMatchDetailsListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsMatchDetailsListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.MatchDetailsStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            if (model is not MatchDetailsStatsModel m)
                yield break;
            // Shows the place as position over number of teams, so 3rd of 12 shows as "3/12".
            yield return ("Placering", $"{m.Position}/{m.PositionTeams}");
            yield return ("Strafpoint", m.Penalty.ToString());
            yield return ("Clean sheets", m.CleanSheets.ToString());
            yield return ("Mål pr. kamp", m.AvgGoalsPerMatchDisplay);
        }
    }

    public class TeamStatisticsPositionHistoryListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsPositionHistoryListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.PositionHistoryStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            // A null PositionHistory is treated like a model of the wrong type: no rows at all.
            if (model is not PositionHistoryStatsModel m || m.PositionHistory == null)
                yield break;
            foreach (var p in m.PositionHistory)
                yield return ($"Kamp {p.MatchNumber}", p.PositionNumber.ToString());
        }
    }

    public class TeamStatisticsTeamProfilesListItemTileView : TeamStatisticsListItemTileViewBase
    {
        public TeamStatisticsTeamProfilesListItemTileView(Context context, PlayerStatisticTileConfiguration configuration) : base(context, configuration) { }

        protected override IStatsModel ConfiguredModel => StatisticConfiguration?.TeamProfilesStatsModel;

        protected override IEnumerable<(string Name, string Value)> GetRows(IStatsModel model)
        {
            // A null TeamProfiles list gives no rows.
            if (model is not TeamProfilesStatsModel m || m.TeamProfiles == null)
                yield break;
            foreach (var p in m.TeamProfiles)
                yield return (p.HeaderText, $"{p.Person.FullName} {p.StatsCount}");
        }
    }
}
