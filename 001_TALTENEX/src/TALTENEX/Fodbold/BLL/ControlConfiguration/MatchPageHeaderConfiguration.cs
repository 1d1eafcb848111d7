/*
 * Header configuration for a match page. Both constructors set Match, and the one-argument form
 * chains to the other with CanDisplayUpdatedMatchResult false. Score display strings, center label
 * text items and report flags are left for callers to fill.
 */
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MatchPageHeaderConfiguration : PageHeaderConfiguration
	{
		public MatchPageHeaderConfiguration (UnifiedMatch match) : this (match, false)
		{			
		}

		public MatchPageHeaderConfiguration (UnifiedMatch match, bool canDisplayUpdatedMatchResult)
		{
			Match = match;
			CanDisplayUpdatedMatchResult = canDisplayUpdatedMatchResult;
		}

		public UnifiedMatch Match { get; set; }

		public bool ShowMatchTeamCardConditionRequiredTextIfAvailable { get; set; }
			
		public MatchEventReportType MatchEventReportType { get; set;  }

		public bool IsMatchResultReport { get; set; }

		public string HomeScoreDisplay { get; set; }

		public string AwayScoreDisplay { get; set; }

		public bool CanDisplayUpdatedMatchResult { get; set; }

		public AttributedTextItem[] CenterLabelTextItems { get; set; }
	}
}
