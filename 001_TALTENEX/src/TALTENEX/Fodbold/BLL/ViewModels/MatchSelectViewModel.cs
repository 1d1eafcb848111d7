/*
 * Holds the state of a screen for picking a match, driven by the SearchContext given to the
 * constructor. The constructor resets the segment to UserTeam, picks a header summary from the
 * context and, through InitAnalytics, an analytics segment. InitContextMenu builds one menu item,
 * and which one depends on the same context. HandleSegment stores a newly chosen segment and
 * records a manual screen view with that segment's name as the sub-path.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchSelectViewModel : ViewModelBase
    {
        #region Constants

        public const string CoopTeamsButtonText = "Hent kampe med samarbejdshold";

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for a one-shot signal: it is only ever set to true and then straight back
        /// to null.
        /// </summary>
        private bool? _matchSearchRequested;

        public bool? MatchSearchRequested
        {
            get => _matchSearchRequested;
            set => this.RaiseAndSetIfChanged(ref _matchSearchRequested, value);
        }

        /// <summary>
        /// Set by the constructor; the header text, context menu, help content and analytics
        /// segment are all chosen from it.
        /// </summary>
        public SearchContext Context { get; set; }

        public SearchSegment Segment { get; set; }

        public string HeaderSummary { get; set; }

        public List<ListItemAccessoryConfiguration> HeaderAccessories { get; set; }

        public bool IncludeCoopTeams { get; set; }

        /// <summary>
        /// Three titles, listed in the same order as the three SearchSegment members.
        /// </summary>
        public string[] SegmentedControlTitles = {"Mine hold", "KampKlar", "Klubbens hold"};

        #endregion

        #region Enums

        /// <summary>
        /// MyTournaments and PersonAllMatches get no header summary, no help content and
        /// TrackingAppSegment.None.
        /// </summary>
        public enum SearchContext
        {
            MatchResult,
            Livescore,
            MatchTeamCard,
            MyTournaments,
            PersonAllMatches
        }

        public enum SearchSegment
        {
            UserTeam,
            HO,
            Club
        }

        #endregion

        #region Init

        public MatchSelectViewModel(SearchContext searchContext)
        {
            Context = searchContext;
            Segment = SearchSegment.UserTeam; // always reset to MyTeams

            ViewTitle = "Tilgængelige kampe";

            // Contexts that fall to default leave HeaderSummary null.
            switch (searchContext)
            {
                case SearchContext.MatchResult:
                    HeaderSummary = "Indberet resultat og Kampfakta";
                    break;
                case SearchContext.MatchTeamCard:
                    HeaderSummary = "Holdkort og startopstilling";
                    break;
                case SearchContext.Livescore:
                    HeaderSummary = "Livescore";
                    break;
                default: break;
            }

            // Must run after Context is assigned, because InitAnalytics switches on it.
            InitAnalytics();
        }

        /// <summary>
        /// Every call tracks a screen view, even when the segment has not changed.
        /// </summary>
        public void HandleSegment(SearchSegment segment)
        {
            Segment = segment;
            SetTrackingSubPath(segment);
        }

        public override void InitContextMenu()
        {
            var items = new List<ContextMenuViewModel.ItemViewModel>();

            if (Context == SearchContext.MatchResult)
            {
                items.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = "Søg kamp", Icon = IconType.MagnifierGlass, SelectAction = () =>
                    {
                        // RaiseAndSetIfChanged only notifies on a change, so resetting to null
                        // makes the next tap's true notify again; observers see true followed by
                        // null.
                        MatchSearchRequested = true;
                        MatchSearchRequested = null;
                    }
                });
            }
            else
            {
                // Every context other than MatchResult gets the help item.
                items.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = "Hjælp", Icon = IconType.Help_Outline, SelectAction = () => { ShowHelpContent(); }
                });
            }

            ContextMenuItems = items;
        }

        private void ShowHelpContent()
        {
            // Only Livescore and MatchTeamCard request a guide; any other context reaching here
            // does nothing.
            switch (Context)
            {
                case SearchContext.Livescore:
                    RequestHelpContent("LivescoreListGuide");
                    break;
                case SearchContext.MatchTeamCard:
                    RequestHelpContent("AppMatchTeamCardGuide");
                    break;
            }
        }

        #endregion

        #region Analytics

        public override string AnalyticsTrackingScreenName => "MatchSelect";

        private void InitAnalytics()
        {
            // In manual mode the screen view is recorded from SetTrackingSubPath, so in this class
            // nothing is tracked until HandleSegment is called.
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;

            TrackingAppSegment trackingSegment;
            switch (Context)
            {
                case SearchContext.MatchTeamCard:
                    trackingSegment = TrackingAppSegment.HK;
                    break;
                case SearchContext.Livescore:
                    trackingSegment = TrackingAppSegment.TU;
                    break;
                case SearchContext.MatchResult:
                    trackingSegment = TrackingAppSegment.IN;
                    break;
                default:
                    trackingSegment = TrackingAppSegment.None;
                    break;
            }

            AnalyticsTrackingSegment = trackingSegment;
        }

        private void SetTrackingSubPath(SearchSegment segment)
        {
            // For example, SearchSegment.Club gives the sub-path "Club".
            AnalyticsTrackingSubPath = $"{segment}";
            TrackAnalyticsScreen();
        }

        #endregion
    }
}
