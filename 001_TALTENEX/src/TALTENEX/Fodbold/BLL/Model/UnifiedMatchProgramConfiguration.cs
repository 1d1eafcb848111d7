using System;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.Sponsor;

namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// Settings for one match-schedule screen, serialized with Newtonsoft.Json. Any member left
    /// unset keeps its default, so zero IDs and default dates come back as such.
    /// </summary>
    [JsonObject]
    public class UnifiedMatchProgramConfiguration
    {
        public MatchProgramKind MatchProgramKind { get; set; }

        public int PoolID { get; set; }

        // if the pool is a row, then the row pool can display the pool as a complete pool,
        //  i.e. collapse the rounds
        public RowPoolDisplayMode RowPoolDisplay { get; set; } = RowPoolDisplayMode.RowPool;

        // needed to display only a single pool.
        public bool RowPoolDisplaySinglePool { get; set; }

        // if this is set to a valid value, then the matches will be filtered and shown
        // only for that team.
        public int RowID { get; set; }

        public int TeamID { get; set; }

        public int ClubID { get; set; }

        public int StadiumID { get; set; }

        public DataScope Scope { get; set; }

        // This is the match ID we want to show when entering the view.
        public int InitialDisplayMatchId { get; set; }

        // This is the scroll offset we want to set when entering the view. The two above
        // combined, make it possible to display a certain match at a certain offset.
        public float InitialScrollOffset { get; set; }

        /// <summary>
        /// Together with FetchEndDateTime this is the absolute range to fetch, next to the relative
        /// spans below.
        /// </summary>
        public DateTime FetchStartDateTime { get; set; }

        public DateTime FetchEndDateTime { get; set; }

        // Relative span in days (+/-) from current fetch date.
        // Used by the fetch service. The fetch service, is doing the FULL fetch, i.e. all the time
        // span needed for all possible ways the user could use the view. The actual date range fetch
        // will be computed based on more parameters, but this is subsumed by the full fetch
        // parameters.
        public int FetchForwardDateSpanDays { get; set; }

        /// <summary>
        /// A span of zero or less turns off forward fetching.
        /// </summary>
        public bool CanFetchForwards => FetchForwardDateSpanDays > 0;

        // Relative span in month (-) from current fetch date. Defaults to -1 (no backwards cache).
        // Used by the fetch service. The fetch service, is doing the FULL fetch, i.e. all the time
        // span needed for all possible ways the user could use the view. The actual date range fetch
        // will be computed based on more parameters, but this is subsumed by the full fetch
        // parameters.
        public int FetchBackwardsDateSpanUnits { get; set; } = -1;

        /// <summary>
        /// Unlike the forward span, zero still allows a backward fetch here. Only -1 or lower turns
        /// it off, which is why the default is -1 and not 0.
        /// </summary>
        public bool CanFetchBackwards => FetchBackwardsDateSpanUnits > -1;

        /// <summary>
        /// Sponsor shown on the schedule screen.
        /// </summary>
        public SponsorInfo Sponsor { get; set; }

        public string ViewTitle { get; set; }

        public string ViewSubtitle { get; set; }
    }
}
