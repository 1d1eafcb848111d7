namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public partial class Task
    {
        /// <summary>
        /// The eTypeId values a task tile acts on, by what the tap opens; they are the TaskType
        /// values (the feed keeps only tasks whose eTypeId is a TaskType).
        /// </summary>
        public static class eType
        {
            public const int MatchTeamCard = (int)TaskType.Holdkort;
            public const int MatchEventReportLivescore = (int)TaskType.Livescore;
            public const int MatchResultReportLivescore = (int)TaskType.Resultat;
            public const int MatchEventReportAss = (int)TaskType.Kampfakta;
            public const int MatchEventReportAss2 = (int)TaskType.ManOfMatch;
            public const int MatchSelect = (int)TaskType.LiveScoreList;
        }
    }
}
