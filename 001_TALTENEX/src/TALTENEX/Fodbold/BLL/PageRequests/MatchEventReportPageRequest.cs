/*
 * Describes opening the match event report page for one match and report type. Its two flags mark
 * view-only mode and coach reports.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class MatchEventReportPageRequest : PageRequest
    {
        public UnifiedMatch Match { get; set; }
        public MatchEventReportType ReportType { get; set; }
        public bool ViewOnly { get; set; }
        public bool IsCoachReport { get; set; }

        public MatchEventReportPageRequest() : base("MatchEventReport")
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor so the base name is passed once. Both flags
        /// default to false when omitted.
        /// </summary>
        public MatchEventReportPageRequest(UnifiedMatch match, MatchEventReportType reportType, bool viewOnly = false, bool isCoachReport = false) : this()
        {
            Match = match;
            ReportType = reportType;
            ViewOnly = viewOnly;
            IsCoachReport = isCoachReport;
        }
    }
}
