/*
 * Severity rises from Info 1 to Critical 3; NotSet 0 is the default.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification{

    // Mapped to STATS_PageMessages.PMMStatusID
    public enum NotificationLevel{

        NotSet      = 0,
        Info        = 1,
        Warning     = 2,
        Critical    = 3

    }

}
