/*
 * Statistics model contract exposing an index, a view title, a sponsor banner and a read-only flag
 * telling whether any value is present.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.TeamStatistics;

public interface IStatsModel
{
    int Index { get; set; }
    string ViewTitle { get; set; }
    bool AnyValue { get; }
    SponsorBannerDTO SponsorBanner { get; set; }
}
